using System;

namespace JsonFx
{
	/// <summary>
	/// Provides runtime access to assembly details and is particularly useful
	/// for popular open source components which want to allow users to determine
	/// exactly what version of the component he or she is using.
	/// </summary>
	public sealed class About
	{
		#region Constants and Readonly Variables

		/// <summary>
		/// Provides runtime versioning information.
		/// </summary>
		public readonly Version Version;

		/// <summary>
		/// Provides the full assembly name.
		/// </summary>
		public readonly string FullName;

		/// <summary>
		/// Provides a short identifier for the application.
		/// </summary>
		public readonly string Name;

		/// <summary>
		/// Provides details on the Debug/Release configuration of the binary.
		/// </summary>
		public readonly string Configuration;

		/// <summary>
		/// Provides legal copyright information.
		/// </summary>
		public readonly string Copyright;

		/// <summary>
		/// Provides an high-level overview of the assembly.
		/// </summary>
		public readonly string Title;

		/// <summary>
		/// Provides a brief description of the assembly.
		/// </summary>
		public readonly string Description;

		/// <summary>
		/// Provides the company which published the assembly.
		/// </summary>
		public readonly string Company;

		#endregion Constants and Readonly Variables

		#region Init

		/// <summary>
		/// Initizializes the class.
		/// </summary>
		public About(System.Reflection.Assembly assembly)
		{
			// The assembly is needed for every field, so a null argument fails at once rather than
			// partway through.
			if (assembly == null)
			{
				throw new ArgumentNullException("assembly");
			}

			System.Reflection.AssemblyName name = assembly.GetName();
			this.FullName = assembly.FullName;
			this.Version = name.Version;
			this.Name = name.Name;

			// Each optional attribute becomes string.Empty when absent, so these fields are never
			// null and callers need no null checks.
			System.Reflection.AssemblyCopyrightAttribute copy =
				System.Attribute.GetCustomAttribute(
					assembly, typeof(System.Reflection.AssemblyCopyrightAttribute))
						as System.Reflection.AssemblyCopyrightAttribute;
			this.Copyright = copy != null ? copy.Copyright : string.Empty;

			System.Reflection.AssemblyDescriptionAttribute desc =
				System.Attribute.GetCustomAttribute(
					assembly, typeof(System.Reflection.AssemblyDescriptionAttribute))
						as System.Reflection.AssemblyDescriptionAttribute;
			this.Description = desc != null ? desc.Description : string.Empty;

			System.Reflection.AssemblyTitleAttribute title =
				System.Attribute.GetCustomAttribute(
					assembly, typeof(System.Reflection.AssemblyTitleAttribute))
						as System.Reflection.AssemblyTitleAttribute;
			this.Title = title != null ? title.Title : string.Empty;

			System.Reflection.AssemblyCompanyAttribute comp =
				System.Attribute.GetCustomAttribute(
					assembly, typeof(System.Reflection.AssemblyCompanyAttribute))
						as System.Reflection.AssemblyCompanyAttribute;
			this.Company = comp != null ? comp.Company : string.Empty;

			System.Reflection.AssemblyConfigurationAttribute conf =
				System.Attribute.GetCustomAttribute(
					assembly, typeof(System.Reflection.AssemblyConfigurationAttribute))
						as System.Reflection.AssemblyConfigurationAttribute;
			this.Configuration = conf != null ? conf.Configuration : string.Empty;
		}

		#endregion

		#region MetaData

		/// <summary>
		/// Provides access to the information on this assembly.
		/// </summary>
		public static readonly About Fx = new About(typeof(About).Assembly);

		#endregion MetaData
	}
}

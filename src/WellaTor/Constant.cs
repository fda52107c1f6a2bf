using System;

namespace WellaTor
{
	public class Constant
	{
		/// <summary>
		/// The app's key and secret for the sign-in service (placeholders).
		/// </summary>
		public const String ConsumerKey = "app_key";
		public const String ConsumerSecret = "app_secret";
	}
}

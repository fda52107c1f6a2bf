/*
 * A persistent string store split by name: each name is kept as /Documents/<name>.xml, a map
 * element holding one string element per key. GetString loads the whole file on every call and
 * returns defValue when the file or key is absent. editor() hands back an Editor that buffers
 * PutString calls. On Commit it reloads the file, lays the buffered changes over it and rewrites
 * the whole file, so keys it did not change stay as saved.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

namespace library_SharePreferences
{
	/// <summary>
	/// Named string stores, one XML file a name under /Documents, so saved values survive a
	/// restart. Values are read from the file on every call.
	/// </summary>
	public class SharedPreference
	{
		public const string DEFAULT_DIR = "/Documents";
		
		private static SharedPreference _instance;
		
		private SharedPreference()
		{
		}
		
		public static SharedPreference getInstance()
		{
			if (null == _instance) {
				_instance = new SharedPreference();
			}
			return _instance;
		}
		
		public Editor editor(string name)
		{
			return new Editor(GetFilePath(name));
		}
		
		public string GetString(string key, string defValue, string name)
		{
			string value;
			if (Load(GetFilePath(name)).TryGetValue(key, out value)) {
				return value;
			}
			return defValue;
		}
		
		private static string GetFilePath(string name)
		{
			// For example, the name "login" gives "/Documents/login.xml".
			return DEFAULT_DIR + "/" + name + ".xml";
		}
		
		private static Dictionary<string, string> Load(string path)
		{
			Dictionary<string, string> values = new Dictionary<string, string>();
			if (File.Exists(path)) {
				foreach (XElement e in XDocument.Load(path).Root.Elements("string")) {
					// When a key appears twice in the file, the later element wins.
					values[(string)e.Attribute("name")] = e.Value;
				}
			}
			return values;
		}
		
		/// <summary>
		/// Collects values and writes them together with those already saved on Commit.
		/// </summary>
		public class Editor
		{
			private readonly string path;
			private readonly Dictionary<string, string> changes = new Dictionary<string, string>();
			
			internal Editor(string path)
			{
				this.path = path;
			}
			
			public Editor PutString(string key, string value)
			{
				changes[key] = value;
				return this;
			}
			
			public bool Commit()
			{
				// Any failure while loading or saving, such as a malformed existing file, makes
				// Commit return false instead of throwing.
				try {
					Dictionary<string, string> values = Load(path);
					foreach (KeyValuePair<string, string> change in changes) {
						values[change.Key] = change.Value;
					}
					XElement map = new XElement("map");
					foreach (KeyValuePair<string, string> value in values) {
						map.Add(new XElement("string", new XAttribute("name", value.Key), value.Value));
					}
					new XDocument(map).Save(path);
					return true;
				} catch (Exception e) {
					Console.WriteLine("SharedPreference commit error:" + e.Message);
					return false;
				}
			}
		}
	}
}

/*
 * Lazily created singleton that stores and reads string settings through SharedPreference under
 * the store name KEY_CONFIG_INFO. isLogined returns true only when both the saved access token and
 * secret read back non-empty.
 */
using System;
using System.Text;
using library_SharePreferences;
namespace WellaTor
{
	public class SettingUtil
	{
		private SettingUtil ()
		{
		}
		
		private static SettingUtil _instance;
		public const String KEY_ACCESS_TOKEN = "key_access_token";
		public const String KEY_ACCESS_SECRET = "key_access_secret";
		public const String KEY_CONFIG_INFO = "cloud_disk_config_info";
		public const String DEFAULT_CONFIG_FILE_DIR = "/Documents";
		public static SettingUtil getInstace () {
			if (null == _instance) {
				_instance = new SettingUtil();
			}
			return _instance;
		}

		public String GetConfigFileKey() {
			// Builds "/Documents/cloud_disk_config_info.xml".
			return DEFAULT_CONFIG_FILE_DIR + "/" + KEY_CONFIG_INFO + ".xml";
		}
		
		public bool saveValueStr(String key, String val = "") {
			// A null value is stored as empty, so it reads back like a missing key.
			if (null == val) val = "";
			return SharedPreference.getInstance().editor(KEY_CONFIG_INFO).PutString(key, val).Commit();
		}
		
		public String getValueStr(String key) {
			return SharedPreference.getInstance().GetString(key, "", KEY_CONFIG_INFO);
		}

		public bool isLogined() {
			String access_token = getValueStr(KEY_ACCESS_TOKEN);
			String access_secret = getValueStr(KEY_ACCESS_SECRET);
			if (!StringUtil.isEmpty(access_token) && !StringUtil.isEmpty(access_secret)) {
				return true;
			} else {
				return false;
			}
		}
	}
}

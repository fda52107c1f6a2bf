/*
 * Static string helpers: isEmpty treats null and zero-length as empty; GetCountDescription, on the
 * lazily created instance, abbreviates thousands.
 */
using System;

namespace WellaTor
{
	/// <summary>
	/// 字符串工具类
	/// </summary>
	public class StringUtil
	{
		private StringUtil(){}
		
		private static StringUtil _instance;
		
		public static StringUtil GetInstance()
		{
			if(null == _instance){
				_instance = new StringUtil();
			}
			return _instance;
		}
		
		//判断是否为空
		public static bool isEmpty(String str)
		{
			if(null == str || str.Length == 0){
				return true;
			}else{
				return false;
			}
		}
		
		/// <summary>
		/// Integer division truncates, so 1999 gives "1K" and 999 gives "999".
		/// </summary>
		public String GetCountDescription(long count)
		{
			if(count>=1000){
				return ""+count/1000+"K";
			}else{
				return ""+count;
			}
		}
	}
}

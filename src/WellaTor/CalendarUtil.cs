using System;
using System.Globalization;

namespace WellaTor
{
	public class CalendarUtil
	{
		/// <summary>
		/// Timestamps in this class count milliseconds from this local-kind epoch, so local
		/// conversions round-trip without a UTC offset being applied.
		/// </summary>
		public static readonly DateTime UnixTimestampLocalZero = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Local);
		public static readonly DateTime UnixTimestampUtcZero = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc); 
		private static CalendarUtil _instance; 
		 
		public CalendarUtil ()
		{
			
		}
		
		public static CalendarUtil getInstance() {
			if(null == _instance) {
				_instance = new CalendarUtil();
			}
			return _instance;
		}
		
		/// <summary>
		/// Gets the current local time as a UNIX timestamp in seconds.
		/// </summary>
		public long GetCurrentTimeForSeconds() {
			// ConvertLocalToTimestamp yields milliseconds; dividing by 1000 truncates to whole
			// seconds.
			return ConvertLocalToTimestamp(DateTime.Now) / 1000; 
		}

		public DateTime GetDefaultStartTime() {
			return new DateTime(1970, 01, 01);
		}

		
		/// <summary>
		/// Replaces the year, month and day of the given UNIX timestamp in milliseconds, keeping its time of day.
		/// </summary>
		public long GetTimestampByEditYMD(int year, int month, int day, long createDate)
		{
			DateTime datetime = ConvertLocalFromTimestamp(createDate);
			
			// Milliseconds are dropped, so a stamp ending in 1500 ms comes back ending in 1000 ms.
			DateTime resetDt = new DateTime(year, month, day, datetime.Hour, datetime.Minute, datetime.Second);
			return ConvertLocalToTimestamp(resetDt);
	    }
		
		
		/// <summary>
		/// Get the weather last time description when update.
		/// </summary>
		public string getFormatWeatherDateDescription(long seconds) {
			// Callers pass seconds; the conversion helpers expect milliseconds.
			DateTime dt = ConvertLocalFromTimestamp(seconds * 1000L);
			System.Console.WriteLine("Format weather date:" + dt.ToString());
			return dt.ToString("HH:mm");
		}

		/// <summary>
		/// Formats a UNIX timestamp in seconds as a weekday string for the current UI language.
		/// </summary>
		public string GetFormatWeekdayDescription(long seconds) {
			// Unlike the other formatters, this treats the stamp as UTC and then shifts it to
			// device local time, so the weekday can differ from ConvertLocalFromTimestamp near
			// midnight.
			DateTime dt = ConvertUtcFromTimestamp(seconds * 1000L);
			dt = dt.ToLocalTime();					
			System.Console.WriteLine("millseconds->" + seconds + ",dtWeekDay->" + dt.ToString());
			return dt.ToString("dddd", GetDateFormatByLocale ());
		}
		
		public string getLastUpdatedTime() {
			long currentMills = GetCurrentTimeForSeconds();
			// Passes seconds, which is the unit GetCreateDateDescription expects.
			return GetCreateDateDescription(currentMills);
		}
		
		//转化特殊的时间为毫秒数
		public long GetSpecialTimeForMillSeconds(DateTime resTime){
			DateTime origTime = new DateTime(1970,01,01);	//初始时间
			return (long)resTime.Subtract(origTime).TotalMilliseconds;//计算两个时间的差值
		}
		
		//转换特殊的毫秒数为 指定时间格式
		public DateTime GetDateTimeForSpecialMillSeconds(long createDate){
			DateTime origTime = new DateTime(1970,01,01);	//初始时间
			return origTime.AddMilliseconds(createDate);
		}
		
		/// <summary>
		/// Formats a UNIX timestamp in seconds as a date and time string for the current UI language.
		/// </summary>
		public string GetCreateDateDescription(long createDate) {
			// The input is seconds, so 1,000,000,000 becomes 1,000,000,000,000 ms.
			long stampMills = createDate * 1000L;
			DateTime dt = ConvertLocalFromTimestamp(stampMills);
			string format = "f";
			// "f" is the culture's full date with short time pattern.
			return dt.ToString (format, GetDateFormatByLocale ().DateTimeFormat);
		}
		
		public CultureInfo GetDateFormatByLocale() {
			CultureInfo providerCulture = null;
			// Simplified Chinese formats dates with the zh-CN culture, Traditional with zh-TW.
			if(UIStringTable.UILanguage == UILanguage.Chinese_simple) {
				providerCulture = new CultureInfo ("zh-CN");
			} else if(UIStringTable.UILanguage == UILanguage.Chinese_tradition) {
				providerCulture = new CultureInfo ("zh-TW");
			} else if (UIStringTable.UILanguage == UILanguage.Janpanse) {
				providerCulture = new CultureInfo ("ja-JP");
			} else {
				providerCulture = new CultureInfo ("en-US");
			}
			return providerCulture;
		}

		


		/// <summary>
		/// Converts a date time to a UNIX timestamp in milliseconds.
		/// </summary>
		public long ConvertLocalToTimestamp(DateTime datetime) {
			return (long) ((datetime - UnixTimestampLocalZero).TotalMilliseconds);	
		}

		/// <summary>
		/// Converts a date time to a UNIX timestamp in milliseconds.
		/// </summary>
		public long ConvertUtcToTimestamp(DateTime datetime) {
			return (long) ((datetime - UnixTimestampUtcZero).TotalMilliseconds);
		}

		/// <summary>
		/// Converts a UNIX timestamp in milliseconds to a local date time.
		/// </summary>
		public DateTime ConvertLocalFromTimestamp(long timestamp) {
			return UnixTimestampLocalZero.AddMilliseconds (timestamp);
		}

		/// <summary>
		/// Converts a UNIX timestamp in milliseconds to a UTC date time.
		/// </summary>
		public DateTime ConvertUtcFromTimestamp(long timestamp) {
			return UnixTimestampUtcZero.AddMilliseconds(timestamp);
		}
		
		/// <summary>
		/// Gets the UNIX timestamp in milliseconds of the first day of the month of the given UNIX timestamp in milliseconds.
		/// </summary>
		public long GetCurrentDateGroupByLong(long createDate) {
			DateTime datetime = ConvertLocalFromTimestamp(createDate);
			// Day 1 at midnight, e.g. a stamp on the 17th at 14:05 maps to the 1st at 00:00 of
			// that month.
			DateTime ct = new DateTime(datetime.Year, datetime.Month, 1, 0, 0, 0, 0);
			return ConvertLocalToTimestamp(ct);
		}
		
		//current month has how many day left
		public int GetRemainDaysForCurrentMonth()
		{
			DateTime now = DateTime.Now;
			int everydaybeignnumber = now.Day;
			int monthsofyear = now.Month;
			int dayOfCurrentMonth = 0; 
			switch (monthsofyear)//判断月份中的天数,为2月加入判断平年闰年
			{
				case 1: case 3: case 5: case 7: case 8: case 10: case 12:
					dayOfCurrentMonth = 31;
					break;
				case 2:
					// Gregorian leap rule: divisible by 4, except centuries not divisible by 400,
					// so 1900 gives 28 and 2000 gives 29.
					dayOfCurrentMonth = ((now.Year % 4) != 0 || ((now.Year % 100) == 0 && (now.Year % 400) != 0)) ? 28 : 29;;
					break;
				default:
					dayOfCurrentMonth = 30;
					break;
			}
			// Today is not counted, so the last day of a month returns 0.
			return dayOfCurrentMonth - everydaybeignnumber;
		}
		
		internal string GetCurrentMonthByIntMonth(int month){
			if(month > 0 && month <= 12) {
				// Relies on MonthType values 1 to 12 matching the month numbers; anything outside
				// that range returns null.
				return ((MonthType)month).ToString();
			}
			return null;
		}

		public string ToGMTString(DateTime dt)
		{
			return dt.ToUniversalTime().ToString("r");
		}

		public string ToGMTFormat(DateTime dt)
		{
			// "r" always prints a literal GMT suffix without converting to UTC; the local offset
			// without the colon, e.g. +0800, is appended after it.
			return dt.ToString("r") + dt.ToString("zzz").Replace(":", "");
		}


		public DateTime GMT2Local(string gmt)
		{
			DateTime dt = DateTime.MinValue;
			try
			{
				string pattern = "";
				// Strings with a numeric offset have "GMT" stripped so the zzz pattern can parse
				// the offset.
				if (gmt.IndexOf("+0") != -1)
				{
					gmt = gmt.Replace("GMT", "");
					pattern = "ddd, dd MMM yyyy HH':'mm':'ss zzz";
				}

				// This check runs after the replace above, so it only matches when no "+0" offset
				// was present.
				if (gmt.ToUpper().IndexOf("GMT") != -1)
				{
					pattern = "ddd, dd MMM yyyy HH':'mm':'ss 'GMT'";
				}
				if (pattern != "")
				{
					// AdjustToUniversal normalises to UTC first, then the next line converts to
					// device local time.
					dt = DateTime.ParseExact(gmt, pattern, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AdjustToUniversal);
					dt = dt.ToLocalTime();
				}
				else
				{
					dt = Convert.ToDateTime(gmt);
				}
			}
			catch
			{
			}
			// Any parse failure is swallowed, and DateTime.MinValue is returned.
			return dt;
		}
		
		public string GetMonthEnDescription(int month) {
			if(month > 0 && month <= 12) {
				MonthType monthType = (MonthType)month;
				return monthType.ToString();
			}
			return null;
		}
	}
}

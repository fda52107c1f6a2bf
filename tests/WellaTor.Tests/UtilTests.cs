/*
 * Unit tests pin down the behaviour of the app's utility singletons and a few bundled helpers:
 * timestamp conversion and date formatting, GMT text round trips, settings storage and the login
 * check, string and file-name helpers, assembly metadata and the OAuth2 bearer header. Tests that
 * touch shared state either restore it in a finally block or run inside an AppRunner scope.
 * Time-zone-sensitive assertions are written to hold on any machine zone.
 */
using System;
using System.Globalization;
using System.Reflection;
using RestSharp;
using Xunit;

namespace WellaTor.Tests
{
	public class UtilTests
	{
		readonly CalendarUtil calendar = CalendarUtil.getInstance();

		[Fact]
		public void CalendarUtilConvertsTimestamps()
		{
			// The 500 ms part checks that the local round trip keeps millisecond precision.
			DateTime day = new DateTime(2021, 3, 17, 14, 5, 6, 500);
			long stamp = calendar.ConvertLocalToTimestamp(day);
			Assert.Equal(day, calendar.ConvertLocalFromTimestamp(stamp));
			// 86400000 is one day in milliseconds, so these timestamps count milliseconds from
			// 1970-01-01 UTC.
			Assert.Equal(86400000L, calendar.ConvertUtcToTimestamp(new DateTime(1970, 1, 2, 0, 0, 0, DateTimeKind.Utc)));
			Assert.Equal(new DateTime(1970, 1, 2, 0, 0, 0, DateTimeKind.Utc), calendar.ConvertUtcFromTimestamp(86400000L));
			// Only year, month and day are replaced, keeping 14:05:06. The expected value has no
			// milliseconds, so the 500 ms in stamp is not carried over.
			Assert.Equal(calendar.ConvertLocalToTimestamp(new DateTime(2020, 2, 29, 14, 5, 6)), calendar.GetTimestampByEditYMD(2020, 2, 29, stamp));
			// 17 March 2021 maps to local midnight on 1 March, the start of its month.
			Assert.Equal(calendar.ConvertLocalToTimestamp(new DateTime(2021, 3, 1)), calendar.GetCurrentDateGroupByLong(stamp));
			// Unlike ConvertLocalToTimestamp, the unspecified-kind date is read without a zone
			// shift and gives the same 86400000 as the UTC case.
			Assert.Equal(86400000L, calendar.GetSpecialTimeForMillSeconds(new DateTime(1970, 1, 2)));
			Assert.Equal(new DateTime(1970, 1, 2), calendar.GetDateTimeForSpecialMillSeconds(86400000L));
		}

		[Theory]
		[InlineData(UILanguage.English, "Friday", "January 2, 1970")]
		[InlineData(UILanguage.Janpanse, "金曜日", "1970年1月2日")]
		[InlineData(UILanguage.Chinese_simple, "星期五", "1970年1月2日")]
		[InlineData(UILanguage.Chinese_tradition, "星期五", "1970年1月2日")]
		public void CalendarUtilWritesDatesAndWeekdaysInTheUiLanguage(UILanguage language, string weekday, string date)
		{
			// The UI language is static state, so it is saved here and restored in finally so that
			// other tests keep the original.
			UILanguage before = UIStringTable.UILanguage;
			UIStringTable.UILanguage = language;
			try {
				// Noon UTC is the same day in every time zone within twelve hours.
				Assert.Equal(weekday, calendar.GetFormatWeekdayDescription(129600L));
				// 86400 + 3600 is 01:00 UTC on 2 January. Contains is used because the description
				// may carry more than the date.
				Assert.Contains(date, calendar.GetCreateDateDescription(86400L + 3600L));
			} finally {
				UIStringTable.UILanguage = before;
			}
		}

		[Fact]
		public void CalendarUtilWritesAndReadsGmtTexts()
		{
			DateTime utc = new DateTime(2020, 1, 2, 3, 4, 5, DateTimeKind.Utc);
			// The local value is written back as its UTC instant in RFC 1123 form.
			Assert.Equal("Thu, 02 Jan 2020 03:04:05 GMT", calendar.ToGMTString(utc.ToLocalTime()));
			// The appended offset depends on the machine zone, so only its shape is checked.
			Assert.Matches(@"^Thu, 02 Jan 2020 03:04:05 GMT[+-]\d{4}$", calendar.ToGMTFormat(new DateTime(2020, 1, 2, 3, 4, 5)));
			Assert.Equal(utc.ToLocalTime(), calendar.GMT2Local("Thu, 02 Jan 2020 03:04:05 GMT"));
			// The +0800 offset is removed: 11:04 minus 8 hours is 03:04 UTC, the same instant as
			// the line above.
			Assert.Equal(utc.ToLocalTime(), calendar.GMT2Local("Thu, 02 Jan 2020 11:04:05 GMT+0800"));
			// Day 99 cannot be parsed, and the failure yields DateTime.MinValue instead of an
			// exception.
			Assert.Equal(DateTime.MinValue, calendar.GMT2Local("Thu, 99 Jan 2020 03:04:05 GMT"));
		}

		[Fact]
		public void CalendarUtilCountsDaysLeftAndNamesMonths()
		{
			DateTime now = DateTime.Now;
			// Today is not counted: on the 30th of a 31-day month the result is 1.
			Assert.Equal(DateTime.DaysInMonth(now.Year, now.Month) - now.Day, calendar.GetRemainDaysForCurrentMonth());
			Assert.Equal("January", calendar.GetMonthEnDescription(1));
			Assert.Equal("December", calendar.GetMonthEnDescription(12));
			// Months outside 1 to 12 give null.
			Assert.Null(calendar.GetMonthEnDescription(0));
			Assert.Null(calendar.GetMonthEnDescription(13));
		}

		[Fact]
		public void SettingUtilSavesAndReadsValuesAndIsLoginedNeedsTokenAndSecret()
		{
			using (new AppRunner()) {
				SettingUtil settings = SettingUtil.getInstace();
				// An unset key reads as an empty string, not null.
				Assert.Equal("", settings.getValueStr(SettingUtil.KEY_ACCESS_TOKEN));
				Assert.True(settings.saveValueStr(SettingUtil.KEY_ACCESS_TOKEN, "token"));
				Assert.Equal("token", settings.getValueStr(SettingUtil.KEY_ACCESS_TOKEN));
				// A token alone is not enough; both token and secret must be non-empty.
				Assert.False(settings.isLogined());
				settings.saveValueStr(SettingUtil.KEY_ACCESS_SECRET, "secret");
				Assert.True(settings.isLogined());
				// Saving null clears the value, which then reads back as an empty string.
				settings.saveValueStr(SettingUtil.KEY_ACCESS_SECRET, null);
				Assert.Equal("", settings.getValueStr(SettingUtil.KEY_ACCESS_SECRET));
				Assert.False(settings.isLogined());
				Assert.True(System.IO.File.Exists(settings.GetConfigFileKey()));
			}
		}

		[Fact]
		public void StringUtilAndIOUtilGiveEmptyChecksCountsAndFileNames()
		{
			Assert.True(StringUtil.isEmpty(null));
			Assert.True(StringUtil.isEmpty(""));
			// Whitespace counts as not empty.
			Assert.False(StringUtil.isEmpty(" "));
			Assert.Equal("999", StringUtil.GetInstance().GetCountDescription(999));
			// 1999 becomes "1K", so the count is cut down rather than rounded.
			Assert.Equal("1K", StringUtil.GetInstance().GetCountDescription(1999));

			IOUtil io = IOUtil.getInstance();
			// The last path segment is kept and URL-encoded, giving + for the space and %3f for
			// the question mark. Passing false in the next line keeps the raw name.
			Assert.Equal("a+b%3f.jpg", io.GetFileNameByUrl("http://x/dir/a b?.jpg"));
			Assert.Equal("a b.jpg", io.GetFileNameByUrl("/Documents/Photos/a b.jpg", false));
			Assert.Equal("plain.txt", io.GetFileNameByUrl("plain.txt"));
			Assert.Null(io.GetFileNameByUrl(null));
		}

		[Fact]
		public void AboutReadsTheVersionAndAttributesOfAnAssembly()
		{
			Assembly app = typeof(AppMain).Assembly;
			JsonFx.About about = new JsonFx.About(app);
			Assert.Equal("WellaTor", about.Name);
			Assert.Equal(app.GetName().Version, about.Version);
			Assert.Equal(app.FullName, about.FullName);
			Assert.Equal("WellaTor", about.Title);
			Assert.Equal("", about.Copyright);
			Assert.Equal(app.FullName, JsonFx.About.Fx.FullName);
			Assert.Throws<ArgumentNullException>(() => new JsonFx.About(null));
		}

		[Fact]
		public void TheOAuth2AuthenticatorAddsABearerHeaderUnlessTheTokenIsBlank()
		{
			RestRequest request = new RestRequest();
			// A null client is accepted; only the request receives the header.
			new DropNet.Authenticators.OAuth2Authenticator("abc").Authenticate(null, request);
			Assert.Single(request.Parameters);
			Assert.Equal("Authorization", request.Parameters[0].Name);
			Assert.Equal("Bearer abc", request.Parameters[0].Value);

			RestRequest blank = new RestRequest();
			// A whitespace-only token adds no parameter.
			new DropNet.Authenticators.OAuth2Authenticator(" ").Authenticate(null, blank);
			Assert.Empty(blank.Parameters);
		}
	}
}

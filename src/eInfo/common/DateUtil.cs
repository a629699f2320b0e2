/*
 * Checks that year, month and day strings form a real calendar date; an empty year always passes,
 * whatever the month and day.
 */
using System;

namespace eInfo.common
{
	/// <summary>
	/// DateUtil 的摘要说明。
	/// </summary>
	public class DateUtil
	{
		public DateUtil()
		{
		}

		//年、月、日能否组成一个真实的日期；年份为空表示不限日期
		public static bool ValidDate(string year, string month, string day)
		{
			if (year == "")
				return true;
			int y, m, d;
			if (!int.TryParse(year, out y) || !int.TryParse(month, out m) || !int.TryParse(day, out d))
				return false;
			// Checked first because DaysInMonth throws when the year or month is out of range.
			if (y < 1 || y > 9999 || m < 1 || m > 12 || d < 1)
				return false;
			return d <= DateTime.DaysInMonth(y, m);
		}
	}
}

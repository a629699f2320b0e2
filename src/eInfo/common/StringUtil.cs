/*
 * Static string helpers. Set marks one position of a flag string with '1', and GetStringCount
 * counts non-overlapping occurrences of a substring. GetByteCount estimates a display width by
 * counting each character whose UTF-8 form takes three bytes as two units.
 */
using System;
using System.Text;

namespace eInfo.common
{
	/// <summary>
	/// StringUtil 的摘要说明。
	/// </summary>
	public class StringUtil  
	{
		public StringUtil()
		{
		}
	
		/// <summary>
		/// Returns a copy with the character at index replaced by '1'. An index outside 0..Length-1
		/// gives an empty string, not the original. Example: Set("0000", 2) gives "0010".
		/// </summary>
		public static string Set(string sourceString, int index)
		{

			String returnString="";
			if (!(index >= sourceString.Length || index < 0))
			{
				String strLeft = sourceString.Substring(0, index);
				String strRight = sourceString.Substring(index + 1);
				returnString= (strLeft + "1" + strRight);
			}
			return returnString;
		}


		/**
		 * 统计字符串中指定的字符出现的次数    		 	
		 * @param sourceString
		 * @param findString
		 * @return int
		 */
		public static int GetStringCount(String sourceString, String findString)
		{
			int intRetCnt = 0;
			int len = findString.Length;
			String tmpString = sourceString;

			/*循环直到找不到指定的字符为止*/
			while (!(tmpString.IndexOf(findString) < 0))
			{
				// Skipping past the whole match keeps counts non-overlapping, so "aaa" searched
				// for "aa" counts 1. findString must be non-empty, or the search never advances.
				tmpString = tmpString.Substring(tmpString.IndexOf(findString) + len);
				intRetCnt++;
			}
			return intRetCnt;
		}

		public static int GetByteCount(String strTmp)
		{
			int ilen=0;
			for(int i=0;i<strTmp.Length;i++)
			{
				// Characters of three UTF-8 bytes, such as most CJK text, count as 2; ASCII and
				// two-byte characters count as 1. Example: "ab中" gives 4.
				if (Encoding.UTF8.GetByteCount(strTmp.Substring(i,1))==3)
				{
					ilen=ilen+2;
				}
				else
				{
					ilen=ilen+1;
				}
			}
			return ilen;
		}
	
	}
}

/*
 * Static protocol helpers sharing one Random and no other state: random numbers and alphanumeric
 * strings, Base64 and MD5 over UTF-8 text, bit test and set on an int, and a same-local-day check
 * on Unix times.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace NetIOLayer
{
	public static class ProtocolHelper
	{
		private static Random mRandom = new Random();
		private const string RAND_CHARS = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";

		public static int GetRandNumber()
		{
			return mRandom.Next();
		}

		public static string GenerateRandStr(int len)
		{
			// Draws each character uniformly from the 62 letters and digits; len 0 gives "", and a
			// negative len throws from the StringBuilder capacity.
			StringBuilder strbld = new StringBuilder(len);
			for (int i = 0; i < len; ++i)
			{
				strbld.Append(RAND_CHARS[mRandom.Next(RAND_CHARS.Length)]);
			}
			return strbld.ToString();
		}

		public static string GenerateRandStr(uint len)
		{
			// A len above int.MaxValue wraps negative in the cast and throws.
			return GenerateRandStr((int)len);
		}

		public static string EncodeStringToBase64(string str)
		{
			if (string.IsNullOrEmpty(str))
				return "";
			return Convert.ToBase64String(Encoding.UTF8.GetBytes(str));
		}

		public static string DecodeBase64ToString(string str)
		{
			if (string.IsNullOrEmpty(str))
				return "";
			try
			{
				return Encoding.UTF8.GetString(Convert.FromBase64String(str));
			}
			catch (FormatException)
			{
				MyLogger.LogError("InvalidBase64String: " + str);
				return "";
			}
		}

		public static bool Int32TestBit(int value, int bit)
		{
			// C# masks the shift count to 0–31, so bit 32 acts as bit 0; e.g. Int32SetBit(0, 4) is
			// 16.
			return (value & (1 << bit)) != 0;
		}

		public static int Int32SetBit(int value, int bit)
		{
			return value | (1 << bit);
		}

		public static string MD5Service(string str)
		{
			using (MD5 md5 = MD5.Create())
			{
				// Null hashes like the empty string; the result is 32 lowercase hex characters.
				byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(str ?? ""));
				StringBuilder strbld = new StringBuilder(hash.Length * 2);
				for (int i = 0; i < hash.Length; ++i)
				{
					strbld.Append(hash[i].ToString("x2"));
				}
				return strbld.ToString();
			}
		}

		// 两个UTC秒数是否在本地时间的同一天
		public static bool UTCTimeInTheSameDay(uint utcTime1, uint utcTime2)
		{
			DateTime day1 = DateTimeOffset.FromUnixTimeSeconds(utcTime1).LocalDateTime.Date;
			DateTime day2 = DateTimeOffset.FromUnixTimeSeconds(utcTime2).LocalDateTime.Date;
			return day1 == day2;
		}
	}
}

/*
 * Sends notices to Debug.Log and errors to Debug.LogError; the params overload runs string.Format
 * first.
 */
using UnityEngine;

namespace NetIOLayer
{
	public static class MyLogger
	{
		public static void LogError(string msg)
		{
			Debug.LogError(msg);
		}

		public static void LogNotice(string msg)
		{
			Debug.Log(msg);
		}

		public static void LogNotice(string fmt, params object[] args)
		{
			Debug.Log(string.Format(fmt, args));
		}
	}
}

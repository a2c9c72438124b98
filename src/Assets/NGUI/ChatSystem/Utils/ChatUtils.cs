/*
 * Extension helpers that read a Vector4 as two pairs: x+y gives the horizontal total, z+w the
 * vertical total, and Size returns both together; the double/DateTime conversions forward to Util.
 */
using XLua;
using System;
using UnityEngine;

namespace ChatSystem.Utils
{
    public static class ChatUtils
    {
        public static float HorSize(this Vector4 v4)
        {
            return v4.x + v4.y;
        }
        public static float VerSize(this Vector4 v4)
        {
            return v4.z + v4.w;
        }

        public static Vector2 Size(this Vector4 v4)
        {
            return new Vector2(v4.x + v4.y, v4.z + v4.w);
        }
        public static DateTime UtcSecondsToDateTime(this double sec)
        {
            return Util.UtcSecondsToDateTime(sec);
        }
        public static double DateTimeToUtcSeconds(this DateTime date)
        {
            return Util.DateTimeToUtcSeconds(date);
        }
    }
}

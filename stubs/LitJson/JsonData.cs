// Stand-in for LitJson's JsonData: one parsed JSON value (object, array, string, number, bool or null).
using System;
using System.Collections.Generic;

namespace LitJson
{
    public class JsonData
    {
        private enum Kind { Null, Object, Array, String, Int, Long, Double, Boolean }

        private readonly Kind mKind;
        private readonly Dictionary<string, JsonData> mObject;
        private readonly List<JsonData> mArray;
        private readonly string mString;
        private readonly long mLong;
        private readonly double mDouble;
        private readonly bool mBool;

        private JsonData(Kind kind, Dictionary<string, JsonData> obj = null, List<JsonData> array = null,
            string str = null, long number = 0, double real = 0, bool flag = false)
        {
            mKind = kind;
            mObject = obj;
            mArray = array;
            mString = str;
            mLong = number;
            mDouble = real;
            mBool = flag;
        }

        internal static JsonData NewObject(Dictionary<string, JsonData> members) { return new JsonData(Kind.Object, obj: members); }
        internal static JsonData NewArray(List<JsonData> elements) { return new JsonData(Kind.Array, array: elements); }
        internal static JsonData NewString(string s) { return new JsonData(Kind.String, str: s); }
        internal static JsonData NewInteger(long n) { return new JsonData(n >= int.MinValue && n <= int.MaxValue ? Kind.Int : Kind.Long, number: n); }
        internal static JsonData NewDouble(double d) { return new JsonData(Kind.Double, real: d); }
        internal static JsonData NewBoolean(bool b) { return new JsonData(Kind.Boolean, flag: b); }
        internal static JsonData NewNull() { return new JsonData(Kind.Null); }

        public bool IsObject { get { return mKind == Kind.Object; } }
        public bool IsArray { get { return mKind == Kind.Array; } }
        public bool IsString { get { return mKind == Kind.String; } }
        public bool IsInt { get { return mKind == Kind.Int; } }

        public int Count
        {
            get
            {
                if (mKind == Kind.Object) return mObject.Count;
                if (mKind == Kind.Array) return mArray.Count;
                throw new InvalidOperationException("JsonData is neither an object nor an array");
            }
        }

        /// <summary>
        /// Returns false on a non-object here; LitJson's ContainsKey throws
        /// InvalidOperationException for any value that is already neither an object nor unset.
        /// </summary>
        public bool ContainsKey(string key)
        {
            return mKind == Kind.Object && mObject.ContainsKey(key);
        }

        public JsonData this[string key]
        {
            get
            {
                if (mKind != Kind.Object)
                {
                    throw new InvalidOperationException("JsonData is not an object");
                }
                return mObject[key];
            }
        }

        public JsonData this[int index]
        {
            get
            {
                if (mKind != Kind.Array)
                {
                    throw new InvalidOperationException("JsonData is not an array");
                }
                return mArray[index];
            }
        }

        public static explicit operator int(JsonData data)
        {
            if (data.mKind != Kind.Int)
            {
                throw new InvalidCastException("JsonData does not hold an int");
            }
            return (int)data.mLong;
        }

        public static explicit operator string(JsonData data)
        {
            if (data.mKind != Kind.String)
            {
                throw new InvalidCastException("JsonData does not hold a string");
            }
            return data.mString;
        }

        public override string ToString()
        {
            switch (mKind)
            {
                case Kind.String: return mString;
                case Kind.Int:
                case Kind.Long: return mLong.ToString(System.Globalization.CultureInfo.InvariantCulture);
                case Kind.Double: return mDouble.ToString(System.Globalization.CultureInfo.InvariantCulture);
                case Kind.Boolean: return mBool ? "True" : "False";
                case Kind.Object: return "JsonData object";
                case Kind.Array: return "JsonData array";
                default: return "";
            }
        }
    }
}

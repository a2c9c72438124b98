// Stand-in for LitJson's JsonWriter: builds compact JSON text, e.g. {"t":"x","a":1,"d":{...}}.
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace LitJson
{
    public class JsonWriter
    {
        private readonly StringBuilder mText = new StringBuilder();
        // One entry per open object/array: true while nothing has been written in it yet.
        private readonly Stack<bool> mFirst = new Stack<bool>();
        private bool mAfterName;

        public void WriteObjectStart()
        {
            BeforeValue();
            mText.Append('{');
            mFirst.Push(true);
        }

        public void WriteObjectEnd()
        {
            mFirst.Pop();
            mText.Append('}');
        }

        public void WriteArrayStart()
        {
            BeforeValue();
            mText.Append('[');
            mFirst.Push(true);
        }

        public void WriteArrayEnd()
        {
            mFirst.Pop();
            mText.Append(']');
        }

        /// <summary>
        /// Nothing checks that a name sits inside an object or that ends match starts. LitJson's
        /// JsonWriter throws JsonException on such misplaced calls. Here an unmatched end throws
        /// InvalidOperationException from the empty stack, and other misuse just writes invalid
        /// text.
        /// </summary>
        public void WritePropertyName(string name)
        {
            BeforeValue();
            AppendString(name);
            mText.Append(':');
            mAfterName = true;
        }

        public void Write(int value)
        {
            BeforeValue();
            mText.Append(value.ToString(CultureInfo.InvariantCulture));
        }

        public void Write(string value)
        {
            BeforeValue();
            if (value == null)
            {
                mText.Append("null");
            }
            else
            {
                AppendString(value);
            }
        }

        public override string ToString()
        {
            return mText.ToString();
        }

        // Puts the comma between members/elements; a value right after its property name needs none.
        private void BeforeValue()
        {
            if (mAfterName)
            {
                mAfterName = false;
                return;
            }
            if (mFirst.Count > 0)
            {
                if (!mFirst.Peek())
                {
                    mText.Append(',');
                }
                mFirst.Pop();
                mFirst.Push(false);
            }
        }

        private void AppendString(string s)
        {
            mText.Append('"');
            foreach (char c in s)
            {
                switch (c)
                {
                    case '"': mText.Append("\\\""); break;
                    case '\\': mText.Append("\\\\"); break;
                    case '\n': mText.Append("\\n"); break;
                    case '\r': mText.Append("\\r"); break;
                    case '\t': mText.Append("\\t"); break;
                    case '\b': mText.Append("\\b"); break;
                    case '\f': mText.Append("\\f"); break;
                    default:
                        if (c < ' ')
                        {
                            mText.Append("\\u").Append(((int)c).ToString("x4"));
                        }
                        else
                        {
                            mText.Append(c);
                        }
                        break;
                }
            }
            mText.Append('"');
        }
    }
}

/*
 * Wraps one text value and reads it on demand as a string, float, int or three-component vector.
 * Each call parses again. Parse failures give 0 or Vector3.zero, so a failure cannot be told apart
 * from a real zero. GetBufParam uses that zero to fall back to looking up the text through a
 * buff's actor.
 */
using UnityEngine;
using System.Globalization;

    public class StringVariable
    {
        public string content;
        public string strValue
        {
            get
            {
                return content;
            }
        }
        public float floatValue
        {
            get
            {
                float v = 0;
                // The float is parsed with the invariant culture and allows thousands separators,
                // so "1,234.5" gives 1234.5 on every device.
                if (float.TryParse(content, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out v))
                {
                    return v;
                }
                return 0;
            }
        }

        public int intValue
        {
            get
            {
                int v = 0;
                // This overload parses with the current culture and integer-only styles, so "1.5"
                // fails and gives 0.
                if(int.TryParse( content, out v))
                {
                    return v;
                }
                return 0;
            }
        }
        public Vector3 vectorValue
        {
            get
            {
                // The text needs exactly three comma-separated parts, such as "1,2,3.5", which
                // gives (1, 2, 3.5). Any other count gives zero. A part that fails to parse leaves
                // that component at 0.
                string[] values = content.Split( ',');
                if( values.Length == 3 )
                {
                    Vector3 v = new Vector3();
                    float.TryParse(values[0], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out v.x);
                    float.TryParse(values[1], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out v.y);
                    float.TryParse(values[2], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out v.z);
                    return v;
                }
                return Vector3.zero;
            }
        }

        public float GetBufParam(Buff buff)
        {
            float ret = floatValue;
            // A zero float, including text that does not parse, makes the raw text a key. For
            // example, "1.5" returns 1.5 directly, while a name is passed with the buff's skill
            // index to GetSkillParam.
            if( ret == 0 )
            {
                ret = buff.actor.property.GetSkillParam(buff.GetSkillIndex(), strValue);
            }
            return ret;
        }
    }

/*
 * Base class for network messages: each has an id, a serial number and a sign computed from its
 * header, serial and a secret. Subclasses supply the header, category and string encoding.
 * ParseMsgHeader reads the hex serial and sign that follow the header in received text.
 */
using System;
using System.Text;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace NetIOLayer
{
	public abstract class Message
	{
		public int msg_id;
		public int msg_sn;
		public int msg_sign;
		
		public static int AQUARIUS_PROTOCOL_VERSION = 20210315;
				
		public void BuildMsgSign(string secret)
		{
			// Messages with an id of 255 or below get no sign.
			if (this.msg_id <= 255)
				return;

			if (null == secret) 
			{
				MyLogger.LogError("NoSecretForMsg: " + GetMsgHeader());
				return;
			}

			// The sign is the sum of the character codes of header + decimal serial + secret. For
			// example, header "ab", serial 5 and secret "x" give "ab5x", which is 97+98+53+120 =
			// 368.
			StringBuilder strbld = new StringBuilder(this.GetMsgHeader());
			strbld.Append(this.msg_sn.ToString()).Append(secret);

			string tmp = strbld.ToString();
			msg_sign = 0;
			for (int i = 0; i < tmp.Length; ++i)
			{
				msg_sign += tmp[i];
			}	
		}

		public abstract string GetMsgHeader();
		public abstract MessageCategory GetMsgCategory();
				
		public abstract string EncodeToString();
		public abstract bool DecodeFromString(string msg);

		public abstract void RandFillSelf();
		public abstract void ResetMsg();
		public abstract bool GetShortFlag();

		protected int ParseMsgHeader(string strInput)
		{
            int inputLen = strInput.Length;

            StringBuilder strBld = new StringBuilder();

            int separatorIdx = 0;
            // Scanning starts right after the header and reads lowercase hex digits. '-' ends the
            // serial and '=' ends the sign. For example, with header "H", the text "H1f-2a=p"
            // gives serial 31, sign 42, and a return of 7, the index of 'p'.
            for(int i = GetMsgHeader().Length; i < inputLen; ++i)
            {
                char ch = strInput[i];
                if( (ch >= '0' && ch <= '9') || (ch >= 'a' && ch <= 'f'))
                {
                    strBld.Append(ch, 1);
                }
                else if( ch == '-')
                {
                    // A '-' with no digits before it gives Parse an empty string, which throws.
                    msg_sn = System.Int32.Parse(strBld.ToString(), System.Globalization.NumberStyles.HexNumber, null);
                    strBld.Remove(0, strBld.Length);
                }
                else if( ch == '=')
                {
                    msg_sign = System.Int32.Parse(strBld.ToString(), System.Globalization.NumberStyles.HexNumber, null);
                    separatorIdx = i;
                    break;
                }
                else
                {
                    // Any other character stops the scan, and the method then returns 1 unless '='
                    // was found.
                    break;
                }
            }

			return separatorIdx + 1;
        }
	}
}

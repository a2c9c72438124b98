/*
 * Splits a text into a list of StringVariable entries, drops empty pieces, and can save the
 * entries to a binary stream and load them back. Each entry can then be read as a string, int,
 * float or vector. Parse and BinaryRead append to the existing list rather than replacing it, so
 * calling them twice on one instance accumulates entries. Only Parse sets initContent.
 */
using System.Collections.Generic;
using System.IO;

public class StringList
    {
        public List<StringVariable> variables = new List<StringVariable>();
        public string initContent = "";
        public void Parse(string content)
        {
            initContent = content;
            // The three separators are treated alike, and empty pieces are skipped. For example,
            // "a=1|b;;2" yields a, 1, b and 2.
            string[] splitString = content.Split(new char[] { '|', ';', '=' });
            for( int i = 0; i < splitString.Length; ++i )
            {
                if( string.IsNullOrEmpty( splitString[i] ) == false )
                {
                    StringVariable sv = new StringVariable();
                    sv.content = splitString[i];
                    variables.Add( sv );
                }
            }
        }

        /// <summary>
        /// This overload behaves the same but splits on the single separator the caller passes in.
        /// </summary>
        public void Parse(string content, char splitor)
        {
            initContent = content;
            string[] splitString = content.Split(new char[] {splitor});
            for (int i = 0; i < splitString.Length; ++i)
            {
                if (string.IsNullOrEmpty(splitString[i]) == false)
                {
                    StringVariable sv = new StringVariable();
                    sv.content = splitString[i];
                    variables.Add(sv);
                }
            }
        }

        /// <summary>
        /// The comparison goes through intValue, which returns 0 for text that does not parse.
        /// IsExists(0) is therefore true whenever any entry is non-numeric.
        /// </summary>
        public bool IsExists(int v)
        {
            for (int i = 0; i < variables.Count; ++i)
            {
                if( variables[i].intValue == v)
                {
                    return true;
                }
            }
            return false;
        }

        public bool IsExists(string v)
        {
            for (int i = 0; i < variables.Count; ++i)
            {
                if (variables[i].strValue == v)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Writes the entry count as an Int32, then each content as a length-prefixed string.
        /// BinaryRead reads the same layout in the same order. initContent is not saved.
        /// </summary>
        public void BinaryWrite(BinaryWriter writer)
        {
            writer.Write(variables.Count);
            for (int i = 0; i < variables.Count; ++i)
            {
                writer.Write(variables[i].content);
            }
        }

        public void BinaryRead(BinaryReader reader)
        {
            // A count of zero or less reads nothing further from the stream.
            int count = reader.ReadInt32();
            if (count > 0)
            {
                for( int i = 0; i < count; ++i)
                {
                    StringVariable sv = new StringVariable();
                    sv.content = reader.ReadString();
                    variables.Add(sv);
                }
            }
        }
    }

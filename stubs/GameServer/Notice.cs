// Stand-in for the game servers' operator tool: the GM command "notice <MessageName> <json>" (gate and fight) sends the
// player any server message, decoded from the JSON by the game's own message class.
using System;
using System.Reflection;
using LitJson;
using NetIOLayer;

namespace GameServer
{
    public static class Notice
    {
        // "notice <MessageName> <json>" -> the message; null when the command is not one, or its name or JSON is wrong.
        public static Message Make(string cmd)
        {
            string[] words = cmd.Split(new[] { ' ' }, 3);
            if (words.Length < 2 || words[0] != "notice")
            {
                return null;
            }
            Type type = typeof(Message).Assembly.GetType("NetIOLayer." + words[1]);
            MethodInfo decode = type == null ? null : type.GetMethod("DecodeFromJson", new[] { typeof(JsonData) });
            if (decode == null || !typeof(Message).IsAssignableFrom(type))
            {
                return null;
            }
            Message msg = (Message)Activator.CreateInstance(type);
            try
            {
                if (!(bool)decode.Invoke(msg, new object[] { JsonMapper.ToObject(words.Length == 3 ? words[2] : "{}") }))
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("[notice] " + words[1] + ": " + (ex.InnerException ?? ex).Message);
                return null;
            }
            return msg;
        }
    }
}

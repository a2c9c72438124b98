// Stand-in for the game servers' operator console: a line "notice <MessageName> <json>" on the server's standard input sends
// that server message, decoded from the JSON by the game's own message class, to each player connected to the server that
// its prefix names (GC_/WC_: the gate and world; FC_: the fight).
using System;
using System.Reflection;
using LitJson;
using NetIOLayer;

namespace GameServer
{
    public static class Notice
    {
        // "notice <MessageName> <json>" -> the message; null (and a line on the console) when its name or JSON is wrong.
        public static Message Make(string cmd)
        {
            string[] words = cmd.Split(new[] { ' ' }, 3);
            if (words.Length < 2 || words[0] != "notice")
            {
                Console.WriteLine("[notice] not a notice: " + cmd + " (notice <MessageName> <json>)");
                return null;
            }
            Type type = typeof(Message).Assembly.GetType("NetIOLayer." + words[1]);
            MethodInfo decode = type == null ? null : type.GetMethod("DecodeFromJson", new[] { typeof(JsonData) });
            if (decode == null || !typeof(Message).IsAssignableFrom(type))
            {
                Console.WriteLine("[notice] no such message: " + words[1]);
                return null;
            }
            Message msg = (Message)Activator.CreateInstance(type);
            try
            {
                if (!(bool)decode.Invoke(msg, new object[] { JsonMapper.ToObject(words.Length == 3 ? words[2] : "{}") }))
                {
                    Console.WriteLine("[notice] " + words[1] + ": the JSON is not its data");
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

        // Sends the notice of a console line to the players of its server; returns how many got it.
        public static int Send(string cmd)
        {
            Message msg = Make(cmd);
            if (msg == null)
            {
                return 0;
            }
            string name = msg.GetType().Name;
            int count = 0;
            if (name.StartsWith("FC_"))
            {
                count = FightServer.ToFights(msg);
            }
            else if (name.StartsWith("GC_") || name.StartsWith("WC_"))
            {
                foreach (Session s in GateServer.Sessions())
                {
                    s.Send(msg);
                    count++;
                }
            }
            else
            {
                Console.WriteLine("[notice] " + name + ": not a message of the gate, world or fight server");
                return 0;
            }
            Console.WriteLine("[notice] " + name + " sent to " + count + " player(s)");
            return count;
        }
    }
}

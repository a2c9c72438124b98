/*
 * Converts battle messages to and from plain comma-separated integers. Each Compress method passes
 * its fields to Join in a fixed order. Each Decompress method creates a new message and fills it
 * only when Split returns exactly the expected number of parsable ints; otherwise the error is
 * logged and the message comes back with its constructor defaults. IntMap is the one
 * variable-length case: its count comes from the string itself and has to be even.
 */
using System;
using System.Text;

namespace NetIOLayer
{
    // 战斗高频消息的紧凑文本格式: 各字段按固定顺序写成十进制整数, 用','分隔
    //   ActorMoveMsg:     actor_id,begin_x,begin_y,end_x,end_y,time_cost
    //   ActorStopMsg:     actor_id,stop_x,stop_y
    //   ActorCurHP:       actor_id,cur_hp,pop_up
    //   AddBuffInstMsg:   raiser_actor_id,target_actor_id,buff_id,layer,left_ms,source_skill_index
    //   BuffInstLayerMsg: actor_id,buff_id,layer
    //   AIMoveToPosCmd:   actor_id,x,y,speed
    //   IntMap:           key1,value1,key2,value2,...
    public static class MsgCompress
    {
        const char SEPARATOR = ',';

        /// <summary>
        /// Join(7, -3, 12) gives "7,-3,12". No values gives an empty string.
        /// </summary>
        static string Join(params int[] values)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < values.Length; ++i)
            {
                if (i > 0)
                    sb.Append(SEPARATOR);
                sb.Append(values[i]);
            }
            return sb.ToString();
        }

        // 解出整数数组, 格式错误时返回null
        static int[] Split(string str, int count, string typeName)
        {
            // A null string has zero parts, so it fails any nonzero count. An empty string splits
            // into one empty part, which then fails parsing. Split("1,2", 3, ...) logs "needs 3
            // values" and returns null.
            string[] parts = (str == null) ? new string[0] : str.Split(SEPARATOR);
            if (parts.Length != count)
            {
                MyLogger.LogError("MsgCompress: " + typeName + " needs " + count + " values: " + str);
                return null;
            }
            int[] values = new int[count];
            for (int i = 0; i < count; ++i)
            {
                // Default int parsing allows a sign and surrounding whitespace, so " 5" passes.
                // "5.0" or a value outside int range fails the whole string.
                if (!int.TryParse(parts[i], out values[i]))
                {
                    MyLogger.LogError("MsgCompress: " + typeName + " bad value: " + str);
                    return null;
                }
            }
            return values;
        }

        public static string CompressActorMoveMsg(ActorMoveMsg data)
        {
            return Join(data.actor_id, data.begin_pos.x, data.begin_pos.y, data.end_pos.x, data.end_pos.y, data.time_cost);
        }

        public static ActorMoveMsg DecompressActorMoveMsg(string str)
        {
            ActorMoveMsg data = new ActorMoveMsg();
            // The caller gets a message on failure as well, so only the log tells a bad string
            // apart from one that really holds default values.
            int[] v = Split(str, 6, "ActorMoveMsg");
            if (v != null)
            {
                data.actor_id = v[0];
                data.begin_pos.x = v[1];
                data.begin_pos.y = v[2];
                data.end_pos.x = v[3];
                data.end_pos.y = v[4];
                data.time_cost = v[5];
            }
            return data;
        }

        public static string CompressActorStopMsg(ActorStopMsg data)
        {
            return Join(data.actor_id, data.stop_pos.x, data.stop_pos.y);
        }

        public static ActorStopMsg DecompressActorStopMsg(string str)
        {
            ActorStopMsg data = new ActorStopMsg();
            int[] v = Split(str, 3, "ActorStopMsg");
            if (v != null)
            {
                data.actor_id = v[0];
                data.stop_pos.x = v[1];
                data.stop_pos.y = v[2];
            }
            return data;
        }

        public static string CompressActorCurHP(ActorCurHP data)
        {
            return Join(data.actor_id, data.cur_hp, data.pop_up);
        }

        public static ActorCurHP DecompressActorCurHP(string str)
        {
            ActorCurHP data = new ActorCurHP();
            int[] v = Split(str, 3, "ActorCurHP");
            if (v != null)
            {
                data.actor_id = v[0];
                data.cur_hp = v[1];
                data.pop_up = v[2];
            }
            return data;
        }

        public static string CompressAddBuffInstMsg(AddBuffInstMsg data)
        {
            return Join(data.raiser_actor_id, data.target_actor_id, data.buff_id, data.layer, data.left_ms, data.source_skill_index);
        }

        public static AddBuffInstMsg DecompressAddBuffInstMsg(string str)
        {
            AddBuffInstMsg data = new AddBuffInstMsg();
            int[] v = Split(str, 6, "AddBuffInstMsg");
            if (v != null)
            {
                data.raiser_actor_id = v[0];
                data.target_actor_id = v[1];
                data.buff_id = v[2];
                data.layer = v[3];
                data.left_ms = v[4];
                data.source_skill_index = v[5];
            }
            return data;
        }

        public static string CompressBuffInstLayerMsg(BuffInstLayerMsg data)
        {
            return Join(data.actor_id, data.buff_id, data.layer);
        }

        public static BuffInstLayerMsg DecompressBuffInstLayerMsg(string str)
        {
            BuffInstLayerMsg data = new BuffInstLayerMsg();
            int[] v = Split(str, 3, "BuffInstLayerMsg");
            if (v != null)
            {
                data.actor_id = v[0];
                data.buff_id = v[1];
                data.layer = v[2];
            }
            return data;
        }

        public static string CompressAIMoveToPosCmd(AIMoveToPosCmd data)
        {
            return Join(data.actor_id, data.pos.x, data.pos.y, data.speed);
        }

        public static AIMoveToPosCmd DecompressAIMoveToPosCmd(string str)
        {
            AIMoveToPosCmd data = new AIMoveToPosCmd();
            int[] v = Split(str, 4, "AIMoveToPosCmd");
            if (v != null)
            {
                data.actor_id = v[0];
                data.pos.x = v[1];
                data.pos.y = v[2];
                data.speed = v[3];
            }
            return data;
        }

        public static string CompressIntMap(IntMap data)
        {
            // Pairs are flattened in list order: {1:10, 2:20} becomes "1,10,2,20". An empty map
            // becomes "".
            int[] values = new int[data.data.Count * 2];
            for (int i = 0; i < data.data.Count; ++i)
            {
                values[i * 2] = data.data[i].key;
                values[i * 2 + 1] = data.data[i].value;
            }
            return Join(values);
        }

        public static IntMap DecompressIntMap(string str)
        {
            IntMap data = new IntMap();
            // Null or empty gives an empty map without a log, which matches what CompressIntMap
            // writes for an empty map.
            if (string.IsNullOrEmpty(str))
                return data;
            // The count comes from the same split Split repeats, so its count check always passes
            // and only odd counts or bad numbers can fail. For example, "1,10,2" has 3 parts and
            // is rejected here.
            int count = str.Split(SEPARATOR).Length;
            if (count % 2 != 0)
            {
                MyLogger.LogError("MsgCompress: IntMap needs key,value pairs: " + str);
                return data;
            }
            int[] v = Split(str, count, "IntMap");
            // If any value fails to parse, no pairs are added at all.
            if (v != null)
            {
                // Order is kept, and a repeated key becomes a second entry; nothing is merged.
                for (int i = 0; i < v.Length; i += 2)
                {
                    IntKeyValuePair kvp = new IntKeyValuePair();
                    kvp.key = v[i];
                    kvp.value = v[i + 1];
                    data.data.Add(kvp);
                }
            }
            return data;
        }
    }
}

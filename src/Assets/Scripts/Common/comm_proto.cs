/*
 * Heartbeat ping sent from client to server as one text line: the fixed "#1-" header, msg_sn and
 * msg_sign in lowercase hex joined by "-", an "=", the JSON body, then a newline. DecodeFromString
 * checks the prefix, uses the base class's ParseMsgHeader to find where the JSON starts, then
 * decodes the body with the same key rules as the plain message classes, leaving out zero fields.
 */
using System;
using System.Text;

namespace NetIOLayer
{
#region CS_HeartBeat_Ping

///心跳消息
public class CS_HeartBeat_Ping : Message
{
    //常量定义
    public const Int32 MSG_ID = 1;
    /// <summary>
    /// EncodeToString and DecodeFromString both rely on this exact prefix.
    /// </summary>
    public const String CONST_MSG_HEADER = "#1-";

    //字段声明
    ///心跳包序列（递增数据，没有实际含义）
    public Int32 heartbeat_index;
    
    ///服务器tick
    public Int32 tick_count;
    
    ///上一次rtt数据
    public Int32 last_rtt;
    
    // 获取头部
    public override String GetMsgHeader()
    {
        return CONST_MSG_HEADER;
    }
    
    // 获取协议类型
    public override MessageCategory GetMsgCategory()
    {
        return MessageCategory.ClientToServer;
    }

    ///----------------------------------------------------------------------
    ///  消息对象池相关
    ///----------------------------------------------------------------------
    
    // 获取一个消息对象
    public static CS_HeartBeat_Ping AllocateMessage()
    {
        // Returns a new instance on each call rather than drawing one from a pool.
        return new CS_HeartBeat_Ping();
    }
    
    // 回收一个消息包
    public static void RecycleMessage(Message msg)
    {
        
    }

    
    // 构造函数
    public CS_HeartBeat_Ping()
    {
        // msg_id, msg_sn and msg_sign are inherited from Message; msg_id is fixed to this class's
        // MSG_ID.
        msg_id = MSG_ID;
        msg_sn = 0;
        msg_sign = 0;
        
        heartbeat_index = 0;
        
        tick_count = 0;
        
        last_rtt = 0;
    }

    // 编码为Json数据
    public void EncodeToJson(LitJson.JsonWriter writer)
    {
        // 字段长度验证
        VerifyFieldLength();
        
        writer.WriteObjectStart();
        
        //h
        if(this.heartbeat_index != 0)
        {
            writer.WritePropertyName("h");
            writer.Write(this.heartbeat_index);
        }
        
        //t
        if(this.tick_count != 0)
        {
            writer.WritePropertyName("t");
            writer.Write(this.tick_count);
        }
        
        //r
        if(this.last_rtt != 0)
        {
            writer.WritePropertyName("r");
            writer.Write(this.last_rtt);
        }
        
        writer.WriteObjectEnd();
    }
    
    // 从Json数据解码
    public bool DecodeFromJson(LitJson.JsonData jsonData)
    {
        if (!jsonData.IsObject)
        {
            return false;
        }
        
        //h
        if (jsonData.ContainsKey("h"))
        {
            LitJson.JsonData value = jsonData["h"];
        
            if (value.IsInt)
            {
                this.heartbeat_index = (int)value;
            }
        }
        
        //t
        if (jsonData.ContainsKey("t"))
        {
            LitJson.JsonData value = jsonData["t"];
        
            if (value.IsInt)
            {
                this.tick_count = (int)value;
            }
        }
        
        //r
        if (jsonData.ContainsKey("r"))
        {
            LitJson.JsonData value = jsonData["r"];
        
            if (value.IsInt)
            {
                this.last_rtt = (int)value;
            }
        }
        
        return true;
    }
    
    // 编码为字符串
    public override String EncodeToString()
    {
        //写入Json数据
        var writer = new LitJson.JsonWriter();
        // Example: msg_sn 255, msg_sign 16 and heartbeat_index 3 give #1-ff-10={"h":3} followed by
        // a newline; with every field 0 the result is #1-0-0={}. The 2048 passed to StringBuilder
        // is only an initial capacity.
        this.EncodeToJson(writer);

        //构建消息字符串
        var builder = new StringBuilder(CONST_MSG_HEADER, 2048);
        //消息头写入
        builder.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
        //消息主体写入
        builder.Append(writer.ToString()).Append("\n");

        return builder.ToString();
    }
    
    // 构建自字符串
    public override bool DecodeFromString(String msg)
    {
        try
        {
            // A line carrying another message's header is rejected before any parsing, returning
            // false without logging.
            if (!msg.StartsWith(CONST_MSG_HEADER))
            {
                return false;
            }

            //消息头解析
            int header_len = ParseMsgHeader(msg);

            //消息ID
            this.msg_id = MSG_ID;
        
            //解析Json数据
            var jsonData = LitJson.JsonMapper.ToObject(msg.Substring(header_len));
            // The body is read from header_len onward, so ParseMsgHeader's return value must be
            // the offset where the JSON begins; msg_id is set regardless of what the header held.
            return DecodeFromJson(jsonData);
        }
        catch (Exception e)
        {
            MyLogger.LogError(e.ToString());
        }

        return false;
    }
    
    // 用随机数填充Msg（测试带宽用）
    public override void RandFillSelf()
    {
        // Also randomizes msg_sn and msg_sign, so the hex header varies in length as well as the
        // body.
        msg_sn = ProtocolHelper.GetRandNumber();
        msg_sign = ProtocolHelper.GetRandNumber();
        
        heartbeat_index = ProtocolHelper.GetRandNumber();
        
        tick_count = ProtocolHelper.GetRandNumber();
        
        last_rtt = ProtocolHelper.GetRandNumber();
    }
    
    // 重置Msg
    public override void ResetMsg()
    {
        msg_sn = 0;
        msg_sign = 0;
        heartbeat_index = 0;
        
        tick_count = 0;
        
        last_rtt = 0;
    }
    
    // 判断是否支持短连接优化
    public override bool GetShortFlag()
    {
        return false;
    }
    
    // 字段长度验证
    public void VerifyFieldLength()
    {
    }
};

#endregion
}

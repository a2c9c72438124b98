/*
 * Sends the chat input's text on the selected channel and drives the send button from that
 * channel's cooldown. SendMsg checks cooldown, channel, empty text and chat lock in that order,
 * then sends, starts the cooldown and clears the input. Update greys out the button and shows the
 * remaining count while the cooldown runs.
 */
using NetIOLayer;

[XLua.LuaCallCSharp]
public class UIChatInput : UnityEngine.MonoBehaviour
{
    public UIInput input;
    public UILabel inputTip;
    public UIButton sendButton;
    public UILabel sendButtonLabel;
    public UIGraySpriteList graySpriteList;

    private EChatChannel mChannel = EChatChannel.Invalid;

    public void SetChannel(EChatChannel channel)
    {
        mChannel = channel;
    }

    public bool SendMsg(int receiverUid)
    {
        if (SingletonObject<DataCenterChatMsg>.Get().GetCDRemain(mChannel) > 0)
        {
            return false;
        }

        if(mChannel == EChatChannel.Invalid) 
            return false;

        if(string.IsNullOrEmpty(input.value))
        {
            return false;
        }

        if(SingletonObject<DataCenterChatMsg>.Get().IsChatLocked())
        {
            Net.Get().ProcessErrorResponse(EResponseCode.ChatBeLocked);
            return false;
        }

        EChatChannel channel = mChannel;
        // While the level is in the battle domain, team messages go out on the fight channel, but
        // the cooldown below still uses the selected channel.
        if(channel == NetIOLayer.EChatChannel.Team 
            && LevelStartor.Get().domain == LevelStartor.EDomain.Battle)
        {
            channel = EChatChannel.Fight;
        }
        Net.Get().SendChatMsg(channel, NetIOLayer.EChatMsgType.Invalid, input.value, receiverUid);

        SingletonObject<DataCenterChatMsg>.Get().SetCDRemain(mChannel);
        input.Set("", true);

        return true;
    }

    public void Update()
    {
        int remainTime = SingletonObject<DataCenterChatMsg>.Get().GetCDRemain(mChannel);
        if(remainTime > 0)
        {
            sendButtonLabel.text = remainTime.ToString();
            // The enabled checks make the grey switch happen once per change rather than every
            // frame.
            if(sendButton.isEnabled)
            {
                graySpriteList.SetGray(true);
                sendButton.isEnabled = false;
            }
        }
        else
        {
            if(!sendButton.isEnabled)
            {
                sendButtonLabel.text = "发送";

                graySpriteList.SetGray(false);
                sendButton.isEnabled = true;
            }
        }        
    }
}

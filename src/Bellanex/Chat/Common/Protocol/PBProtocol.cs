/*
 * Declares the chat protocol message classes as MessagePack objects, plus a static table of
 * user-facing error texts keyed by ErrorCodes. Each integer Key attribute fixes the field's
 * position in the serialized array. The classes hold only public fields and no behaviour. The
 * formatters in MessagePackGenerated.cs read and write them strictly by those positions, and
 * MsgPackInit makes that resolver the first one asked. A changed or added Key therefore needs the
 * matching change in the formatter for that class.
 */
using MessagePack;
using System;
using System.Collections.Generic;
namespace Bellanex.Chat.Common.Protocol
{
    /// <summary>
    /// Keys run from 1 to 9, so the encoded array has 10 slots and index 0 is left as a nil
    /// placeholder. Every class here numbers its keys from 1 in the same way.
    /// </summary>
    [MessagePackObject]
    public class LoginMessage
    {
        [Key(1)]
        public long ClientFileTime;

        [Key(2)]
        public byte LoginType;

        [Key(3)]
        public string UserName;

        [Key(4)]
        public string Password;

        [Key(5)]
        public byte[] Captcha;

        [Key(6)]
        public byte[] AESPassword;

        [Key(7)]
        public long LastMessageFileTime;

        [Key(8)]
        public byte[] AppID;

        [Key(9)]
        public string ClientInfoInJson;
    }

    [MessagePackObject]
    public class ErrorProtocolMessage
    {
        [Key(1)]
        public int ErrCode;

        [Key(2)]
        public string ErrorMessageInSimpleChinese;
    }

    [MessagePackObject]
    public class SendMessage
    {
        [Key(1)]
        public long ClientTrackID;

        [Key(2)]
        public long ReceiverID;

        [Key(3)]
        public byte ReceiverType;

        [Key(4)]
        public byte CompositedContent;

        [Key(5)]
        public byte[] Content;

        [Key(6)]
        public long RouteBy;

        [Key(7)]
        public int Type;
    }

    [MessagePackObject]
    public class MessageForClient
    {
        [Key(1)]
        public byte Type;

        [Key(2)]
        public byte CompositedContent;

        [Key(3)]
        public byte[] Content;

        [Key(4)]
        public long SenderID;

        [Key(5)]
        public byte SenderType;

        [Key(6)]
        public long ReceiverID;

        [Key(7)]
        public byte ReceiverType;

        [Key(8)]
        public long TimeStamp;

        [Key(9)]
        public long InstanceReceiveTime;
    }

    [MessagePackObject]
    public class SyncResponseMessage
    {
        [Key(1)]
        public long LowerBound;

        /// <summary>
        /// Messages can come back null rather than empty when the sender wrote nil for this slot,
        /// so readers see null and an empty list as different values.
        /// </summary>
        [Key(2)]
        public List<MessageForClient> Messages;

        [Key(3)]
        public long UpperBound;
    }

    [MessagePackObject]
    public class SyncRequestMessage
    {
        [Key(1)]
        public long LowerBound;

        [Key(2)]
        public long UpperBound;

        [Key(3)]
        public long uid;

        [Key(4)]
        public byte uidType;
    }

    [MessagePackObject]
    public class LoggedinResponseMessage
    {
        [Key(1)]
        public long Uid;

        [Key(2)]
        public byte[] SessionKey;

        [Key(3)]
        public long DeviceID;
    }
}

namespace Bellanex.Chat.Common
{
    public static class ErrorResult
    {
        /// <summary>
        /// This is a public, mutable static dictionary. Looking up a code that is not in the map
        /// with the indexer throws KeyNotFoundException, while TryGetValue returns false.
        /// </summary>
        public static Dictionary<ErrorCodes, string> MessageMap = new Dictionary<ErrorCodes, string>()
        {
            { ErrorCodes.UnknowLoginType, "未知的认证类型，请升级客户端到最新版本" },
            { ErrorCodes.IncorretCaptcha, "验证码不正确" },
            { ErrorCodes.NetworkProblem, "网络不稳定，请稍后再试"},
            { ErrorCodes.InvalidProtocolFormat, "通信协议不正确，请升级客户端到最新版本" },
            { ErrorCodes.InvalidSession, "尚未登录，请先登录" },
            { ErrorCodes.InvalidUserNameOrPwd, "用户名或密码错误，请检查后重试" },
            { ErrorCodes.InvalidClientTime, "客户端系统时间设置不正确，请校准时间后重试" },
            { ErrorCodes.InvalidFastLogin, "请重新登录" },
            { ErrorCodes.InvalidSMSLogin, "您输入的手机验证码不正确，请重试" },
            { ErrorCodes.InvalidProtocolVersion, "客户端版本过低，请升级客户端" },
            { ErrorCodes.InvalidUserName, "用户名不存在" },
            { ErrorCodes.ServerRejectionMessage, "消息发送过于频繁" },
            { ErrorCodes.InternalError, "很抱歉，服务器出现了一个内部错误，请稍后重试一下吧.我们的工程师正在努力修复中" }
        };
    }
}

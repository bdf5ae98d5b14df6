using System;
using Bellanex.Chat.Common;
using Bellanex.Chat.Common.Protocol;
using Chat.Common;
using MessagePack;

// A client's login as it goes on the wire, and the error reply a server sends for a wrong password.
// Usage: dotnet run --project examples/Chat.Common.Example -- USER PASSWORD
MsgPackInit.Init();

var login = new LoginMessage
{
    ClientFileTime = DateTime.Now.ToFileTime(),
    UserName = args[0],
    Password = args[1]
};
var loginBytes = MessagePackSerializer.Serialize(login);
Console.WriteLine(MessagePackSerializer.ToJson(loginBytes));
Console.WriteLine("user: " + MessagePackSerializer.Deserialize<LoginMessage>(loginBytes).UserName);

var error = new ErrorProtocolMessage
{
    ErrCode = (int)ErrorCodes.InvalidUserNameOrPwd,
    ErrorMessageInSimpleChinese = ErrorResult.MessageMap[ErrorCodes.InvalidUserNameOrPwd]
};
var reply = MessagePackSerializer.Deserialize<ErrorProtocolMessage>(MessagePackSerializer.Serialize(error));
Console.WriteLine("error " + reply.ErrCode + ": " + reply.ErrorMessageInSimpleChinese);

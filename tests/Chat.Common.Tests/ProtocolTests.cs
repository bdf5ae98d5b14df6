/*
 * Tests that the chat protocol messages keep their MessagePack wire layout. Every test encodes and
 * decodes through Wire, so MsgPackInit.Init() has run before any formatter is looked up. The tests
 * cover the positional array that the generated resolver writes and fallback to other resolvers
 * for types the generated table lacks. They also round-trip each message with edge values and pin
 * the error-code numbers and texts. Further tests decode arrays built byte by byte with
 * MessagePackBinary that are shorter or longer than the message type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Bellanex.Chat.Common;
using Bellanex.Chat.Common.Protocol;
using MessagePack;
using MessagePack.Resolvers;
using Xunit;

namespace Chat.Common.Tests
{
    public class StartTests
    {
        [Fact]
        public void DefaultSerializerWritesTheKeyedArrayLayout()
        {
            var bytes = Wire.Serialize(new SendMessage { ClientTrackID = 1, ReceiverID = 2, ReceiverType = 3, CompositedContent = 4, Content = new byte[] { 5 }, RouteBy = 6, Type = 7 });
            // Position 0 is nil because no member uses key 0, and the seven members follow in key
            // order 1 to 7. The one-byte Content array is binary, which ToJson shows as Base64
            // text.
            Assert.Equal("[null,1,2,3,4,\"BQ==\",6,7]", MessagePackSerializer.ToJson(bytes));
            // This check comes after the first use of Wire, whose static constructor has already
            // run MsgPackInit.Init(), so the default resolver is expected to return the generated
            // formatter.
            Assert.IsType<MessagePack.Formatters.Bellanex.Chat.Common.Protocol.SendMessageFormatter>(MessagePackSerializer.DefaultResolver.GetFormatter<SendMessage>());
        }

        [Fact]
        public void TypesOutsideTheTableFallThroughToTheNextResolvers()
        {
            // The generated table has no formatter for int[], yet the round trip below still
            // succeeds, which shows that lookups for such types go on to the next resolvers.
            Assert.Null(GeneratedResolver.Instance.GetFormatter<int[]>());
            Assert.Equal(new[] { 1, -2 }, Wire.Deserialize<int[]>(Wire.Serialize(new[] { 1, -2 })));
        }
    }

    public class LoginTests
    {
        [Fact]
        public void LoginMessageRoundTrips()
        {
            // Values sit at range edges, such as a negative ClientFileTime, LoginType 200 and
            // LastMessageFileTime at long.MinValue, and every member is set.
            Wire.AssertRoundTrips(new LoginMessage
            {
                ClientFileTime = -1, LoginType = 200, UserName = "alice", Password = "secret", Captcha = new byte[] { 1, 2 },
                AESPassword = new byte[] { 3 }, LastMessageFileTime = long.MinValue, AppID = new byte[] { 4, 5, 6 }, ClientInfoInJson = "{}"
            });
            // Only ClientFileTime is set, so the string and byte-array members travel as nil and
            // must come back null.
            Wire.AssertRoundTrips(new LoginMessage { ClientFileTime = 1 });
        }

        [Fact]
        public void LoggedinResponseMessageRoundTrips()
        {
            Wire.AssertRoundTrips(new LoggedinResponseMessage { Uid = 42, SessionKey = new byte[] { 9, 8 }, DeviceID = -7 });
        }
    }

    public class SendTests
    {
        [Fact]
        public void SendMessageRoundTripsWithAnIntType()
        {
            // ReceiverID 1L << 40 needs more than 32 bits and Type 70000 needs more than 16, so
            // the test passes only if both keep their full width on the wire.
            Wire.AssertRoundTrips(new SendMessage { ClientTrackID = -3, ReceiverID = 1L << 40, ReceiverType = 2, CompositedContent = 1, Content = new byte[] { 7 }, RouteBy = 5, Type = 70000 });
        }
    }

    public class DeliveryAndSyncTests
    {
        /// <summary>
        /// Content starts with the given type, so messages built from different types differ.
        /// ReceiverType 255 and TimeStamp long.MaxValue sit at the top of the byte and long ranges.
        /// </summary>
        internal static MessageForClient Message(byte type) => new MessageForClient
        {
            Type = type, CompositedContent = 1, Content = new byte[] { type, 2 }, SenderID = 10, SenderType = 2,
            ReceiverID = -11, ReceiverType = 255, TimeStamp = long.MaxValue, InstanceReceiveTime = 123456789012
        };

        [Fact]
        public void SyncRequestMessageRoundTrips()
        {
            Wire.AssertRoundTrips(new SyncRequestMessage { LowerBound = -5, UpperBound = 1L << 50, uid = 77, uidType = 3 });
        }

        [Fact]
        public void SyncResponseMessageRoundTripsWithAndWithoutMessages()
        {
            Wire.AssertRoundTrips(new SyncResponseMessage { LowerBound = 1, Messages = new List<MessageForClient> { Message(200), Message(1) }, UpperBound = 9 });
            // With Messages never set, the list decodes as null, not as an empty list.
            Assert.Null(Wire.Deserialize<SyncResponseMessage>(Wire.Serialize(new SyncResponseMessage { UpperBound = 9 })).Messages);
        }
    }

    public class ErrorReplyTests
    {
        [Fact]
        public void ErrorProtocolMessageRoundTrips()
        {
            Wire.AssertRoundTrips(new ErrorProtocolMessage { ErrCode = (int)ErrorCodes.InvalidSession, ErrorMessageInSimpleChinese = ErrorResult.MessageMap[ErrorCodes.InvalidSession] });
        }

        [Fact]
        public void EveryErrorButOkHasAText()
        {
            foreach (var code in Enum.GetValues<ErrorCodes>().Where(c => c != ErrorCodes.OK))
            {
                Assert.False(string.IsNullOrEmpty(ErrorResult.MessageMap[code]));
            }
            // OK has no text, and TryGetValue shows that the key is absent rather than mapped to
            // an empty string.
            Assert.False(ErrorResult.MessageMap.TryGetValue(ErrorCodes.OK, out _));
        }

        [Fact]
        public void ErrorCodeNumbersArePinned()
        {
            var byNumber = new[]
            {
                ErrorCodes.OK, ErrorCodes.UnknowLoginType, ErrorCodes.IncorretCaptcha, ErrorCodes.InternalError, ErrorCodes.InvalidProtocolFormat,
                ErrorCodes.NetworkProblem, ErrorCodes.InvalidUserNameOrPwd, ErrorCodes.InvalidClientTime, ErrorCodes.InvalidFastLogin,
                ErrorCodes.InvalidSMSLogin, ErrorCodes.InvalidUserName, ErrorCodes.InvalidProtocolVersion, ErrorCodes.InvalidSession,
                ErrorCodes.ServerRejectionMessage
            };
            // Each code's position in byNumber must equal its numeric value, so OK is 0 and
            // ServerRejectionMessage is 13.
            Assert.Equal(Enumerable.Range(0, 14), byNumber.Select(c => (int)c));
            // Enum.GetValues returns the members sorted by value, so this fails if a member is
            // added, removed or renumbered.
            Assert.Equal(byNumber, Enum.GetValues<ErrorCodes>());
        }
    }

    public class PeerVersionTests
    {
        [Fact]
        public void ShorterArrayFromAnOlderSenderLeavesTheRestUnset()
        {
            var bytes = new byte[0];
            // The buffer starts empty, and each write grows it through ref and returns the bytes
            // written, which advances offset. The header declares four elements: nil for key 0,
            // then ClientFileTime, LoginType and UserName.
            var offset = MessagePackBinary.WriteArrayHeader(ref bytes, 0, 4);
            offset += MessagePackBinary.WriteNil(ref bytes, offset);
            offset += MessagePackBinary.WriteInt64(ref bytes, offset, -8);
            offset += MessagePackBinary.WriteByte(ref bytes, offset, 130);
            MessagePackBinary.WriteString(ref bytes, offset, "old");

            // Members past key 3 are absent from the array, so the strict comparison expects them
            // at their defaults.
            Assert.Equivalent(new LoginMessage { ClientFileTime = -8, LoginType = 130, UserName = "old" }, Wire.Deserialize<LoginMessage>(bytes), strict: true);
        }

        [Fact]
        public void ExtraTrailingFieldFromANewerSenderIsSkipped()
        {
            var first = DeliveryAndSyncTests.Message(3);
            var bytes = new byte[0];
            var offset = MessagePackBinary.WriteArrayHeader(ref bytes, 0, 4);
            offset += MessagePackBinary.WriteNil(ref bytes, offset);
            offset += MessagePackBinary.WriteInt64(ref bytes, offset, 1);
            offset += MessagePackBinary.WriteArrayHeader(ref bytes, offset, 2);
            // The first message has 11 elements: nil, its nine members, then a string at key 10
            // that MessageForClient has no member for.
            offset += MessagePackBinary.WriteArrayHeader(ref bytes, offset, 11);
            offset += MessagePackBinary.WriteNil(ref bytes, offset);
            offset += MessagePackBinary.WriteByte(ref bytes, offset, first.Type);
            offset += MessagePackBinary.WriteByte(ref bytes, offset, first.CompositedContent);
            offset += MessagePackBinary.WriteBytes(ref bytes, offset, first.Content);
            offset += MessagePackBinary.WriteInt64(ref bytes, offset, first.SenderID);
            offset += MessagePackBinary.WriteByte(ref bytes, offset, first.SenderType);
            offset += MessagePackBinary.WriteInt64(ref bytes, offset, first.ReceiverID);
            offset += MessagePackBinary.WriteByte(ref bytes, offset, first.ReceiverType);
            offset += MessagePackBinary.WriteInt64(ref bytes, offset, first.TimeStamp);
            offset += MessagePackBinary.WriteInt64(ref bytes, offset, first.InstanceReceiveTime);
            offset += MessagePackBinary.WriteString(ref bytes, offset, "a newer field");
            // The second message carries only nil and Type, so its other members decode as
            // defaults.
            offset += MessagePackBinary.WriteArrayHeader(ref bytes, offset, 2);
            offset += MessagePackBinary.WriteNil(ref bytes, offset);
            offset += MessagePackBinary.WriteByte(ref bytes, offset, 4);
            // UpperBound follows the message list, and it reads as 9 only if the unknown string
            // was skipped in full.
            MessagePackBinary.WriteInt64(ref bytes, offset, 9);

            Assert.Equivalent(new SyncResponseMessage { LowerBound = 1, Messages = new List<MessageForClient> { first, new MessageForClient { Type = 4 } }, UpperBound = 9 },
                Wire.Deserialize<SyncResponseMessage>(bytes), strict: true);
        }

        [Fact]
        public void NilDecodesToNull()
        {
            // A lone nil byte decodes to a null message rather than an empty one.
            Assert.Null(Wire.Deserialize<SyncResponseMessage>(new[] { MessagePackCode.Nil }));
        }
    }
}

/*
 * Supplies MessagePack formatters for the chat protocol classes and a resolver that hands them out
 * by type. A request for a type goes to a per-type static cache, which asks the helper once. The
 * helper looks the type up in a table and builds the matching formatter, or yields null so a
 * composite resolver can try its next resolver. Each formatter writes an object as a fixed-length
 * array whose slot 0 is nil and whose slot n holds the field with Key(n). It reads the array back
 * by position and skips slots it does not know. Strings, byte arrays and the message list are
 * passed back through the caller's resolver.
 */
using System;
using System.Collections.Generic;

namespace MessagePack.Resolvers
{
    /// <summary>
    /// The private constructor leaves Instance as the only object. The resolver keeps no instance
    /// state, and every answer comes from the per-type static cache below.
    /// </summary>
    public class GeneratedResolver : global::MessagePack.IFormatterResolver
    {
        /// <summary>
        /// MsgPackInit registers this instance as the first resolver in its composite.
        /// </summary>
        public static readonly global::MessagePack.IFormatterResolver Instance = new GeneratedResolver();

        private GeneratedResolver()
        {
        }

        /// <summary>
        /// Returns the cached formatter for T, which is null for types outside the lookup table.
        /// Reading the static field runs FormatterCache&lt;T&gt;'s static constructor on first use
        /// for each T, so the lookup and construction happen once per type.
        /// </summary>
        public global::MessagePack.Formatters.IMessagePackFormatter<T> GetFormatter<T>()
        {
            return FormatterCache<T>.formatter;
        }

        /// <summary>
        /// Each closed type such as FormatterCache&lt;SendMessage&gt; has its own static slot. The
        /// runtime initializes that slot once, so later calls read a field instead of searching a
        /// dictionary.
        /// </summary>
        private static class FormatterCache<T>
        {
            /// <summary>
            /// Stays null when the helper does not know T; the composite resolver then falls
            /// through to its next resolver.
            /// </summary>
            public static readonly global::MessagePack.Formatters.IMessagePackFormatter<T> formatter;

            static FormatterCache()
            {
                // The helper returns object, so a non-null result is cast to the typed interface.
                // The table pairs each type with the formatter for that same type, which keeps the
                // cast valid. When found is null, formatter keeps its default null.
                var found = GeneratedResolverGetFormatterHelper.GetFormatter(typeof(T));
                if (found != null)
                {
                    formatter = (global::MessagePack.Formatters.IMessagePackFormatter<T>)found;
                }
            }
        }
    }

    /// <summary>
    /// Turns a runtime Type into a freshly built formatter through an integer index. The index only
    /// selects a case in GetFormatter's switch, so the table entries and the switch cases have to
    /// agree one for one.
    /// </summary>
    internal static class GeneratedResolverGetFormatterHelper
    {
        /// <summary>
        /// Filled once in the static constructor and only read afterwards.
        /// </summary>
        private static readonly Dictionary<Type, int> lookup;

        static GeneratedResolverGetFormatterHelper()
        {
            // The capacity of 8 equals the number of entries. The list type is at index 0, so
            // SyncResponseMessage's Messages field gets the library ListFormatter when it asks the
            // resolver for List<MessageForClient>. Each list element in turn resolves to index 4.
            lookup = new Dictionary<Type, int>(8)
            {
                { typeof(List<global::Bellanex.Chat.Common.Protocol.MessageForClient>), 0 },
                { typeof(global::Bellanex.Chat.Common.Protocol.LoginMessage), 1 },
                { typeof(global::Bellanex.Chat.Common.Protocol.ErrorProtocolMessage), 2 },
                { typeof(global::Bellanex.Chat.Common.Protocol.SendMessage), 3 },
                { typeof(global::Bellanex.Chat.Common.Protocol.MessageForClient), 4 },
                { typeof(global::Bellanex.Chat.Common.Protocol.SyncResponseMessage), 5 },
                { typeof(global::Bellanex.Chat.Common.Protocol.SyncRequestMessage), 6 },
                { typeof(global::Bellanex.Chat.Common.Protocol.LoggedinResponseMessage), 7 },
            };
        }

        /// <summary>
        /// Through FormatterCache this runs once per type, so in practice each formatter is built
        /// once even though every successful call here creates a new instance.
        /// </summary>
        internal static object GetFormatter(Type t)
        {
            int key;
            // Unknown types end here with null, for example string or byte[], which the later
            // resolvers in the composite handle.
            if (!lookup.TryGetValue(t, out key))
            {
                return null;
            }

            // Example: typeof(SendMessage) maps to 3, which builds SendMessageFormatter. The
            // default branch is reached only if a table index has no case.
            switch (key)
            {
                case 0: return new global::MessagePack.Formatters.ListFormatter<global::Bellanex.Chat.Common.Protocol.MessageForClient>();
                case 1: return new global::MessagePack.Formatters.Bellanex.Chat.Common.Protocol.LoginMessageFormatter();
                case 2: return new global::MessagePack.Formatters.Bellanex.Chat.Common.Protocol.ErrorProtocolMessageFormatter();
                case 3: return new global::MessagePack.Formatters.Bellanex.Chat.Common.Protocol.SendMessageFormatter();
                case 4: return new global::MessagePack.Formatters.Bellanex.Chat.Common.Protocol.MessageForClientFormatter();
                case 5: return new global::MessagePack.Formatters.Bellanex.Chat.Common.Protocol.SyncResponseMessageFormatter();
                case 6: return new global::MessagePack.Formatters.Bellanex.Chat.Common.Protocol.SyncRequestMessageFormatter();
                case 7: return new global::MessagePack.Formatters.Bellanex.Chat.Common.Protocol.LoggedinResponseMessageFormatter();
                default: return null;
            }
        }
    }
}

namespace MessagePack.Formatters.Bellanex.Chat.Common.Protocol
{
    /// <summary>
    /// Serializes LoginMessage as a 10-slot array. Slot 0 is a nil placeholder because keys start
    /// at 1, and slots 1 to 9 carry Key(1) to Key(9) in that order.
    /// </summary>
    public sealed class LoginMessageFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Bellanex.Chat.Common.Protocol.LoginMessage>
    {
        /// <summary>
        /// Writes into bytes from offset, letting each write call grow the buffer through the ref
        /// parameter. It returns the number of bytes written, not the new offset.
        /// </summary>
        public int Serialize(ref byte[] bytes, int offset, global::Bellanex.Chat.Common.Protocol.LoginMessage value, global::MessagePack.IFormatterResolver formatterResolver)
        {
            // A null message is encoded as a single nil byte instead of an array; Deserialize
            // recognizes that byte and returns null.
            if (value == null)
            {
                return global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            }

            var startOffset = offset;
            // Writes a one-byte fixarray header, which can only express counts up to 15. The count
            // 10 is the highest key plus one.
            offset += global::MessagePack.MessagePackBinary.WriteFixedArrayHeaderUnsafe(ref bytes, offset, 10);
            // Fills unused slot 0, so every later field sits at the array index equal to its Key.
            offset += global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            // WriteInt64 picks the shortest MessagePack integer form, so a ClientFileTime of 0
            // takes one byte while a large value takes up to nine.
            offset += global::MessagePack.MessagePackBinary.WriteInt64(ref bytes, offset, value.ClientFileTime);
            offset += global::MessagePack.MessagePackBinary.WriteByte(ref bytes, offset, value.LoginType);
            // Strings and byte arrays go through the resolver's formatters, which write nil for
            // null values. GetFormatterWithVerify throws if the resolver has no formatter for the
            // type.
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.UserName, formatterResolver);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.Password, formatterResolver);
            offset += formatterResolver.GetFormatterWithVerify<byte[]>().Serialize(ref bytes, offset, value.Captcha, formatterResolver);
            offset += formatterResolver.GetFormatterWithVerify<byte[]>().Serialize(ref bytes, offset, value.AESPassword, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteInt64(ref bytes, offset, value.LastMessageFileTime);
            offset += formatterResolver.GetFormatterWithVerify<byte[]>().Serialize(ref bytes, offset, value.AppID, formatterResolver);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.ClientInfoInJson, formatterResolver);
            // Example: an all-default LoginMessage, with zero numbers and null references, takes
            // 11 bytes. That is the header, the nil slot and one byte for each of the nine fields,
            // so 11 is returned.
            return offset - startOffset;
        }

        /// <summary>
        /// Reads the array produced by Serialize and reports through readSize how many bytes it
        /// consumed, so the caller can continue reading after the message.
        /// </summary>
        public global::Bellanex.Chat.Common.Protocol.LoginMessage Deserialize(byte[] bytes, int offset, global::MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            // A nil marker is exactly one byte, hence readSize 1 and a null result.
            if (global::MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            // The element count comes from the data, not from the class, so the loop below follows
            // whatever count the sender wrote.
            var length = global::MessagePack.MessagePackBinary.ReadArrayHeader(bytes, offset, out readSize);
            offset += readSize;

            // These defaults are what fields keep when the array is shorter than 10. For example,
            // a 4-slot array fills only ClientFileTime, LoginType and UserName, and leaves
            // Password onward null or 0.
            long clientFileTime = 0;
            byte loginType = 0;
            string userName = null;
            string password = null;
            byte[] captcha = null;
            byte[] aesPassword = null;
            long lastMessageFileTime = 0;
            byte[] appId = null;
            string clientInfoInJson = null;

            // Each pass reads the element at array index i, and each case number equals the Key of
            // the field it fills. Every branch has to set readSize to that element's length,
            // because the single offset advance after the switch depends on it.
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 1:
                        clientFileTime = global::MessagePack.MessagePackBinary.ReadInt64(bytes, offset, out readSize);
                        break;
                    case 2:
                        loginType = global::MessagePack.MessagePackBinary.ReadByte(bytes, offset, out readSize);
                        break;
                    case 3:
                        userName = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 4:
                        password = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 5:
                        captcha = formatterResolver.GetFormatterWithVerify<byte[]>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 6:
                        aesPassword = formatterResolver.GetFormatterWithVerify<byte[]>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 7:
                        lastMessageFileTime = global::MessagePack.MessagePackBinary.ReadInt64(bytes, offset, out readSize);
                        break;
                    case 8:
                        appId = formatterResolver.GetFormatterWithVerify<byte[]>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 9:
                        clientInfoInJson = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    // Index 0, the nil placeholder, and any index above 9 are skipped whole with
                    // ReadNextBlock. A longer array with extra trailing elements therefore still
                    // decodes.
                    default:
                        readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }
                offset += readSize;
            }

            // readSize is reused for the total consumed, from the header through the last element.
            readSize = offset - startOffset;
            // The object is created only after the whole array has been read, so a read that
            // throws midway produces no partly filled message.
            return new global::Bellanex.Chat.Common.Protocol.LoginMessage
            {
                ClientFileTime = clientFileTime,
                LoginType = loginType,
                UserName = userName,
                Password = password,
                Captcha = captcha,
                AESPassword = aesPassword,
                LastMessageFileTime = lastMessageFileTime,
                AppID = appId,
                ClientInfoInJson = clientInfoInJson
            };
        }
    }

    /// <summary>
    /// Encodes ErrorProtocolMessage as a 3-slot array holding nil, ErrCode and then the message
    /// text.
    /// </summary>
    public sealed class ErrorProtocolMessageFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Bellanex.Chat.Common.Protocol.ErrorProtocolMessage>
    {
        public int Serialize(ref byte[] bytes, int offset, global::Bellanex.Chat.Common.Protocol.ErrorProtocolMessage value, global::MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                return global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            }

            var startOffset = offset;
            // Count 3 covers the nil slot plus keys 1 and 2.
            offset += global::MessagePack.MessagePackBinary.WriteFixedArrayHeaderUnsafe(ref bytes, offset, 3);
            offset += global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            // ErrCode is an int written with WriteInt32 and read back with ReadInt32 at index 1.
            // Small values such as 0 or -1 encode in one byte.
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.ErrCode);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.ErrorMessageInSimpleChinese, formatterResolver);
            // Example: ErrCode 0 with a null message gives 4 bytes, made of the header, the nil
            // slot, one byte for 0 and one nil for the text.
            return offset - startOffset;
        }

        /// <summary>
        /// Uses the same positional scheme: index 1 yields ErrCode, index 2 the text, and anything
        /// else is skipped. A 2-slot array leaves the text null.
        /// </summary>
        public global::Bellanex.Chat.Common.Protocol.ErrorProtocolMessage Deserialize(byte[] bytes, int offset, global::MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            if (global::MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            var length = global::MessagePack.MessagePackBinary.ReadArrayHeader(bytes, offset, out readSize);
            offset += readSize;

            int errCode = 0;
            string errorMessage = null;

            // The loop follows the sender's count, so a 3-slot array reads exactly the nil, the
            // code and the text.
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 1:
                        errCode = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 2:
                        errorMessage = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    default:
                        readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }
                offset += readSize;
            }

            readSize = offset - startOffset;
            return new global::Bellanex.Chat.Common.Protocol.ErrorProtocolMessage
            {
                ErrCode = errCode,
                ErrorMessageInSimpleChinese = errorMessage
            };
        }
    }

    /// <summary>
    /// Encodes SendMessage as an 8-slot array, with Key(1) through Key(7) after the nil
    /// placeholder. Type is an int here, unlike the byte Type in MessageForClient, so it uses the
    /// 32-bit read and write calls.
    /// </summary>
    public sealed class SendMessageFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Bellanex.Chat.Common.Protocol.SendMessage>
    {
        public int Serialize(ref byte[] bytes, int offset, global::Bellanex.Chat.Common.Protocol.SendMessage value, global::MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                return global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            }

            var startOffset = offset;
            // 8 is the highest key, 7, plus the nil slot.
            offset += global::MessagePack.MessagePackBinary.WriteFixedArrayHeaderUnsafe(ref bytes, offset, 8);
            offset += global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            offset += global::MessagePack.MessagePackBinary.WriteInt64(ref bytes, offset, value.ClientTrackID);
            offset += global::MessagePack.MessagePackBinary.WriteInt64(ref bytes, offset, value.ReceiverID);
            // Byte fields use WriteByte, where values up to 127 take one byte and larger ones two.
            // A ReceiverType of 200, for instance, adds two bytes.
            offset += global::MessagePack.MessagePackBinary.WriteByte(ref bytes, offset, value.ReceiverType);
            offset += global::MessagePack.MessagePackBinary.WriteByte(ref bytes, offset, value.CompositedContent);
            // Content is written as MessagePack binary, or as nil when it is null.
            offset += formatterResolver.GetFormatterWithVerify<byte[]>().Serialize(ref bytes, offset, value.Content, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteInt64(ref bytes, offset, value.RouteBy);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.Type);
            // Example: an all-default SendMessage is 9 bytes: the header, the nil slot and one
            // byte for each of the seven fields.
            return offset - startOffset;
        }

        /// <summary>
        /// Reads the 8-slot layout by position, using the same defaults-then-overwrite pattern as
        /// the other formatters.
        /// </summary>
        public global::Bellanex.Chat.Common.Protocol.SendMessage Deserialize(byte[] bytes, int offset, global::MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            if (global::MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            var length = global::MessagePack.MessagePackBinary.ReadArrayHeader(bytes, offset, out readSize);
            offset += readSize;

            long clientTrackId = 0;
            long receiverId = 0;
            byte receiverType = 0;
            byte compositedContent = 0;
            byte[] content = null;
            long routeBy = 0;
            int type = 0;

            // Reading stops after length elements even when that is fewer than 8. An older 6-slot
            // array fills up to Content and leaves RouteBy and Type at 0.
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 1:
                        clientTrackId = global::MessagePack.MessagePackBinary.ReadInt64(bytes, offset, out readSize);
                        break;
                    case 2:
                        receiverId = global::MessagePack.MessagePackBinary.ReadInt64(bytes, offset, out readSize);
                        break;
                    case 3:
                        receiverType = global::MessagePack.MessagePackBinary.ReadByte(bytes, offset, out readSize);
                        break;
                    case 4:
                        compositedContent = global::MessagePack.MessagePackBinary.ReadByte(bytes, offset, out readSize);
                        break;
                    case 5:
                        content = formatterResolver.GetFormatterWithVerify<byte[]>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 6:
                        routeBy = global::MessagePack.MessagePackBinary.ReadInt64(bytes, offset, out readSize);
                        break;
                    case 7:
                        type = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    // Skips slot 0 and any slot past 7 without interpreting it.
                    default:
                        readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }
                offset += readSize;
            }

            readSize = offset - startOffset;
            return new global::Bellanex.Chat.Common.Protocol.SendMessage
            {
                ClientTrackID = clientTrackId,
                ReceiverID = receiverId,
                ReceiverType = receiverType,
                CompositedContent = compositedContent,
                Content = content,
                RouteBy = routeBy,
                Type = type
            };
        }
    }

    /// <summary>
    /// Encodes MessageForClient as a 10-slot array. Its field order differs from SendMessage, for
    /// example Content is at index 3 here but at index 5 there, so the two types cannot share
    /// positional reads.
    /// </summary>
    public sealed class MessageForClientFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Bellanex.Chat.Common.Protocol.MessageForClient>
    {
        public int Serialize(ref byte[] bytes, int offset, global::Bellanex.Chat.Common.Protocol.MessageForClient value, global::MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                return global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            }

            var startOffset = offset;
            // 10 is the highest key, 9, plus the nil slot.
            offset += global::MessagePack.MessagePackBinary.WriteFixedArrayHeaderUnsafe(ref bytes, offset, 10);
            offset += global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            offset += global::MessagePack.MessagePackBinary.WriteByte(ref bytes, offset, value.Type);
            offset += global::MessagePack.MessagePackBinary.WriteByte(ref bytes, offset, value.CompositedContent);
            // The content bytes are placed between the two flag bytes and the sender fields, in
            // Key order.
            offset += formatterResolver.GetFormatterWithVerify<byte[]>().Serialize(ref bytes, offset, value.Content, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteInt64(ref bytes, offset, value.SenderID);
            offset += global::MessagePack.MessagePackBinary.WriteByte(ref bytes, offset, value.SenderType);
            offset += global::MessagePack.MessagePackBinary.WriteInt64(ref bytes, offset, value.ReceiverID);
            offset += global::MessagePack.MessagePackBinary.WriteByte(ref bytes, offset, value.ReceiverType);
            // TimeStamp and InstanceReceiveTime are both compact Int64 values, so small values
            // save space and large ones still fit.
            offset += global::MessagePack.MessagePackBinary.WriteInt64(ref bytes, offset, value.TimeStamp);
            offset += global::MessagePack.MessagePackBinary.WriteInt64(ref bytes, offset, value.InstanceReceiveTime);
            // Example: an all-default MessageForClient takes 11 bytes, made of the header, the nil
            // slot and nine one-byte fields.
            return offset - startOffset;
        }

        /// <summary>
        /// Decodes one list element when called by ListFormatter for SyncResponseMessage.Messages,
        /// or a standalone message. In both cases readSize lets the caller step to the next value.
        /// </summary>
        public global::Bellanex.Chat.Common.Protocol.MessageForClient Deserialize(byte[] bytes, int offset, global::MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            if (global::MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            var length = global::MessagePack.MessagePackBinary.ReadArrayHeader(bytes, offset, out readSize);
            offset += readSize;

            byte type = 0;
            byte compositedContent = 0;
            byte[] content = null;
            long senderId = 0;
            byte senderType = 0;
            long receiverId = 0;
            byte receiverType = 0;
            long timeStamp = 0;
            long instanceReceiveTime = 0;

            // An 11-slot array, one longer than this layout, fills all nine fields. The extra
            // index 10 then falls to the default branch.
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 1:
                        type = global::MessagePack.MessagePackBinary.ReadByte(bytes, offset, out readSize);
                        break;
                    case 2:
                        compositedContent = global::MessagePack.MessagePackBinary.ReadByte(bytes, offset, out readSize);
                        break;
                    case 3:
                        content = formatterResolver.GetFormatterWithVerify<byte[]>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 4:
                        senderId = global::MessagePack.MessagePackBinary.ReadInt64(bytes, offset, out readSize);
                        break;
                    case 5:
                        senderType = global::MessagePack.MessagePackBinary.ReadByte(bytes, offset, out readSize);
                        break;
                    case 6:
                        receiverId = global::MessagePack.MessagePackBinary.ReadInt64(bytes, offset, out readSize);
                        break;
                    case 7:
                        receiverType = global::MessagePack.MessagePackBinary.ReadByte(bytes, offset, out readSize);
                        break;
                    case 8:
                        timeStamp = global::MessagePack.MessagePackBinary.ReadInt64(bytes, offset, out readSize);
                        break;
                    case 9:
                        instanceReceiveTime = global::MessagePack.MessagePackBinary.ReadInt64(bytes, offset, out readSize);
                        break;
                    // Index 0 and unknown trailing indexes are skipped with ReadNextBlock.
                    default:
                        readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }
                offset += readSize;
            }

            readSize = offset - startOffset;
            return new global::Bellanex.Chat.Common.Protocol.MessageForClient
            {
                Type = type,
                CompositedContent = compositedContent,
                Content = content,
                SenderID = senderId,
                SenderType = senderType,
                ReceiverID = receiverId,
                ReceiverType = receiverType,
                TimeStamp = timeStamp,
                InstanceReceiveTime = instanceReceiveTime
            };
        }
    }

    /// <summary>
    /// Encodes SyncResponseMessage as a 4-slot array. Index 1 holds LowerBound, index 2 the nested
    /// message list and index 3 UpperBound.
    /// </summary>
    public sealed class SyncResponseMessageFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Bellanex.Chat.Common.Protocol.SyncResponseMessage>
    {
        public int Serialize(ref byte[] bytes, int offset, global::Bellanex.Chat.Common.Protocol.SyncResponseMessage value, global::MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                return global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            }

            var startOffset = offset;
            // 4 is the highest key, 3, plus the nil slot.
            offset += global::MessagePack.MessagePackBinary.WriteFixedArrayHeaderUnsafe(ref bytes, offset, 4);
            offset += global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            offset += global::MessagePack.MessagePackBinary.WriteInt64(ref bytes, offset, value.LowerBound);
            // The list goes through the resolver, which for List<MessageForClient> yields
            // ListFormatter from the helper's index 0. Each element then goes through
            // MessageForClientFormatter, and a null list is written as nil.
            offset += formatterResolver.GetFormatterWithVerify<List<global::Bellanex.Chat.Common.Protocol.MessageForClient>>().Serialize(ref bytes, offset, value.Messages, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteInt64(ref bytes, offset, value.UpperBound);
            // Example: LowerBound 0, an empty list and UpperBound 0 give 5 bytes, made of the
            // header, the nil slot, one byte for 0, a one-byte empty array header and one byte for
            // 0.
            return offset - startOffset;
        }

        /// <summary>
        /// Reads the bounds and the nested list by position. The list formatter reports its full
        /// size, elements included, through readSize.
        /// </summary>
        public global::Bellanex.Chat.Common.Protocol.SyncResponseMessage Deserialize(byte[] bytes, int offset, global::MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            if (global::MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            var length = global::MessagePack.MessagePackBinary.ReadArrayHeader(bytes, offset, out readSize);
            offset += readSize;

            long lowerBound = 0;
            List<global::Bellanex.Chat.Common.Protocol.MessageForClient> messages = null;
            long upperBound = 0;

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 1:
                        lowerBound = global::MessagePack.MessagePackBinary.ReadInt64(bytes, offset, out readSize);
                        break;
                    case 2:
                        // A nil in slot 2 leaves messages null, not an empty list.
                        messages = formatterResolver.GetFormatterWithVerify<List<global::Bellanex.Chat.Common.Protocol.MessageForClient>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 3:
                        upperBound = global::MessagePack.MessagePackBinary.ReadInt64(bytes, offset, out readSize);
                        break;
                    default:
                        // Skips the placeholder and any extra slot beyond index 3.
                        readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }
                offset += readSize;
            }

            readSize = offset - startOffset;
            return new global::Bellanex.Chat.Common.Protocol.SyncResponseMessage
            {
                LowerBound = lowerBound,
                Messages = messages,
                UpperBound = upperBound
            };
        }
    }

    /// <summary>
    /// Encodes SyncRequestMessage as a 5-slot array of nil, LowerBound, UpperBound, uid and
    /// uidType. Here the bounds are adjacent at indexes 1 and 2, while SyncResponseMessage puts the
    /// list between them.
    /// </summary>
    public sealed class SyncRequestMessageFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Bellanex.Chat.Common.Protocol.SyncRequestMessage>
    {
        public int Serialize(ref byte[] bytes, int offset, global::Bellanex.Chat.Common.Protocol.SyncRequestMessage value, global::MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                return global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            }

            var startOffset = offset;
            // 5 is the highest key, 4, plus the nil slot.
            offset += global::MessagePack.MessagePackBinary.WriteFixedArrayHeaderUnsafe(ref bytes, offset, 5);
            offset += global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            offset += global::MessagePack.MessagePackBinary.WriteInt64(ref bytes, offset, value.LowerBound);
            offset += global::MessagePack.MessagePackBinary.WriteInt64(ref bytes, offset, value.UpperBound);
            offset += global::MessagePack.MessagePackBinary.WriteInt64(ref bytes, offset, value.uid);
            // uidType is a byte, so values up to 127 take one byte.
            offset += global::MessagePack.MessagePackBinary.WriteByte(ref bytes, offset, value.uidType);
            // Example: an all-default request takes 6 bytes, made of the header, the nil slot and
            // four one-byte fields.
            return offset - startOffset;
        }

        /// <summary>
        /// Reads the request by position. Slots missing from a shorter array stay 0.
        /// </summary>
        public global::Bellanex.Chat.Common.Protocol.SyncRequestMessage Deserialize(byte[] bytes, int offset, global::MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            if (global::MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            var length = global::MessagePack.MessagePackBinary.ReadArrayHeader(bytes, offset, out readSize);
            offset += readSize;

            long lowerBound = 0;
            long upperBound = 0;
            long uid = 0;
            byte uidType = 0;

            // For example, a 3-slot array sets LowerBound and UpperBound but leaves uid and
            // uidType at 0.
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 1:
                        lowerBound = global::MessagePack.MessagePackBinary.ReadInt64(bytes, offset, out readSize);
                        break;
                    case 2:
                        upperBound = global::MessagePack.MessagePackBinary.ReadInt64(bytes, offset, out readSize);
                        break;
                    case 3:
                        uid = global::MessagePack.MessagePackBinary.ReadInt64(bytes, offset, out readSize);
                        break;
                    case 4:
                        uidType = global::MessagePack.MessagePackBinary.ReadByte(bytes, offset, out readSize);
                        break;
                    default:
                        // The nil placeholder at index 0 and any index above 4 are skipped.
                        readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }
                offset += readSize;
            }

            readSize = offset - startOffset;
            return new global::Bellanex.Chat.Common.Protocol.SyncRequestMessage
            {
                LowerBound = lowerBound,
                UpperBound = upperBound,
                uid = uid,
                uidType = uidType
            };
        }
    }

    /// <summary>
    /// Encodes LoggedinResponseMessage as a 4-slot array of nil, Uid, the SessionKey bytes and
    /// DeviceID.
    /// </summary>
    public sealed class LoggedinResponseMessageFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Bellanex.Chat.Common.Protocol.LoggedinResponseMessage>
    {
        public int Serialize(ref byte[] bytes, int offset, global::Bellanex.Chat.Common.Protocol.LoggedinResponseMessage value, global::MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                return global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            }

            var startOffset = offset;
            // 4 is the highest key, 3, plus the nil slot.
            offset += global::MessagePack.MessagePackBinary.WriteFixedArrayHeaderUnsafe(ref bytes, offset, 4);
            offset += global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            offset += global::MessagePack.MessagePackBinary.WriteInt64(ref bytes, offset, value.Uid);
            // SessionKey goes through the byte[] formatter as MessagePack binary. Null becomes
            // nil, while an empty array stays an empty binary value, so the two remain distinct
            // after decoding.
            offset += formatterResolver.GetFormatterWithVerify<byte[]>().Serialize(ref bytes, offset, value.SessionKey, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteInt64(ref bytes, offset, value.DeviceID);
            // Example: Uid 0, a 16-byte SessionKey and DeviceID 0 give 22 bytes. That is the
            // header, the nil slot, one byte for 0, two header bytes plus 16 data bytes, and one
            // byte for 0.
            return offset - startOffset;
        }

        /// <summary>
        /// Reads the response by position, with the same nil handling and skipping as the other
        /// formatters.
        /// </summary>
        public global::Bellanex.Chat.Common.Protocol.LoggedinResponseMessage Deserialize(byte[] bytes, int offset, global::MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            if (global::MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            var length = global::MessagePack.MessagePackBinary.ReadArrayHeader(bytes, offset, out readSize);
            offset += readSize;

            long uid = 0;
            byte[] sessionKey = null;
            long deviceId = 0;

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 1:
                        uid = global::MessagePack.MessagePackBinary.ReadInt64(bytes, offset, out readSize);
                        break;
                    case 2:
                        // A nil in this slot yields a null SessionKey.
                        sessionKey = formatterResolver.GetFormatterWithVerify<byte[]>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 3:
                        deviceId = global::MessagePack.MessagePackBinary.ReadInt64(bytes, offset, out readSize);
                        break;
                    default:
                        readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }
                offset += readSize;
            }

            // readSize covers the whole array, so a caller reading several values in a row can
            // advance past this one.
            readSize = offset - startOffset;
            return new global::Bellanex.Chat.Common.Protocol.LoggedinResponseMessage
            {
                Uid = uid,
                SessionKey = sessionKey,
                DeviceID = deviceId
            };
        }
    }
}

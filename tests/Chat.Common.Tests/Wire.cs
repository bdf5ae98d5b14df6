using MessagePack;
using Xunit;

namespace Chat.Common.Tests
{
    /// <summary>
    /// Every test serializes through here, so MsgPackInit.Init() runs once, before the first
    /// serialization, whichever test class xunit starts first.
    /// </summary>
    internal static class Wire
    {
        static Wire()
        {
            MsgPackInit.Init();
        }

        public static byte[] Serialize<T>(T value) => MessagePackSerializer.Serialize(value);

        public static T Deserialize<T>(byte[] bytes) => MessagePackSerializer.Deserialize<T>(bytes);

        public static void AssertRoundTrips<T>(T value) => Assert.Equivalent(value, Deserialize<T>(Serialize(value)), strict: true);
    }
}

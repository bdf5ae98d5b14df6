/*
 * Registers a composite default resolver, on the first use of the class and again on each explicit
 * Init call. It asks GeneratedResolver first, then the built-in, attribute and primitive-object
 * resolvers, and takes the first formatter found.
 */
using MessagePack;
using MessagePack.Resolvers;

namespace Chat.Common {
    public static class MsgPackInit {
        static MsgPackInit() {
            Init();
        }
        public static void Init() {
            CompositeResolver.RegisterAndSetAsDefault(
                MessagePack.Resolvers.GeneratedResolver.Instance,  // 1. use analyzer Generated Resolver
                BuiltinResolver.Instance,
                AttributeFormatterResolver.Instance,
                PrimitiveObjectResolver.Instance
                );
        }
    }
}

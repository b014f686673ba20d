/*
 * Single shared pool of writer streams that creates them on demand and empties each one as it is
 * returned, so every borrower starts writing at offset zero.
 */
namespace Sellerix.ByteParser.Pools {
    internal class BinaryWriterStreamPool : ObjectPool<BinaryWriterStream> {
        public static readonly BinaryWriterStreamPool Instance = new BinaryWriterStreamPool();


        private BinaryWriterStreamPool() : this(ObjectGenerator, ObjectBeforePush) { }


        private BinaryWriterStreamPool(System.Func<BinaryWriterStream> objectGenerator, System.Action<BinaryWriterStream> objectBeforePush) : base(objectGenerator, objectBeforePush) { }


        private static void ObjectBeforePush(BinaryWriterStream obj) {
            obj.Flush();
        }


        private static BinaryWriterStream ObjectGenerator() {
            return new BinaryWriterStream();
        }
    }
}

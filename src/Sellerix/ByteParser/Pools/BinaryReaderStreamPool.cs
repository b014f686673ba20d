/*
 * Single shared pool of reader streams. It creates new ones on demand and empties each one when it
 * is returned, so the next borrower starts with no leftover bytes.
 */
namespace Sellerix.ByteParser.Pools {
    internal class BinaryReaderStreamPool : ObjectPool<BinaryReaderStream> {
        public static readonly BinaryReaderStreamPool Instance = new BinaryReaderStreamPool();


        private BinaryReaderStreamPool() : this(ObjectGenerator, ObjectBeforePush) { }


        private BinaryReaderStreamPool(System.Func<BinaryReaderStream> objectGenerator, System.Action<BinaryReaderStream> objectBeforePush) : base(objectGenerator, objectBeforePush) { }


        private static void ObjectBeforePush(BinaryReaderStream obj) {
            obj.Flush();
        }


        private static BinaryReaderStream ObjectGenerator() {
            return new BinaryReaderStream();
        }
    }
}

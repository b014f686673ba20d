/*
 * Pairs a MemoryStream with a BinaryReader over it so both can be reused from a pool. Flush
 * empties the stream and rewinds it before reuse.
 */
using System.IO;

namespace Sellerix.ByteParser.Pools {
    internal class BinaryReaderStream : System.IDisposable {
        public readonly MemoryStream  MemoryStream;
        public readonly BinaryReader  BinaryReader;

        public BinaryReaderStream() {
            MemoryStream = new MemoryStream();
            BinaryReader = new BinaryReader(MemoryStream);
        }

        public void Flush() {
            MemoryStream.Position = 0;
            MemoryStream.SetLength(0);
        }

        public void Dispose() {
            if (MemoryStream != null) {
                MemoryStream.Close();
                MemoryStream.Dispose();
            }

            BinaryReader?.Dispose();
        }
    }
}

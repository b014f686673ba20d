/*
 * Pairs a MemoryStream with a BinaryWriter for pooled reuse. Flush pushes out pending writes and
 * then truncates the stream to empty.
 */
using System.IO;

namespace Sellerix.ByteParser.Pools {
    internal class BinaryWriterStream : System.IDisposable {
        private readonly MemoryStream MemoryStream;
        public readonly BinaryWriter  BinaryWriter;


        public BinaryWriterStream() {
            MemoryStream = new MemoryStream();
            BinaryWriter = new BinaryWriter(MemoryStream);
        }

        public void Flush() {
            BinaryWriter.Flush();
            MemoryStream.Position = 0;
            MemoryStream.SetLength(0);
        }

        /// <summary>
        /// Copies out the bytes written so far, so the result outlives the Flush that runs when the
        /// object goes back to the pool.
        /// </summary>
        public byte[] ToArray() {
            return MemoryStream.ToArray();
        }

        public void Dispose() {
            if (MemoryStream != null) {
                MemoryStream.Close();
                MemoryStream.Dispose();
            }

            BinaryWriter?.Dispose();
        }
    }
}

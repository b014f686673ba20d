/*
 * Borrows a pooled writer or reader stream, runs the caller's action on it and returns it to the
 * pool. Write hands back a copy of the bytes written.
 */
using System;
using System.IO;

namespace Sellerix.ByteParser.Pools {
    internal static class BinaryStreamHelper {
        public static byte[] Write(Action<BinaryWriter> action) {
            BinaryWriterStream w = BinaryWriterStreamPool.Instance.GetObject();
            action.Invoke(w.BinaryWriter);
            byte[] r = w.ToArray();
            BinaryWriterStreamPool.Instance.PutObject(w);
            return r;
        }


        public static T Read<T>(byte[] bytes, Func<BinaryReader, T> action) {
            BinaryReaderStream r = BinaryReaderStreamPool.Instance.GetObject();
            r.MemoryStream.Write(bytes, 0, bytes.Length);
            // Writing leaves the position at the end, so it is rewound to 0; otherwise ReadData
            // would see no bytes left and return the default.
            r.MemoryStream.Position = 0;
            T result = action.Invoke(r.BinaryReader);
            BinaryReaderStreamPool.Instance.PutObject(r);
            return result;
        }
    }
}

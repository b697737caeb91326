/*
 * Copies a stream's contents into a byte array, returning null for a null stream.
 */
using System.IO;

namespace SalesApp
{
    public static class StreamExtensions
    {
        public static byte[] ToByteArray(this Stream stream)
        {
            if (stream == null) {
                return null;
            }
            // Reading Length needs a seekable stream, and disposing the reader also closes the
            // stream.
            using (var reader = new BinaryReader(stream)) {
                return reader.ReadBytes((int)stream.Length);
            }
        }
    }
}

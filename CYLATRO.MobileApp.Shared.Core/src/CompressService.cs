/*
 * Converts strings to and from gzip-compressed UTF-8 bytes, so Decompress(Compress(s)) returns s.
 */
using System.IO;
using System.IO.Compression;
using System.Text;

namespace CYLATRO.MobileApp.Shared.Core
{
    public static class CompressService
    {
        public static byte[] Compress(string str)
        {
            var bytes = Encoding.UTF8.GetBytes(str);

            using (var msi = new MemoryStream())
            using (var gs = new GZipStream(msi, System.IO.Compression.CompressionMode.Compress))
            {
                gs.Write(bytes, 0, bytes.Length);
                // Closing the gzip stream flushes its remaining data and trailer into the memory
                // stream before ToArray reads it. ToArray still works after the stream is closed.
                gs.Close();
                return msi.ToArray();
            }
        }

        public static string Decompress(byte[] bytes)
        {
            using (var input = new MemoryStream(bytes))
            using (var output = new MemoryStream())
            {
                using (var dstream = new GZipStream(input, CompressionMode.Decompress))
                {
                    CopyTo(dstream, output);
                }

                return Encoding.UTF8.GetString(output.ToArray());
            }
        }

        private static void CopyTo(Stream src, Stream dest)
        {
            // Copies in 4096-byte chunks until Read returns 0, then closes dest. Decompress can
            // still read output afterwards because MemoryStream.ToArray works on a closed stream.
            var bytes = new byte[4096];
            int cnt;
            while ((cnt = src.Read(bytes, 0, bytes.Length)) != 0)
            {
                dest.Write(bytes, 0, cnt);
            }

            dest.Close();
        }
    }
}

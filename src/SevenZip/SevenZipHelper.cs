using System;
using System.IO;
using SharpCompress.Compressors.LZMA;

namespace SevenZip.Compression.LZMA
{
    /// <summary>
    /// Unpacks LZMA data as the tables and update files are stored: 5 bytes of coder properties,
    /// the unpacked size as a little-endian 64-bit number (all ones when unknown, the stream then
    /// ends with an end marker), then the packed stream.
    /// </summary>
    public static class SevenZipHelper
    {
        private const int HeaderSize = 13;

        /// <summary>
        /// Unpacks an LZMA buffer. Throws DataErrorException when the buffer is too short or the
        /// packed data are damaged.
        /// </summary>
        public static byte[] Unzip(byte[] data)
        {
            if (data == null || data.Length < HeaderSize)
            {
                throw new DataErrorException();
            }
            byte[] properties = new byte[5];
            Array.Copy(data, properties, properties.Length);
            long outSize = BitConverter.ToInt64(data, properties.Length);

            using (MemoryStream input = new MemoryStream(data, HeaderSize, data.Length - HeaderSize))
            using (MemoryStream output = new MemoryStream())
            {
                try
                {
                    Decoder decoder = new Decoder();
                    decoder.SetDecoderProperties(properties);
                    decoder.Code(input, output, input.Length, outSize, null);
                }
                catch (Exception)
                {
                    throw new DataErrorException();
                }
                if (outSize >= 0 && output.Length != outSize)
                {
                    throw new DataErrorException();
                }
                return output.ToArray();
            }
        }

        /// <summary>
        /// Unpacks the LZMA file at path.
        /// </summary>
        public static byte[] Unzip(string path)
        {
            return Unzip(File.ReadAllBytes(path));
        }
    }
}

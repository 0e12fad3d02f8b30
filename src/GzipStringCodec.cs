/*
 * Packs a string as Base64 text made of a 4-byte length prefix followed by GZip data of its UTF-8
 * bytes, and unpacks such text back into the string; Decompress relies on the layout that Compress
 * writes.
 */
using System;
using System.IO;
using System.Text;

/// <summary>
/// Zip and Unzip
/// </summary>
internal static class GzipStringCodec
{
    public static string Compress(string text)
    {
        var bytes = System.Text.Encoding.UTF8.GetBytes(text);
        System.IO.MemoryStream stream;
        stream = new System.IO.MemoryStream();
        // leaveOpen is true so that disposing the GZip stream, which writes its final block,
        // leaves the memory stream open to be read back.
        using (var gzip = new System.IO.Compression.GZipStream(stream, System.IO.Compression.CompressionMode.Compress, true))
        {
            gzip.Write(bytes, 0, bytes.Length);
        }

        stream.Position = 0L;
        var compressed = new byte[(int) (stream.Length - 1L) + 1];
        stream.Read(compressed, 0, compressed.Length);
        // The result is four bytes longer than the compressed data: the gzip output starts at
        // offset 4, and the UTF-8 byte count (not the character count) fills offsets 0 to 3 in the
        // machine's byte order.
        var result = new byte[(int) (compressed.Length + 3L + 1L)];
        System.Buffer.BlockCopy(compressed, 0, result, 4, compressed.Length);
        System.Buffer.BlockCopy(System.BitConverter.GetBytes(bytes.Length), 0, result, 0, 4);
        return System.Convert.ToBase64String(result);
    }

    public static string Decompress(string text)
    {
        int length;
        System.IO.MemoryStream stream;
        var data = System.Convert.FromBase64String(text);
        stream = new System.IO.MemoryStream();
        try
        {
            length = System.BitConverter.ToInt32(data, 0);
            stream.Write(data, 4, data.Length - 4);
            var buffer = new byte[length];
            stream.Position = 0L;
            using (var gzip = new System.IO.Compression.GZipStream(stream, System.IO.Compression.CompressionMode.Decompress))
            {
                int offset = 0;
                int read;
                // Loops because one Read may return fewer bytes than asked for; it stops once the
                // buffer sized by the prefix is full or the stream ends.
                while (offset < buffer.Length && (read = gzip.Read(buffer, offset, buffer.Length - offset)) > 0)
                {
                    offset += read;
                }
            }

            return System.Text.Encoding.UTF8.GetString(buffer);
        }
        finally
        {
            stream.Dispose();
        }
    }
}

/*
 * Converts text to a compressed Base64 string and back; DecompressString reverses CompressString
 * exactly.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

/// <summary>
/// Shrinks long message payloads for the wire: UTF-8, gzip, then Base64.
/// </summary>
public static class StringCompressor
{
    public static string CompressString(string text)
    {
        var bytes = Encoding.UTF8.GetBytes(text);
        using (var output = new MemoryStream())
        {
            // Disposing the gzip stream first flushes its last compressed block and footer, so
            // ToArray below sees complete data.
            using (var gzip = new GZipStream(output, CompressionMode.Compress))
            {
                gzip.Write(bytes, 0, bytes.Length);
            }
            return Convert.ToBase64String(output.ToArray());
        }
    }

    public static string DecompressString(string compressedText)
    {
        // Non-Base64 input throws FormatException here; data that is not gzip throws once the
        // reader reads.
        var bytes = Convert.FromBase64String(compressedText);
        using (var input = new MemoryStream(bytes))
        using (var gzip = new GZipStream(input, CompressionMode.Decompress))
        using (var reader = new StreamReader(gzip, Encoding.UTF8))
        {
            return reader.ReadToEnd();
        }
    }
}

// Stand-in for the CLZF2 compressor, written from this project's callers: real compression handed on to System.IO.Compression's DeflateStream.
using System.IO;
using System.IO.Compression;

public static class CLZF2
{
    public static byte[] Compress(byte[] a_abInput)
    {
        using (var l_oOutput = new MemoryStream())
        {
            using (var l_oDeflate = new DeflateStream(l_oOutput, CompressionLevel.Optimal)) l_oDeflate.Write(a_abInput, 0, a_abInput.Length);
            return l_oOutput.ToArray();
        }
    }

    public static byte[] Decompress(byte[] a_abInput)
    {
        using (var l_oDeflate = new DeflateStream(new MemoryStream(a_abInput), CompressionMode.Decompress))
        using (var l_oOutput = new MemoryStream())
        {
            l_oDeflate.CopyTo(l_oOutput);
            return l_oOutput.ToArray();
        }
    }
}

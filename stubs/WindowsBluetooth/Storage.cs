// Stand-in for Windows.Storage.Streams.IBuffer and Windows.Security.Cryptography.CryptographicBuffer (byte arrays only).
using Windows.Storage.Streams;

namespace Windows.Storage.Streams
{
    public interface IBuffer
    {
        uint Length { get; }
    }

    internal sealed class ArrayBuffer : IBuffer
    {
        internal readonly byte[] Data;
        internal ArrayBuffer(byte[] data) { Data = (byte[])data.Clone(); }
        public uint Length { get { return (uint)Data.Length; } }
    }
}

namespace Windows.Security.Cryptography
{
    public static class CryptographicBuffer
    {
        public static IBuffer CreateFromByteArray(byte[] value)
        {
            return new ArrayBuffer(value);
        }

        public static void CopyToByteArray(IBuffer buffer, out byte[] value)
        {
            // Only buffers from CreateFromByteArray work here; Windows accepts any IBuffer.
            value = (byte[])((ArrayBuffer)buffer).Data.Clone();
        }
    }
}

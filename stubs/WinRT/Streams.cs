// Stand-in for Windows.Storage.Streams (WinRT): IBuffer, IRandomAccessStream, DataReader, and the
// System.IO.WindowsRuntimeStreamExtensions.AsStream bridge.
using System;
using System.IO;

namespace Windows.Storage.Streams
{
    public interface IBuffer
    {
        uint Length { get; }
    }

    public interface IRandomAccessStream : IDisposable
    {
        Stream Stream { get; }
    }

    internal sealed class ByteBuffer : IBuffer
    {
        public ByteBuffer(byte[] data) { Data = data; }

        public byte[] Data { get; }

        public uint Length { get { return (uint)Data.Length; } }
    }

    internal sealed class FileRandomAccessStream : IRandomAccessStream
    {
        public FileRandomAccessStream(Stream stream) { Stream = stream; }

        public Stream Stream { get; }

        public void Dispose() { Stream.Dispose(); }
    }

    public sealed partial class DataReader : IDisposable
    {
        private readonly byte[] data;
        private int position;

        private DataReader(byte[] data) { this.data = data; }

        public static DataReader FromBuffer(IBuffer buffer)
        {
            return new DataReader((byte[])((ByteBuffer)buffer).Data.Clone());
        }

        public void ReadBytes(byte[] value)
        {
            if (value.Length > data.Length - position)
                throw new EndOfStreamException();
            Array.Copy(data, position, value, 0, value.Length);
            position += value.Length;
        }

        public void Dispose() { }
    }
}

namespace System.IO
{
    public static class WindowsRuntimeStreamExtensions
    {
        public static Stream AsStream(this global::Windows.Storage.Streams.IRandomAccessStream windowsRuntimeStream)
        {
            return windowsRuntimeStream.Stream;
        }
    }
}

/*
 * A growable byte queue: network reads append at writeIndex, and packet parsing peeks a length and
 * removes bytes from readIndex.
 */
using System;
using System.Security.Cryptography;
using System.Net.Sockets;

namespace VALBEZA
{
    public class __Buffer
    {
        int readIndex;
        int writeIndex;
        byte[] buffer = new byte[1024];

        public __Buffer()
        {
        }

        public void Write(byte[] bytes, int size)
        {
            // Grows to twice the old size plus the incoming size, e.g. 1024 with 1000 bytes
            // written and 512 more gives 2560.
            if (buffer.Length < writeIndex + size)
            {
                byte[] tempBuffer = new byte[buffer.Length * 2 + size];
                Buffer.BlockCopy(buffer, 0, tempBuffer, 0, buffer.Length);
                buffer = tempBuffer;
            }
            Buffer.BlockCopy(bytes, 0, buffer, writeIndex, size);
            writeIndex += size;
        }

        public void RemoveBytes(byte[] bytes,int length)
        {
            Buffer.BlockCopy(buffer, readIndex, bytes, 0, length);
            readIndex += length;
            // The indices go back to zero only when every written byte has been read, so space
            // before readIndex is otherwise not reused.
            if (readIndex == writeIndex)
            {
                readIndex = 0;
                writeIndex = 0;
            }
        }

        public short ReadShort()
        {
            // Peeks two bytes big-endian as a signed short without moving readIndex; the caller
            // must ensure at least two bytes are available.
            short readShort = (short)(((buffer[readIndex] & 0xFF) << 8) | (buffer[readIndex + 1] & 0xFF));
            return readShort;
        }

        public int GetLength()
        {
            return writeIndex - readIndex;
        }

        public byte[] GetBytes()
        {
            // Returns the backing array itself, including consumed and not-yet-written regions.
            return buffer;
        }

    }
}

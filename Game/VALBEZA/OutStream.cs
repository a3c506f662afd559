/*
 * Reads big-endian values from a caller-supplied byte array, advancing _pointer as it goes. Every
 * read calls checkUnderflow first, so reading past the end throws OutOfBoundException rather than
 * returning partial data. Strings use the same two-byte length and UTF-8 layout that InStream
 * writes.
 */
using System;
using System.Text;

namespace VALBEZA
{
    public class OutStream : BaseStream
    {
        protected int _size;
        protected byte[] _stringBytes;
        public OutStream(byte[] stream)
        {
            // Keeps the caller's array itself, so later changes to that array show up in reads.
            _stream = stream;
            _pointer = 0;
            _size = stream.Length;
        }

        public int getRemain()
        {
            return _size - _pointer;
        }

        public int ReadInt()
        {
            checkUnderflow(4);
            // Bytes 00 00 01 02 read as 258, and FF FF FF FE read as -2.
            return ((_stream[_pointer++] & 255) << 24)
                    | ((_stream[_pointer++] & 255) << 16)
                    | ((_stream[_pointer++] & 255) << 8)
                    | (_stream[_pointer++] & 255);
        }

        public Int64 ReadLong()
        {
            checkUnderflow(8);

            return ((Int64)(_stream[_pointer++] & 255) << 56)
                 | ((Int64)(_stream[_pointer++] & 255) << 48)
                 | ((Int64)(_stream[_pointer++] & 255) << 40)
                 | ((Int64)(_stream[_pointer++] & 255) << 32)
                 | ((Int64)(_stream[_pointer++] & 255) << 24)
                 | ((Int64)(_stream[_pointer++] & 255) << 16)
                 | ((Int64)(_stream[_pointer++] & 255) << 8)
                 | (Int64)(_stream[_pointer++] & 255);
        }

        public Int16 ReadShort()
        {
            checkUnderflow(2);
            // The cast gives a signed result, so 80 00 reads as -32768.
            return (Int16)(((_stream[_pointer++] & 255) << 8)
                               | (_stream[_pointer++] & 255));
        }
        public Double ReadDouble()
        {
            Int64 l = ReadLong();
            // Reinterprets the eight bytes as IEEE 754 bits; for example, 3F F0 00 00 00 00 00 00
            // yields 1.0.
            return BitConverter.Int64BitsToDouble(l);
        }
        public SByte ReadSByte()
        {
            checkUnderflow(1);
            return (SByte)_stream[_pointer++];
        }

        public Boolean ReadBool()
        {
            // Only a byte equal to 1 is true; 2 or any other value reads as false.
            return get() == 1;
        }

        public String ReadString()
        {
            checkUnderflow(2);
            int size = ReadShort();
            if (size > MAX_STRING_SIZE)
            {
                throw new InvalidStringException("Read string length = " + size);
            }
            // A zero length returns an empty string and leaves the scratch buffer untouched.
            if (size == 0)
                return "";
            // _stringBytes is reused across calls and only grows, so each string decodes from its
            // first size bytes.
            if (_stringBytes == null || size > _stringBytes.Length)
            {
                _stringBytes = new byte[size];
            }
            get(_stringBytes, size);
            return utf8.GetString(_stringBytes, 0, size);
        }

        protected byte get()
        {
            checkUnderflow(1);
            return Buffer.GetByte(_stream, _pointer++);
        }
        protected void get(byte[] b, int length)
        {
            checkUnderflow(length);
            Buffer.BlockCopy(_stream, _pointer, b, 0, length);
            _pointer += length;
        }

        protected void checkUnderflow(int size)
        {
            if (_pointer + size > _size)
                throw new OutOfBoundException();
        }
    }
}

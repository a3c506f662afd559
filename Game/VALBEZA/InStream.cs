/*
 * Writes values into a growable byte array, most significant byte first. Every write calls
 * checkOverflow against a 64000-byte ceiling, then expand to grow the array, then stores bytes at
 * _pointer and advances it. Strings are written as a two-byte length followed by UTF-8 bytes,
 * capped at MAX_STRING_SIZE.
 */
using System;
using System.Text;

namespace VALBEZA
{
    public class InStream : BaseStream
    {
        /// <summary>
        /// _limitsize caps the total bytes written; checkOverflow throws once a write would pass
        /// it.
        /// </summary>
        protected int _limitsize;

        /// <summary>
        /// _capacity is the current length of _stream, not the number of bytes written; _pointer
        /// counts those.
        /// </summary>
        protected int _capacity;//输出字节流大小

        public void WriteInt(int value)
        {
            // The check runs before expand, so a rejected write leaves the array and _pointer
            // unchanged.
            checkOverflow(4);
            expand(4);
            // Most significant byte first: 0x01020304 becomes 01 02 03 04, and -1 becomes FF FF FF
            // FF.
            _stream[_pointer++] = (byte)(value >> 24 & 255);
            _stream[_pointer++] = (byte)(value >> 16 & 255);
            _stream[_pointer++] = (byte)(value >> 8 & 255);
            _stream[_pointer++] = (byte)(value >> 0 & 255);
        }

        public void WriteLong(long value)
        {
            checkOverflow(8);
            expand(8);
            _stream[_pointer++] = (byte)(value >> 56 & 255);
            _stream[_pointer++] = (byte)(value >> 48 & 255);
            _stream[_pointer++] = (byte)(value >> 40 & 255);
            _stream[_pointer++] = (byte)(value >> 32 & 255);
            _stream[_pointer++] = (byte)(value >> 24 & 255);
            _stream[_pointer++] = (byte)(value >> 16 & 255);
            _stream[_pointer++] = (byte)(value >> 8 & 255);
            _stream[_pointer++] = (byte)(value >> 0 & 255);
        }

        public void WriteSByte(sbyte value)
        {
            checkOverflow(1);
            expand(1);
            _stream[_pointer++] = (byte)value;
        }
        public void WriteByte(Byte value)
        {
            checkOverflow(1);
            expand(1);
            _stream[_pointer++] = value;
        }

        public void WriteShort(short value)
        {
            checkOverflow(2);
            expand(2);
            _stream[_pointer++] = (byte)(value >> 8 & 255);
            _stream[_pointer++] = (byte)(value >> 0 & 255);
        }
        /**
         * 写short
         */
        public void WriteShort(int index, short value)
        {
            checkOverflow(2);
            expand(2);
            // Overwrites two bytes at index without moving _pointer, so index+1 must already lie
            // inside _stream.
            _stream[index] = (byte)(value >> 8 & 255);
            _stream[index + 1] = (byte)(value >> 0 & 255);
        }

        /**
         * 写String
         */
        public void WriteString(string v)
        {
            // A null string writes the same two zero bytes that an empty string produces.
            if (v == null)
            {
                checkOverflow(2);
                expand(2);

                WriteShort((short)0);

            }
            else
            {
                byte[] bytes = utf8.GetBytes(v);
                // The limit applies to encoded bytes, not characters. For example, 2100 two-byte
                // characters make 4200 bytes and throw.
                if (bytes.Length > MAX_STRING_SIZE)
                    throw new InvalidStringException("Write string : \"" + v + "\"");

                checkOverflow(bytes.Length + 4);
                expand(bytes.Length + 4);
                int size = bytes.Length;
                // The length goes out first. put does not advance _pointer, so the line after it
                // does.
                WriteShort((short)size);
                put(bytes);
                _pointer += bytes.Length;
            }
        }

        public void WriteBool(bool data)
        {
            if (data)
                WriteByte(1);
            else
                WriteByte(0);
        }

        /**
         * 将字节数组写入字节流
         *
         * @param arr
         */
        protected void put(byte[] arr)
        {
            // Copies at _pointer without advancing it, so the caller must already have made room
            // through expand.
            Buffer.BlockCopy(arr, 0, _stream, _pointer, arr.Length);
        }

        /**
         * 检查是否溢出
         */
        protected void checkOverflow(int size)
        {
            if (_pointer + size > _limitsize)
                throw new OutOfBoundException();
        }

        /* 扩展内存空间 */
        protected void expand(int size)
        {
            // Grows only when needed: capacity doubles below 1024, otherwise adds 1024, and is
            // raised to newSize if that is still short. From 32 bytes with 30 written, a four-byte
            // int needs 34, so capacity becomes 64.
            int newSize = _pointer + size;
            if (newSize > _capacity)
            {
                //buffer不够时自动扩展
                if (_capacity < 1024)
                    _capacity += _capacity;
                else
                    _capacity += 1024;
                if (_capacity < newSize)
                    _capacity = newSize;

                byte[] newStream = new byte[_capacity];
                if (_pointer > 0)
                    Buffer.BlockCopy(_stream, 0, newStream, 0, _pointer);
                _stream = newStream;
            }
        }

        public InStream()
        {
            _pointer = 0;
            _limitsize = 64000;
            _capacity = 32;
            _stream = new byte[_capacity];
        }
    }
}

/*
 * Base for both byte streams. It holds a buffer and a position, _pointer, and shares one UTF-8
 * encoder and string size limit. GetByteStream returns a fresh copy of every byte before _pointer,
 * or an empty array at position zero.
 */
using System;
using System.Text;

namespace VALBEZA
{
    public abstract class BaseStream
    {
        /// <summary>
        /// The encoder writes no byte-order mark and throws on invalid text instead of replacing
        /// it.
        /// </summary>
        public static System.Text.UTF8Encoding utf8 = new System.Text.UTF8Encoding(false, true);
        public static int MAX_STRING_SIZE = 4096;
        protected byte[] _stream;
        protected int _pointer;

        public byte[] GetByteStream()
        {
            byte[] b = new byte[_pointer];
            if (_pointer > 0)
            {
                Buffer.BlockCopy(_stream, 0, b, 0, _pointer);
            }
            return b;
        }

        public virtual int GetSize()
        {
            return _pointer;
        }
    }
}

/*
 * Exception thrown by the bounds checks in both streams, with a fixed message.
 */
using System;

namespace VALBEZA
{
    public class OutOfBoundException : Exception
    {
        public OutOfBoundException()
        : base("Exceeds the size of the buf")
        {
        }
    }
}

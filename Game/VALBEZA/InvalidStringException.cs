/*
 * Exception whose message wraps the given text as "invalid string length[...]".
 */
using System;

namespace VALBEZA
{
    public class InvalidStringException : Exception
    {
        public InvalidStringException(string s)
        : base("invalid string length[" + s + "]")
        {
        }

    }
}

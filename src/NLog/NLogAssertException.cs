/*
 * Exception type that carries only a message, which it hands to the base Exception constructor.
 */
using System;
using System.Linq;

namespace NLog
{
    /// <summary>
    /// Exception from NLogDebugAssert
    /// </summary>
    public class NLogAssertException : Exception
    {
        public NLogAssertException(string message) : base(message)
        {

        }
    }
}

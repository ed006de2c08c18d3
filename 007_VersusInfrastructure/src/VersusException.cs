using System;

namespace Versus.Infrastructure
{
    /// <summary>
    /// This exception type is thrown by Versus when it encounters constraint violations or invalid data.
    /// </summary>
    public class VersusException : Exception
    {
        /// <summary>
        /// Creates an empty instance of the exception.
        /// </summary>
        public VersusException()
        {
        }

        /// <summary>
        /// Creates an instance of the exception.
        /// </summary>
        /// <param name="message">message describing the cause of the excpetion</param>
        public VersusException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Creates an instance of the exception.
        /// </summary>
        /// <param name="message">message describing the cause of the excpetion</param>
        /// <param name="innerException">exception that signaled the immediately preceding error</param>
        public VersusException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}

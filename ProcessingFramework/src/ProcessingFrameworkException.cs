using System;

namespace ProcessingFramework
{
    /// <summary>
    /// Defines processing framework exception class.
    /// </summary>
    public class ProcessingFrameworkException : Exception
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public ProcessingFrameworkException() : base()
        { 
        
        }


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="message">exception message</param>
        public ProcessingFrameworkException(string message) : base(message)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="message">exception message.</param>
        /// <param name="ex">inner exception</param>
        public ProcessingFrameworkException(string message, Exception ex) : base(message, ex)
        {
        }
    }
}

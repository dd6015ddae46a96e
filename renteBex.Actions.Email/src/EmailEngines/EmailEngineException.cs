using System;

namespace EmailEngines
{
    /// <summary>
    /// استثناء مستثنيات إرسال البريد الإلكتروني 
    /// </summary>
    [Serializable]
    public class EmailEngineException : Exception
    {
        /// <summary>
        /// تنشئ جديد 
        /// </summary>
        public EmailEngineException() : base() { }

        /// <summary>
        /// تنشئ جديد 
        /// </summary>
        /// <param name="message"></param>
        public EmailEngineException(string message) : base(message) { }
        
        /// <summary>
        /// تنشئ جديد 
        /// </summary>
        /// <param name="message"></param>
        /// <param name="innerException"></param>
        public EmailEngineException(string message, Exception innerException)
            : base(message, innerException)
        {


        }
    }


}

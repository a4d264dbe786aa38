/*
 * Define two exceptions, one for POP3 receive failures and one for connect failures, that keep
 * their own message string and return it from ToString instead of the base exception text.
 */
using System;

namespace MeldeTo.Util.Pop3
{
    public class Pop3ReceiveException : Exception
    {

        public Pop3ReceiveException()
        {
            m_exceptionString = null;
        }

        public Pop3ReceiveException(string exceptionString)
        {
            m_exceptionString = exceptionString;
        }


        /// <summary>
        /// Passes the text and inner exception to the base but leaves the stored string null, so
        /// ToString returns null for exceptions built this way.
        /// </summary>
        public Pop3ReceiveException(string exceptionString, Exception ex) : base(exceptionString, ex)
        {
        }

        public override string ToString()
        {
            return this.m_exceptionString;
        }

        private string m_exceptionString;
    }

    public class Pop3ConnectException : Exception
    {

        public Pop3ConnectException()
        {
            m_exceptionString = null;
        }

        public Pop3ConnectException(string exceptionString)
        {
            m_exceptionString = exceptionString;
        }


        /// <summary>
        /// As with the receive exception, ToString returns null here.
        /// </summary>
        public Pop3ConnectException(string exceptionString, Exception ex)
            : base(exceptionString, ex)
        {
        }

        public override string ToString()
        {
            return this.m_exceptionString;
        }

        private string m_exceptionString;
    }
}

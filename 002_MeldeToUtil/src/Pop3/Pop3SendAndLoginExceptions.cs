using System;

namespace MeldeTo.Util.Pop3 {
  #region Pop3SendException
  /// <summary>
  /// This exception indicates a problem with sending a message to a POP3 server.
  /// </summary>
  public class Pop3SendException : Exception {
    private string m_exceptionString;

    /// <summary>
    /// Create a default send exception.
    /// </summary>
    public Pop3SendException( ) {
      m_exceptionString = null;
    }

    /// <summary>
    /// Create a send exception with a specified message.
    /// </summary>
    /// <param name="exceptionString">The message to be displayed with the exception.
    /// </param>
    public Pop3SendException( string exceptionString ) {
      this.m_exceptionString = exceptionString;
    }

    /// <summary>
    /// Only this overload hands the text to the base class, so Message and InnerException are set;
    /// the other constructors keep the text for ToString alone.
    /// </summary>
    public Pop3SendException( string exceptionString, Exception ex )
      : base( exceptionString, ex ) {
      this.m_exceptionString = exceptionString;
    }
    /// <summary>
    /// Overrides ToString() with the exception message
    /// </summary>
    /// <returns>Message</returns>
    public override string ToString( ) {
      // Returns only the stored text, without the type name or stack trace, and null after the
      // parameterless constructor.
      return this.m_exceptionString;
    }
  }
  #endregion

  #region LoginException
  /// <summary>
  /// This exception is thrown when a user cannot log in to a POP3 server.
  /// </summary>
  public class Pop3LoginException : Exception {
    private string m_exceptionString;

    /// <summary>
    /// Create a default login exception.
    /// </summary>
    public Pop3LoginException( ) {
      m_exceptionString = null;
    }

    /// <summary>
    /// Create a login exception with a specific message.
    /// </summary>
    /// <param name="exceptionString">The message to be displayed with this exception.
    /// </param>
    public Pop3LoginException( string exceptionString ) {
      this.m_exceptionString = exceptionString;
    }

    /// <summary>
    /// As in Pop3SendException, only this overload sets Message and InnerException.
    /// </summary>
    public Pop3LoginException( string exceptionString, Exception ex )
      : base( exceptionString, ex ) {
      this.m_exceptionString = exceptionString;
    }
    /// <summary>
    /// Overrides ToString() with the exception message
    /// </summary>
    /// <returns>Message</returns>
    public override string ToString( ) {
      // Null when built with the parameterless constructor.
      return this.m_exceptionString;
    }
  }
  #endregion
}

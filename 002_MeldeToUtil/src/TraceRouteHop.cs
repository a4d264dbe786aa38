namespace MeldeTo.Util {
  /// <summary>
  /// This class is for indicating a traceroute "hop", which represents the IP address 
  /// of a router along the way between the client and server during a traceroute session,
  /// as well as the response time for that hop.
  /// </summary>
  public class TraceRouteHop {

    #region Member Variables
    /// <summary>
    /// Set only in the constructor, so a hop cannot change after creation.
    /// </summary>
    private string _ipAddress;
    private int _time;
    #endregion

    #region Constructor
    /// <summary>
    /// Time is 0 when no response time is given.
    /// </summary>
    public TraceRouteHop( string ipAddress )
      : this( ipAddress, 0 ) { 
    }

    public TraceRouteHop( string ipAddress, int time ) {
      _ipAddress = ipAddress;
      _time = time;
    }
    #endregion

    #region Public Members
    public string IPAddress {
      get { return _ipAddress; }
    }

    public int Time {
      get { return _time; }
    }
    #endregion
  }
}

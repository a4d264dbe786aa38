namespace MeldeTo.Util
{
	/// <summary>
	/// Outcome of a TraceRoute; the names travel as text in TraceRoute.Encode.
	/// </summary>
	public enum TraceRouteResult
	{
		NotStarted,
		Started,
		Success,
		Error,
		TimedOut
	}
}

namespace MeldeTo.Util
{
	/// <summary>
	/// Syslog severities, most severe first; the value is the severity code a syslog message carries.
	/// </summary>
	public enum SyslogLevel
	{
		Emergency = 0,
		Alert = 1,
		Critical = 2,
		Error = 3,
		Warning = 4,
		Notice = 5,
		Info = 6,
		Debug = 7
	}
}

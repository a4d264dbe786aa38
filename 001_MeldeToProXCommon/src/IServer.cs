using System;

namespace MeldeTo.ProX.Common
{
	/// <summary>
	/// This interface is designed to ease the conversion of COMPs 200X code to a generic alarmsoft server
	/// </summary>
	public interface IServer
	{
		/// <summary>
		/// The overloads differ only by which of level, message and exception the caller supplies;
		/// implementations pick any defaults.
		/// </summary>
		void Log(object source, string message);
		void Log(object source, MeldeTo.Util.SyslogLevel type, string message);
		void Log(object source, System.Exception e);
		void Log(object source, MeldeTo.Util.SyslogLevel type, System.Exception e);
		void Log(object source, MeldeTo.Util.SyslogLevel type, string message, System.Exception e);
		void LogAudit(object source, string message);
		void LogAudit(object source, Exception e);
		void LogAudit(object source, string message, System.Exception e);
		/// <summary>
		/// Performance values are keyed by id; one id may be reported as a plain number or as a
		/// duration.
		/// </summary>
		void LogPerformance(string id, double val);
		void LogPerformance(string id, TimeSpan span);
	}
}

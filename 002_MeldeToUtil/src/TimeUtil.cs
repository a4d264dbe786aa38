using System;

namespace MeldeTo.Util
{
	public class TimeUtil
	{
		private TimeUtil() {}

		/// <summary>
		/// Marks a time offset that is not known yet.
		/// </summary>
		public static readonly TimeSpan TIMESPAN_NOT_SET = TimeSpan.MinValue;
	}
}

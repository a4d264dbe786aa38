/*
 * Carries the delay from a refused login response, fixed at construction and exposed read-only.
 */
using System.Globalization;

namespace MeldeTo.ProX.Common.Communication
{
	public class NackData : ILoginResponse
	{
		private int _delay;
		public int Delay
		{
			get { return _delay; }
		}
		internal NackData(string delay)
		{
			// Parses with invariant culture, so malformed text throws instead of giving zero.
			_delay = int.Parse(delay, NumberFormatInfo.InvariantInfo);
		}

		internal NackData(int delay)
		{
			_delay = delay;
		}
	}
}

using System;
using System.Text;

using MeldeTo.ProX.Common.Communication;

namespace MeldeTo.ProX.Common.Data
{
	/// <summary>
	/// Contains data trended from a metric instance, so that over a time span, a user can get an idea
	/// of what the metric was doing at the time, without having every discrete value to view.
	/// </summary>
	[Serializable]
	public class TrendedData
	{
		// most of these are public because doing otherwise complicates things.  They must not be
		// accessed by anything but this object's various member functions.
		private int _count = 0;
		public int   Count   { get { return _count; } }
		public double _total = 0;
		public double Total  { get { return _total; } }
		public double _total2 = 0;
		
		/// <summary>
		/// _last is neither sent in the packet nor cleared by Reset, so a rebuilt instance reports
		/// NaN.
		/// </summary>
		public double _last = double.NaN;
		public double Last   { get { return _last;  } }
		public double _max = double.MinValue;
		public double Max    { get { return _max;   } set { _max = value; } }
		public double _min = double.MaxValue;
		public double Min    { get { return _min;   } set { _min = value; } }
		public double Average
		{
			get
			{
				// With no samples this is 0/0, which gives NaN rather than throwing.
				return _total / _count;
			}
		}
		public double StandardDeviation
		{
			get
			{
				// Population spread from the sum of squares: E[x^2] - mean^2, e.g. samples 2 and 4
				// give 20/2 - 9 = 1, so the result is 1. Abs keeps rounding error from taking the
				// root of a tiny negative.
				return Math.Sqrt(Math.Abs(_total2/_count - Average*Average));
			}
		}

		// construction
		public TrendedData()
		{
			Reset();
		}

		// create an instance by deserializing a packet
		public TrendedData(Packet pkt)
		{
			try
			{
				if (pkt.Command != 't')
					throw new ProXProtocolException('t', pkt);

				string[] items = pkt.GetStrings();

				_count = int.Parse(items[0],System.Globalization.NumberFormatInfo.InvariantInfo);
				// Reset also sets _count back to zero, which is the value just parsed, so an empty
				// instance keeps the same sentinel min and max as a new one.
				if (_count == 0)	// if count is zero, the other values are invalid, so we just hack it straight
									// to keep the _min and _max set to unreasonable values for empty instances
				{
					Reset();
				}
				else
				{
					_total  = double.Parse(items[1],System.Globalization.NumberFormatInfo.InvariantInfo);
					_total2 = double.Parse(items[2],System.Globalization.NumberFormatInfo.InvariantInfo);
					_min    = double.Parse(items[3],System.Globalization.NumberFormatInfo.InvariantInfo);
					_max    = double.Parse(items[4],System.Globalization.NumberFormatInfo.InvariantInfo);
				}
			}
			catch (Exception e)
			{
				throw new MalformedPacketException(pkt,e);
			}
		}

		// serialize this object into a packet
		public Packet ToPacket()
		{
			StringBuilder sb = new StringBuilder();
			// Fields are NUL-separated in the order count, total, total2, min, max. The packet
			// constructor reads them back in that order, and invariant formatting keeps the
			// decimal point the same across locales.
			sb.Append(_count.ToString(System.Globalization.NumberFormatInfo.InvariantInfo)).Append("\0");
			sb.Append(_total.ToString(System.Globalization.NumberFormatInfo.InvariantInfo)).Append("\0");
			sb.Append(_total2.ToString(System.Globalization.NumberFormatInfo.InvariantInfo)).Append("\0");
			sb.Append(_min.ToString(System.Globalization.NumberFormatInfo.InvariantInfo)).Append("\0");
			sb.Append(_max.ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
			return new Packet('t',sb.ToString());
		}

		// simplified version for most use.
		public void AddSample(double sample)
		{
			AddSample(sample,1);
		}

		// add an observation of the same value count times
		public void AddSample(double sample,int count)
		{
			_last = sample;
			if (_min > sample)
				_min = sample;
			if (_max < sample)
				_max = sample;

			_total += sample * count;
			// Adds sample squared once per repeat, so count is the number of identical
			// observations; zero or negative adds nothing here.
			for(int i=0 ; i < count ; i++)
			{
				_total2 += sample * sample;
			}

			_count += count;
		}

		// back to the default state
		public void Reset()
		{
			_total = 0;
			_total2 = 0;
			_count = 0;
			_min = double.MaxValue;
			_max = double.MinValue;
		}
	}
}

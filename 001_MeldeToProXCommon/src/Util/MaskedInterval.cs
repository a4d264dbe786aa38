using System;
using MeldeTo.ProX.Common.Db;

namespace MeldeTo.ProX.Common.Util
{
	/// <summary>Time interval</summary>
	[Serializable]
	public sealed class MaskedInterval
	{
		private MaskedDate _from;
		private MaskedDate _to;
		private int _duration;

		/// <summary>Time interval beginning</summary>
		public MaskedDate From {get{return _from;}}
		
		/// <summary>Time interval end</summary>
		public MaskedDate To {get{return _to;}}

		/// <summary>Time interval duration</summary>
		public int Duration {get{return _duration;}}

		/// <summary>Constructor with masks</summary>
		public MaskedInterval(string from, string to, int duration)
			:this(from, to, duration, null){}

		/// <summary>Constructor with masks</summary>
		public MaskedInterval(string from, string to, int duration, DataStorage db)
			:this(new MaskedDate(from, db), new MaskedDate(to, db), duration){}

		/// <summary>Constructor</summary>
		/// <remarks>at lease hour year and month components have to be specified for both interval from and to</remarks>
		public MaskedInterval(MaskedDate from, MaskedDate to, int duration)
		{
			// Both masks must be at least 14 characters long, or Substring throws here. Only the
			// first eight characters may differ between from and to.
			string from_hms = from.Mask.Substring(8, 6);
			string to_hms = to.Mask.Substring(8, 6);
			string from_day = from.Mask.Substring(14);
			string to_day = to.Mask.Substring(14);

			// The six characters starting at index 8 must be identical in both masks and contain
			// no '*'. Everything from index 14 onward must also be identical.
			if(!from_hms.Equals(to_hms) || !from_day.Equals(to_day) || from_hms.IndexOf('*')!=-1)
			{
				throw new ArgumentException("Masked dates not suitable to provide the beginning of a time interval");
			}

			// A duration of zero is accepted. Only a negative one is rejected.
			if(duration<0)
			{
				throw new ArgumentException("Time interval duration cannot be negative");
			}

			_from = from;
			_to = to;
			_duration = duration;			
		}

		/// <summary>Whether the given time is inside the mask interval or not, considering that always begins at year</summary>
		/// <return>True if the given time is inside, false otherwise.</return>
		public bool IsBetween(DateTime time)
		{
			// With no DataStorage, the check runs with a null db, the same way masks built by the
			// three-argument constructor are parsed.
			return MaskedDateUtil.IsBetween(time, _from.Mask, _to.Mask, _duration, null);
		}

		/// <summary>Whether the given time is inside the mask interval or not, considering that always begins at year</summary>
		/// <return>True if the given time is inside, false otherwise.</return>
		public bool IsBetween(DateTime time, DataStorage db)
		{
			return MaskedDateUtil.IsBetween(time, _from.Mask, _to.Mask, _duration, db);
		}

		/// <summary>Text representation of the mask</summary>
		public override string ToString()
		{
			return MaskedDateUtil.FormatInterval(_from.Mask, _to.Mask, _duration);
		}
	}
}

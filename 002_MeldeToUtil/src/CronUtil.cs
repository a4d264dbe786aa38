using System;

namespace MeldeTo.Util
{
	/// <summary>
	/// Checks cron times: five fields (minute, hour, day of month, month, day of week), each a
	/// comma list of '*', a number or a range a-b, optionally followed by /step.
	/// </summary>
	public class CronUtil
	{
		private CronUtil() {}

		private static readonly int[] Min = new int[] { 0, 0, 1, 1, 0 };
		private static readonly int[] Max = new int[] { 59, 23, 31, 12, 7 };

		public static bool IsValidCronTime(string cron)
		{
			if(cron == null)
				return false;
			string[] fields = cron.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if(fields.Length != 5)
				return false;
			for(int i = 0; i < fields.Length; i++)
			{
				foreach(string item in fields[i].Split(','))
				{
					if(!IsValidItem(item, Min[i], Max[i]))
						return false;
				}
			}
			return true;
		}

		private static bool IsValidItem(string item, int min, int max)
		{
			int slash = item.IndexOf('/');
			if(slash >= 0)
			{
				int step;
				if(!int.TryParse(item.Substring(slash + 1), out step) || step < 1)
					return false;
				item = item.Substring(0, slash);
			}
			if(item == "*")
				return true;
			string[] bounds = item.Split('-');
			if(bounds.Length > 2)
				return false;
			int from, to;
			if(!IsNumber(bounds[0], min, max, out from))
				return false;
			if(bounds.Length == 1)
				return true;
			return IsNumber(bounds[1], min, max, out to) && from <= to;
		}

		private static bool IsNumber(string s, int min, int max, out int value)
		{
			value = 0;
			foreach(char c in s)
			{
				if(c < '0' || c > '9')
					return false;
			}
			return s.Length > 0 && int.TryParse(s, out value) && value >= min && value <= max;
		}
	}
}

using System;

namespace MeldeTo.ProX.Common.Data
{
	/// <summary>
	/// A URL check ("UU:" line: name, URL, check rate in seconds, timeframe in seconds, threshold
	/// in milliseconds, a text the page must hold and whether it is a regular expression, a text
	/// it must not hold and whether that is one).
	/// </summary>
	[Serializable]
	public sealed class UrlEntry : ConfigurationEntry
	{
		private string _name;
		private string _url;
		private int _rate;
		private int _timeframe;
		private int _threshold;
		private string _pattern;
		private bool _patternIsRegex;
		private string _antiPattern;
		private bool _antiPatternIsRegex;

		public UrlEntry(string name, string url, int rate, int timeframe, int threshold, string pattern, bool patternIsRegex,
			string antiPattern, bool antiPatternIsRegex)
		{
			_name = name;
			_url = url;
			_rate = rate;
			_timeframe = timeframe;
			_threshold = threshold;
			_pattern = pattern;
			_patternIsRegex = patternIsRegex;
			_antiPattern = antiPattern;
			_antiPatternIsRegex = antiPatternIsRegex;
		}

		public UrlEntry(string serialized)
		{
			string[] fields = Split(serialized, 9);
			_name = fields[0];
			_url = fields[1];
			_rate = ParseInt(fields[2]);
			_timeframe = ParseInt(fields[3]);
			_threshold = ParseInt(fields[4]);
			_pattern = fields[5];
			_patternIsRegex = ParseBool(fields[6]);
			_antiPattern = fields[7];
			_antiPatternIsRegex = ParseBool(fields[8]);
		}

		public string Name { get { return _name; } }
		public string Url { get { return _url; } }

		protected override string[] GetFields()
		{
			return new string[] { _name, _url, Format(_rate), Format(_timeframe), Format(_threshold), _pattern,
				Format(_patternIsRegex), _antiPattern, Format(_antiPatternIsRegex) };
		}
	}
}

/*
 * Serializable description of a subsystem: label, type, class and naming flag are set once by the
 * constructor and only read afterwards, while the alarm flag can also be changed later.
 */
using System;

using MeldeTo.ProX;

namespace MeldeTo.ProX.Common.Data
{
	/// <summary>
	/// SubsystemDescription describes a subsystem.
	/// </summary>
	[Serializable]
	public sealed class SubsystemDescription
	{
		private string _label;
		private SubsystemType _type;
		private SubsystemClass _class;
		private bool _isNamed;
		private bool _isAlarm;

		public string Label
		{
			get { return _label; }
		}

		public SubsystemType Type
		{
			get { return _type; }
		}

		public SubsystemClass SubsystemClass
		{
			get { return _class; }
		}

		public bool IsNamed
		{
			get { return _isNamed; }
		}

		/// <summary>
		/// This is the only property with a setter, so it can be reassigned after construction.
		/// </summary>
		public bool IsAlarm
		{
			get { return _isAlarm; }
			set { _isAlarm = value; }
		}

		public SubsystemDescription(string label, SubsystemType type, SubsystemClass cls, bool isNamed, bool isAlarm)
		{
			_label = label;
			_type = type;
			_class = cls;
			_isNamed = isNamed;
			_isAlarm = isAlarm;
		}
	}
}

/*
 * Turns each row of a DataSet's "deferred" table into a read-only record whose fields are parsed
 * through DbUtil and exposed only by getters.
 */
using System;
using System.Data;
using System.Web;
using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Data
{
	/// <summary>
	/// This class is used to hold a deferred alarm
	/// </summary>
	[System.Serializable]
	public class DeferredAlarm
	{
		private string _clientId;

		public string ClientId
		{
			get { return _clientId;}
		}

		private string _departmentId;

		public string DepartmentId
		{
			get { return _departmentId;}
		}
		private SubsystemType _subsystem;

		public SubsystemType Subsystem
		{
			get { return _subsystem;}
		}
		private DateTime _endTime;

		public DateTime EndTime
		{
			get { return _endTime;}
		}
		private string _reason;

		public string Reason
		{
			get { return _reason;}
		}

		/// <summary>
		/// The row must have the columns clientid, departmentid, subsystem, totime and reason, and
		/// EndTime comes from totime.
		/// </summary>
		public DeferredAlarm(DataRow row)
		{
			this._clientId		= DbUtil.Parse(row["clientid"]);
			this._departmentId	= DbUtil.Parse(row["departmentid"]);
			// Only the first character is kept and cast to the enum by its character code; an
			// empty string throws IndexOutOfRangeException.
			this._subsystem		= (SubsystemType)(DbUtil.Parse(row["subsystem"])[0]);
			this._endTime		= DbUtil.ParseDate(row["totime"]);
			this._reason		= DbUtil.Parse(row["reason"]);
		}

		/// <summary>
		/// Keeps row order, and an empty table gives an empty array.
		/// </summary>
		public static DeferredAlarm[] GetDeferredAlarm(DataSet ds)
		{
			DeferredAlarm[] deferredAlarm = new DeferredAlarm[ds.Tables["deferred"].Rows.Count];
			for(int i=0;i<deferredAlarm.Length;i++)
			{
				deferredAlarm[i]=new DeferredAlarm(ds.Tables["deferred"].Rows[i]);
			}

			return deferredAlarm;
		}
	}
}

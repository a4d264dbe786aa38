/*
 * Turns rows of a DataSet table named "update" into serializable records giving a client
 * component's identity, version and pending update. GetUpdateData walks the rows and hands each
 * one to the row constructor. The constructor reads fixed column names through DbUtil and decides
 * the update time. UpdateScheduled is derived from that time rather than stored.
 */
using System;
using System.Data;

using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Data
{
	/// <summary>
	/// UpdateData object. Sending this object to server makes the server
	/// update the specified client.
	/// </summary>
	[Serializable()]
	public sealed class UpdateData
	{
		private string _componentId;
		private string _clientId;
		private string _departmentId;
		private string _componentType;
		private string _os;
		private string _customerId;
		private string _fileId;
		private string _version;
		private DateTime _updateTime;
        /// <summary>
        /// Not read from the row; it stays false until a caller sets UpdateAvailable.
        /// </summary>
        private bool _updateAvailable = false;

		public string ComponentId
		{// {{{
			get
			{
				return _componentId;
			}
		}// }}}

		public string ClientId
		{// {{{
			get
			{
				return _clientId;
			}
		}// }}}

		public string Department
		{// {{{
			get
			{
				return _departmentId;
			}
		}// }}}

		public string ComponentType
		{// {{{
			get
			{
				return _componentType;
			}
		}// }}}

		public string ComponentOs
		{// {{{
			get
			{
				return _os;
			}
		}// }}}

		public string CustomerId
		{// {{{
			get
			{
				return _customerId;
			}
		}// }}}

		public string FileId
		{// {{{
			get
			{
				return _fileId;
			}
		}// }}}

		public string Version
		{// {{{
			get
			{
				return _version;
			}
		}// }}}

		public DateTime UpdateTime
		{// {{{
			get
			{
				return _updateTime;
			}
			set
			{
				_updateTime = value;
			}
		}// }}}

		/// <summary>
		/// True whenever the update time differs from DbUtil.NOT_SET, so it follows both the
		/// constructor's choice and any later UpdateTime assignment.
		/// </summary>
		public bool UpdateScheduled
		{// {{{
			get
			{
				return !this._updateTime.Equals(DbUtil.NOT_SET);
			}
		}// }}}

		[Obsolete("Not supported any longer, consider it to be always false.")]
		public bool RollbackScheduled
		{// {{{
			get
			{
				return false;
			}
		}// }}}

		public bool UpdateAvailable
		{// {{{
			get
			{
				return _updateAvailable;
			}
			set
			{
				_updateAvailable = value;
			}
		}// }}}

		public UpdateData(DataRow row)
		{// {{{
			_componentId = DbUtil.Parse(row["componentid"]);
			_clientId = DbUtil.Parse(row["clientid"]);
			_departmentId = DbUtil.Parse(row["departmentid"]);
			_componentType = DbUtil.Parse(row["componenttype"]);
			_os = DbUtil.Parse(row["componentos"]);
			_version = DbUtil.Parse(row["xversion"]);
			_customerId = DbUtil.Parse(row["customerid"]);
			_fileId = DbUtil.Parse(row["lastfileid"]);

			// A row already marked updated gets NOT_SET as its time, which makes UpdateScheduled
			// false; otherwise the stored updatetime is parsed, e.g. updated=false with a set time
			// gives UpdateScheduled true.
			bool updated = DbUtil.ParseBool(row["updated"]);
			if (updated)
			{
				_updateTime = DbUtil.NOT_SET;
			}
			else
			{
				_updateTime = DbUtil.ParseDate(row["updatetime"]);
			}
		}// }}}

		public static UpdateData[] GetUpdateData(DataSet ds)
		{// {{{
			// The array is sized to the row count, so an empty table gives an empty array, and
			// element i always comes from row i.
			UpdateData[] upd = new UpdateData[ds.Tables["update"].Rows.Count];
			for (int i = 0; i < upd.Length; i++)
			{
				upd[i] = new UpdateData(ds.Tables["update"].Rows[i]);
			}
			return upd;
		}// }}}
	}
}

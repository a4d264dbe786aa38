using System;
using MeldeTo.Util;
using System.Text;
using System.Data;

namespace MeldeTo.ProX.Common.Data
{
	/// <summary>
	/// Server data.
	/// </summary>
	[Serializable]
	public sealed class GoldenServerData : PacketData {
		/// <summary>
		/// Update date.
		/// </summary>
		private DateTime _updTime;

		/// <summary>
		/// Created from.
		/// </summary>
		private string _createdFrom;

		#region Properties

		/// <summary>
		/// Update date.
		/// </summary>
		public DateTime UpdateTime{
			get{
				return _updTime;}}

		/// <summary>
		/// Server id.
		/// </summary>
		public string GoldenServerId{
			get{
				// The server id is kept in the inherited client id field.
				return _clientId;}}

		/// <summary>
		/// Created from.
		/// </summary>
		public string CreatedFrom{
			get{
				return _createdFrom;}}

		#endregion

		#region Construction/destruction

		/// <summary>
		/// Constructor for parsing Data rows returned from PxPET database.
		/// </summary>
		/// <param name="row">Data row.</param>
		public GoldenServerData(DataRow row){
			_clientId = DbUtil.Parse(row["gserverid"]);
			_departmentId = DbUtil.Parse(row["departmentid"]);
			_createdFrom = DbUtil.Parse(row["createdfrom"]);
			_updTime = DbUtil.ParseDate(row["updtime"]);
			StringBuilder sb = new StringBuilder();
			// Requires the row's table to belong to a DataSet with a relation named
			// "GoldenServerParam"; with no child rows the joined text is empty.
			foreach(DataRow subRow in row.GetChildRows("GoldenServerParam"))
				sb.Append(subRow["pvalue"]);
			// Parameter rows are concatenated in row order before splitting, so one value may span
			// several rows; the joined text is split on NUL characters into the subsystem list.
			string[] subs = DbUtil.Parse(sb.ToString()).Split(new char[]{'\0'});
			ParseSubsystems(subs, 0);}

		#endregion

		#region Public methods

		/// <summary>
		/// Parses data server rows returned as a result of a database query.
		/// </summary>
		/// <param name="data">Database query result.</param>
		/// <returns>Data servers array.</returns>
		public static GoldenServerData[] GetGoldenServerData(DataSet data){
			// An empty result set gives an empty array, but if tables exist one must be named
			// "goldensvr", or the indexer returns null and the next line throws.
			if(data.Tables.Count == 0) return new GoldenServerData[0];
			GoldenServerData[] ret = new GoldenServerData[data.Tables["goldensvr"].Rows.Count];
			for(int i = 0; i < ret.Length; i++){
				ret[i] = new GoldenServerData(data.Tables["goldensvr"].Rows[i]);}
			return ret;}

		#endregion
	}
}

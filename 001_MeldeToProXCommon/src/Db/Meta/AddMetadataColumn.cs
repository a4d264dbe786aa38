/*
 * Adds a custom metadata column for one department in three steps, all in the caller's
 * transaction. It first loads the department's existing mappings and rejects any name or label
 * clash. It then adds a varchar(255) column to that department's pxc_metadata_custom_ table and
 * records the mapping in pxc_mapping. Execute returns null.
 */
using System;
using MeldeTo.Util;
using MeldeTo.ProX.Common.Data;

using System.Data;
using System.Text;

namespace MeldeTo.ProX.Common.Db.Meta
{
	/// <summary> 
	/// Adds metadata column to database.
	/// </summary>
	public class AddMetadataColumn : Query
	{
		private static readonly string _dataSource = DataSources.Configuration;

		/// <summary>
		/// Department Id.
		/// </summary>
		public string DepartmentId
		{
			get {return (string) GetParameter("departmentid");}
			set {SetParameter("departmentid",value);}
		}

		/// <summary>
		/// New metadata mapping definition.
		/// </summary>
		public MetadataMapping Mapping
		{
			get {return (MetadataMapping) GetParameter("column");}
			set {SetParameter("column",value);}
		}


		/// <summary> 
		/// Adds metadata column to database.
		/// </summary> 
		public override DataSet Execute(StorageTransaction transaction)
		{

			//	Check if column already exist.
			GetMapping getMapping = new GetMapping();
			getMapping.DepartmentId = DepartmentId;
			DataSet set = transaction.DataStorage.ExecuteQuery(getMapping ,transaction);
			MetadataMapping[] mappings = MetadataMapping.GetMetadataMapping(set);
			// Comparison is exact string equality, and a clash on the name or on the label alone
			// throws ArgumentException before any schema change is made.
			for (int i=0; i<mappings.Length; i++) {
				if (mappings[i].Name.Equals(Mapping.Name) || mappings[i].Label.Equals(Mapping.Label)) {
					throw new System.ArgumentException("Duplicated column name or column label");
				}
			}

			// The per-department table name is pxc_metadata_custom_ followed by the numeric
			// department code; for example, code 7 gives pxc_metadata_custom_7.
			int deptCode = Department.GetDepartmentCode.GetCode(DepartmentId, transaction);

			StringBuilder strBuilder;

			strBuilder = new StringBuilder();
			// Doubling "]" keeps the name inside the bracketed T-SQL identifier; for example, a]b
			// is written as [a]]b].
			strBuilder.Append("ALTER TABLE pxc_metadata_custom_").Append(deptCode)
				.Append(" ADD [").Append(Mapping.Name == null ? null : Mapping.Name.Replace("]", "]]")).Append("] varchar(255)");
			transaction.DataStorage.ExecuteQuery(strBuilder.ToString(), _dataSource, transaction);

			strBuilder = new StringBuilder();
			strBuilder.Append("INSERT INTO pxc_mapping (departmentid, name, label, isfilter) VALUES (");
			strBuilder.Append("'").Append(DbUtil.Encode(DepartmentId)).Append("', ");
			strBuilder.Append("'").Append(DbUtil.Encode(Mapping.Name)).Append("', ");
			strBuilder.Append("'").Append(DbUtil.Encode(Mapping.Label)).Append("', ");
			strBuilder.Append(DbUtil.Encode(Mapping.IsFilter)).Append(")");
			transaction.DataStorage.ExecuteQuery(strBuilder.ToString(), _dataSource, transaction);

			return null;
		}
	}
}

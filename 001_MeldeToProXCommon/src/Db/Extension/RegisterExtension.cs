/*
 * Registers an extension definition inside the caller's transaction. It refuses an extid already
 * in pxc_ext_def before writing anything and clears leftover block and column definitions. When a
 * template is given, it stores that template through AddTemplate. It then inserts the definition
 * row followed by one row per block and per column. A single args table is reused throughout, so
 * each insert overwrites the markers it shares with the one before.
 */
using System;
using System.Collections;
using System.Data;

using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.Common.Data.Extension;
using MeldeTo.ProX.Common.Db.Template;
using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Db.Extension
{
	/// <summary>
	/// Stores an extension definition (pxc_ext_def with its pxc_ext_block_def and
	/// pxc_ext_column_def rows, and its template), from which EnableExtension later copies it
	/// into a department.
	/// </summary>
	public class RegisterExtension : Query
	{
		/// <summary>
		/// Every statement here targets the Configuration data source.
		/// </summary>
		private static readonly string _dataSource = DataSources.Configuration;

		public ExtensionDefinition ExtensionDefinition
		{
			get { return (ExtensionDefinition) GetParameter("definition"); }
			set { SetParameter("definition", value); }
		}

		public override DataSet Execute(StorageTransaction transaction)
		{
			ExtensionData extension = ExtensionDefinition.Extension;
			Hashtable args = new Hashtable();
			args["@extid"] = extension.ExtensionId;
			DataSet existing = transaction.DataStorage.ExecuteQuery("SELECT extid FROM pxc_ext_def WHERE extid=@extid",
				_dataSource, transaction, "extension", args);
			if (existing.Tables[0].Rows.Count > 0)
			{
				throw new ArgumentException("Extension " + extension.ExtensionId + " is already registered.");
			}
			// Unregistering drops only the pxc_ext_def row, so blocks and columns of an earlier
			// registration may still be there.
			transaction.DataStorage.ExecuteQuery("DELETE FROM pxc_ext_column_def WHERE extid=@extid", _dataSource, transaction, "extension", args);
			// Column definitions are deleted before block definitions, the reverse of the insert
			// order further down.
			transaction.DataStorage.ExecuteQuery("DELETE FROM pxc_ext_block_def WHERE extid=@extid", _dataSource, transaction, "extension", args);

			// The template may be stored under another id when the requested one is taken.
			string templateId = extension.TemplateId;
			if (ExtensionDefinition.Template != null)
			{
				AddTemplate add = new AddTemplate();
				add.TemplateId = templateId;
				// A base template is stored without a department; any other template is tied to
				// the extension's department.
				if (!ExtensionDefinition.Template.IsBase) add.DepartmentId = extension.DepartmentId;
				add.Template = ExtensionDefinition.Template;
				// The id AddTemplate returns in the first row of its "template" table replaces the
				// requested one; with no template the requested TemplateId is stored as is.
				templateId = DbUtil.Parse(transaction.DataStorage.ExecuteQuery(add, transaction).Tables["template"].Rows[0]["templateid"]);
			}

			args["@departmentid"] = extension.DepartmentId;
			args["@description"] = DbUtil.Parse(extension.Description);
			args["@templateid"] = DbUtil.Parse(templateId);
			args["@version"] = extension.Version;
			transaction.DataStorage.ExecuteQuery("INSERT INTO pxc_ext_def (extid, departmentid, description, templateid, version) " +
				"VALUES (@extid, @departmentid, @description, @templateid, @version)", _dataSource, transaction, "extension", args);

			// The extension's @description was already used above, so each block can overwrite it;
			// the @blockid set here is overwritten again by the column loop.
			foreach (BlockData block in ExtensionDefinition.Blocks)
			{
				args["@blockid"] = block.BlockId;
				args["@description"] = DbUtil.Parse(block.Description);
				transaction.DataStorage.ExecuteQuery("INSERT INTO pxc_ext_block_def (extid, blockid, description) VALUES (@extid, @blockid, @description)",
					_dataSource, transaction, "extension_block", args);
			}

			foreach (ColumnData column in ExtensionDefinition.Columns)
			{
				args["@blockid"] = column.BlockId;
				args["@columnid"] = column.ColumnId;
				args["@label"] = DbUtil.Parse(column.Label);
				args["@isalarm"] = column.IsAlarm;
				args["@istrend"] = column.IsTrend;
				args["@ismeta"] = column.IsMetadata;
				args["@isfilter"] = column.IsFilter;
				transaction.DataStorage.ExecuteQuery("INSERT INTO pxc_ext_column_def (extid, blockid, columnid, label, isalarm, istrend, ismeta, isfilter) " +
					"VALUES (@extid, @blockid, @columnid, @label, @isalarm, @istrend, @ismeta, @isfilter)", _dataSource, transaction, "column", args);
			}
			// Nothing is read back, so no result set is returned.
			return null;
		}
	}
}

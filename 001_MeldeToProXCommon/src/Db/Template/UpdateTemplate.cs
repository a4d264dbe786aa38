/*
 * Replaces a stored configuration template. Execute loads the existing template through
 * GetTemplate.Get, rejects a missing template or any change to IsBase, and then routes to the base
 * path or the regular path. Each path deletes the stored rows and reinserts Template.ToString()
 * split into PacketData.FieldSize chunks, one row per chunk. Base templates live in
 * pxc_template_base, keyed by template id only; regular templates live in pxc_template, keyed by
 * template id and department.
 */
using System;
using System.Data;
using System.Text;

using MeldeTo.ProX.Common.Data;
using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Db.Template {
	/// <summary> 
	/// Updates client/department/base configuration template in database.
	/// </summary>
	public class UpdateTemplate : Query {
		/// <summary>
		/// Client or department ID.
		/// </summary>
		public string TemplateId {
			get { return (string) GetParameter("templateid"); }
			set { SetParameter("templateid", value); }
		}

		public string DepartmentId {
			get {
				return (string) GetParameter("departmentid", "None");
			}
			set {
				SetParameter("departmentid", value);
			}
		}

		/// <summary>
		/// Updating pocket data packet.
		/// </summary>
		public ClientConfiguration Template {
			get { return (ClientConfiguration) GetParameter("template"); }
			set { SetParameter("template", value); }
		}

		public override DataSet Execute(StorageTransaction transaction) {
			// The lookup uses the same DepartmentId that the update later writes under, so a
			// regular template must already exist for that department.
			ClientConfiguration oldTemplate = GetTemplate.Get(TemplateId, DepartmentId, transaction);

				if (oldTemplate == null) {
					throw new ArgumentException("Template " + TemplateId + " does not exist.");
				}
				// IsBase decides which table holds the template, so a change to it is rejected
				// rather than written to the other table.
				if(Template.IsBase != oldTemplate.IsBase) {
					throw new ArgumentException("Cannot change IsBase flag for template " + TemplateId + ".");
				}
				if(Template.IsBase) {
					UpdateBaseTemplate(transaction);
				} else {
					UpdateRegularTemplate(transaction);
				}

			return null;
		}

		/// <summary>
		/// Updates base templates - those without department id.
		/// </summary>
		/// <param name="transaction"> Storage transaction.</param>
		private void UpdateBaseTemplate(StorageTransaction transaction) {

			// Base rows carry no department, so DepartmentId must equal "None"; any other value
			// throws before anything is deleted.
			if (!DepartmentId.Equals("None"))
				throw new ArgumentException("Department must be None to update one base template.");

			StringBuilder strBuilder = new StringBuilder();
			// All old chunks are deleted before the new ones are inserted, so a shorter template
			// leaves no stale higher-numbered chunks behind.
			strBuilder.Append("DELETE FROM pxc_template_base ");
			strBuilder.Append("WHERE templateid='").Append(DbUtil.Encode(TemplateId)).Append("'");
			transaction.DataStorage.ExecuteQuery(strBuilder.ToString(), DataSources.Configuration, transaction);

			//	Split pocket data packet into pieces.
			string[] splits = DbUtil.Split(Template.ToString(), PacketData.FieldSize);

			for (int pos = 0; pos < splits.Length; pos++) {
				strBuilder = new StringBuilder();
				strBuilder.Append("INSERT INTO pxc_template_base (templateid, ppos, pvalue) VALUES( ");
				strBuilder.Append("'").Append(DbUtil.Encode(TemplateId)).Append("', ");
				// ppos is the zero-based chunk index; if Split returns three pieces, they are
				// stored with ppos 0, 1 and 2, in the order needed to rebuild the text.
				strBuilder.Append(pos).Append(", ");
				strBuilder.Append("'").Append(DbUtil.Encode(splits[pos])).Append("')");
				transaction.DataStorage.ExecuteQuery(strBuilder.ToString(), DataSources.Configuration, transaction);
			}

		}
		/// <summary>
		/// Updates regular templates - with department deined.
		/// </summary>
		/// <param name="transaction"> Storage transaction.</param>
		private void UpdateRegularTemplate(StorageTransaction transaction) {

			StringBuilder strBuilder = new StringBuilder();
			strBuilder.Append("DELETE FROM pxc_template ");
			// Only this template's rows in this department are removed; the same template id under
			// other departments is left untouched.
			strBuilder.Append("WHERE templateid='").Append(DbUtil.Encode(TemplateId)).Append("' ");
			strBuilder.Append("AND departmentid='").Append(DbUtil.Encode(DepartmentId)).Append("'");
			transaction.DataStorage.ExecuteQuery(strBuilder.ToString(), DataSources.Configuration, transaction);

			//	Split pocket data packet into pieces.
			string[] splits = DbUtil.Split(Template.ToString(), PacketData.FieldSize);

			for (int pos = 0; pos < splits.Length; pos++) {
				strBuilder = new StringBuilder();
				strBuilder.Append("INSERT INTO pxc_template (templateid, departmentid, ppos, pvalue) VALUES( ");
				strBuilder.Append("'").Append(DbUtil.Encode(TemplateId)).Append("', ");
				strBuilder.Append("'").Append(DbUtil.Encode(DepartmentId)).Append("', ");
				strBuilder.Append(pos).Append(", ");
				strBuilder.Append("'").Append(DbUtil.Encode(splits[pos])).Append("')");
				transaction.DataStorage.ExecuteQuery(strBuilder.ToString(), DataSources.Configuration, transaction);
			}
		}

	}
}

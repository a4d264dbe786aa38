/*
 * Removes a template inside the caller's StorageTransaction after detaching the pxc_client_config
 * rows that use it. Execute loads the template with GetTemplate.Get and then takes one of three
 * paths. It deletes the add-on rows (ppos>0), or moves the primary rows (ppos=0) to NewTemplateId,
 * or sends each primary row to the template named after its client's agent type. It then throws if
 * any row still references the template. Otherwise it deletes the template from pxc_template_base
 * or pxc_template.
 */
using System;
using System.Data;
using System.Text;

using MeldeTo.Util;
using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.Common.Db.Client;

namespace MeldeTo.ProX.Common.Db.Template
{
	public class RemoveTemplate : Query
	{
		public string TemplateId
		{
			get { return (string) GetParameter("templateid"); }
			set { SetParameter("templateid", value); }
		}

		public string DepartmentId
		{
			// Falls back to "None" when no department was set, so the department conditions below
			// still get a value.
			get { return (string) GetParameter("departmentid", "None"); }
			set { SetParameter("departmentid", value); }
		}

		public string NewTemplateId
		{
			// Empty by default, and an empty value selects the per-agent-type reset instead of a
			// replacement template.
			get { return (string) GetParameter("newgroupid" , string.Empty); }
			set { SetParameter("newgroupid", value); }
		}

		public bool DeleteBase
		{
			// When true, base templates may be removed and the departmentid conditions are left
			// out of each query, so rows of every department are affected.
			get { return (bool) GetParameter("deletebase" , false); }
			set { SetParameter("deletebase", value); }
		}

		public bool UnassingAddOn
		{
			get { return (bool) GetParameter("unassign", false); }
			set { SetParameter("unassign", value); }
		}

		public override DataSet Execute(StorageTransaction transaction)
		{
			StringBuilder query	= new StringBuilder();

			ClientConfiguration configuration = GetTemplate.Get(TemplateId, DepartmentId, transaction);

			// An unknown template is treated as already gone, and nothing is changed.
			if (configuration == null) return null;
			
			if(configuration.IsBase && !DeleteBase) throw new ArgumentException("Cannot remove base template: " + TemplateId + ".");

			// Only a mergeable template with UnassingAddOn set takes this path; every other case
			// moves its ppos=0 rows instead.
			if(configuration.IsMergeable && UnassingAddOn) 
			{
				query	= new StringBuilder();

				query.Append("DELETE FROM pxc_client_config ");
				query.Append("WHERE groupid='").Append(DbUtil.Encode(TemplateId)).Append("' ");
				if(!DeleteBase) query.Append("AND departmentid='").Append(DbUtil.Encode(DepartmentId)).Append("' ");
				query.Append("AND ppos>0");
			
				transaction.DataStorage.ExecuteQuery(query.ToString(), DataSources.Configuration, transaction);
			}
			else
			{
				if (!NewTemplateId.Equals(string.Empty))
				{
					query	= new StringBuilder();
					query.Append("UPDATE pxc_client_config SET ");
					query.Append("groupid='").Append(DbUtil.Encode(NewTemplateId)).Append("' ");
					query.Append("WHERE groupid='").Append(DbUtil.Encode(TemplateId)).Append("' ");
					if(!DeleteBase) query.Append("AND departmentid='").Append(DbUtil.Encode(DepartmentId)).Append("' ");
					query.Append("AND ppos=0");

					transaction.DataStorage.ExecuteQuery(query.ToString(), DataSources.Configuration, transaction);
				} 	
				else
				{
					//set any child template to base template
					foreach (string agentType in PutClient.AgentTypes)
					{
						// Each agent type also names a template, and a primary row is reset to it
						// only when its client's agttype matches, so rows of clients with agttype
						// X move to template X.
						query	= new StringBuilder();

						query.Append("UPDATE pxc_client_config SET ");
						query.Append("groupid='").Append(DbUtil.Encode(agentType)).Append("' ");
						query.Append("WHERE ppos=0 ");
						if(!DeleteBase) query.Append("AND departmentid='").Append(DbUtil.Encode(DepartmentId)).Append("' ");
						query.Append("AND groupid='").Append(DbUtil.Encode(TemplateId)).Append("' ");
						query.Append("AND clientid IN ");
						query.Append("(SELECT clientid FROM pxc_client ");
						query.Append("WHERE agttype='").Append(DbUtil.Encode(agentType)).Append("' ");
						if(!DeleteBase) query.Append("AND departmentid='").Append(DbUtil.Encode(DepartmentId)).Append("' ");
						query.Append(")");
					
						transaction.DataStorage.ExecuteQuery(query.ToString(), DataSources.Configuration, transaction);
					}
				} 
			}

			query	= new StringBuilder();
			query.Append("SELECT * FROM pxc_client_config ");
			query.Append("WHERE groupid='").Append(DbUtil.Encode(TemplateId)).Append("' ");
			if(!DeleteBase) query.Append("AND departmentid='").Append(DbUtil.Encode(DepartmentId)).Append("' ");

			// Any remaining row blocks removal with an ArgumentException, for example an add-on
			// row (ppos>0) that was kept because UnassingAddOn was false.
			DataSet templates = transaction.DataStorage.ExecuteQuery(query.ToString(), DataSources.Configuration, transaction, "templates");

			if(templates.Tables[0].Rows.Count > 0)
			{
				throw new ArgumentException("Cannot remove template: " + TemplateId + ", template is in use.");
			}

			if(DeleteBase)
			{
				query	= new StringBuilder();
				query.Append("DELETE FROM pxc_template_base ");
				query.Append("WHERE templateid='").Append(DbUtil.Encode(TemplateId)).Append("'");

				transaction.DataStorage.ExecuteQuery(query.ToString(), DataSources.Configuration, transaction);
			} 
			else 
			{	
				// Without DeleteBase, only this department's row in pxc_template is deleted.
				query	= new StringBuilder();

				query.Append("DELETE FROM pxc_template ");
				query.Append("WHERE templateid='").Append(DbUtil.Encode(TemplateId)).Append("' ");
				query.Append("AND departmentid='").Append(DbUtil.Encode(DepartmentId)).Append("'");

				transaction.DataStorage.ExecuteQuery(query.ToString(), DataSources.Configuration, transaction);
			}

			return null;
		}
	}
}

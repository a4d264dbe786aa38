/*
 * Stores a per-client override of an existing template. Execute first checks through
 * GetTemplate.Get that the base template exists for the department and throws ArgumentException if
 * not. Otherwise UpsertTemplate sends one SQL batch that updates the matching row of
 * pxc_client_template_override or inserts a new one. Rows are keyed by client id, department id
 * and template id, and the stored value is the template's ToString() text.
 */
using System.Data;
using System.Text;
using MeldeTo.ProX.Common.Data;
using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Db.Template
{
    public class UpsertOverrideTemplate : Query
    {
        public UpsertOverrideTemplate()
        {

        }

        public string TemplateId
        {// {{{
            get
            {
                return (string)GetParameter("templateid");
            }
            set
            {
                SetParameter("templateid", value);
            }
        }// }}}

        public string DepartmentId
        {// {{{
            get
            {
                // Unset departments default to "None", both for the existence check and for the
                // override key.
                return (string)GetParameter("departmentid", "None");
            }
            set
            {
                SetParameter("departmentid", value);
            }
        }// }}}

		public string ClientId
		{// {{{
			get
			{
                return (string)GetParameter("clientid");
			}
			set
			{
				SetParameter("clientid", value);
			}
		}// }}}

        public ClientConfiguration Template
        {// {{{
            get
            {
                return (ClientConfiguration)GetParameter("template");
            }
            set
            {
                SetParameter("template", value);
            }
        }// }}}

        public override DataSet Execute(StorageTransaction transaction)
        {
            //check if the template exists
            ClientConfiguration config = MeldeTo.ProX.Common.Db.Template.GetTemplate.Get(
                TemplateId, DepartmentId, transaction);

            // The check uses only template and department, so the client id plays no part in
            // deciding whether to throw.
            if (config == null)
            {
                throw new System.ArgumentException("Template " + TemplateId + " does not exist.");
            }
            else
            {
                UpsertTemplate(transaction);
            }
            return null;
        }// }}}

        private void UpsertTemplate(StorageTransaction transaction)
        {
            // All four values pass through DbUtil.Encode once and are reused in both branches of
            // the batch.
            string clientId = DbUtil.Encode(ClientId);
            string departmentId = DbUtil.Encode(DepartmentId);
            string templateId = DbUtil.Encode(TemplateId);
            string templateValue = DbUtil.Encode(this.Template.ToString());

            StringBuilder sb = new StringBuilder();
            // The IF EXISTS ... BEGIN UPDATE ... END ELSE BEGIN INSERT ... END form makes
            // insert-or-update one statement sent in a single call, e.g. a second call with the
            // same three keys replaces pvalue instead of adding a row.
            sb.Append("if exists (select * from pxc_client_template_override nodes where clientid='" 
              + clientId + "' and departmentid ='" + departmentId + "' and templateid = '" + templateId + "' )");
            sb.Append("begin update pxc_client_template_override set pvalue='");
            sb.Append(templateValue);
            sb.Append("' where clientid ='" + clientId + "' and departmentid='" + departmentId + "' and templateid='" + templateId + "' end ");

            // The insert names no columns, so the values are matched to the table's columns by
            // position, in the order client, department, template, value.
            sb.Append("else begin insert into pxc_client_template_override values ('");
                sb.Append(clientId);
                sb.Append("', '");
                sb.Append(departmentId);
                sb.Append("', '");
                sb.Append(templateId);
                sb.Append("' , '");
                sb.Append(templateValue);
                sb.Append("') end ");

            transaction.DataStorage.ExecuteQuery(sb.ToString(), DataSources.Configuration, transaction);
        }
    }
}

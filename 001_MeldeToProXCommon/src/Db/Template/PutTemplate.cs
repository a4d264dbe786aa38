/*
 * Saves a client configuration template for a department. It looks the template up with
 * GetTemplate.Get, then runs AddTemplate when none exists or UpdateTemplate when one does. Both
 * run inside the caller's transaction. TemplateId, DepartmentId and Template are passed through
 * unchanged, and Execute returns null.
 */
using System.Data;

using MeldeTo.ProX.Common.Data;
using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Db.Template
{
    public class PutTemplate : Query
    {
        public PutTemplate()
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
                // Falls back to "None" when no department id was set, so an unset department still
                // addresses templates stored under that value.
                return (string)GetParameter("departmentid", "None");
            }
            set
            {
                SetParameter("departmentid", value);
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
            // Get existing
            ClientConfiguration config = MeldeTo.ProX.Common.Db.Template.GetTemplate.Get(
                TemplateId, DepartmentId, transaction);
    		
            // A null result means no template with this id exists for the department, so it is
            // added; otherwise the stored one is overwritten.
            if (config == null)
            {
                Common.Db.Template.AddTemplate add = new AddTemplate();
                add.DepartmentId = DepartmentId;
                add.Template = Template;
                add.TemplateId = TemplateId;

                transaction.DataStorage.ExecuteQuery(add, transaction);
            } else {
                Common.Db.Template.UpdateTemplate upd = new UpdateTemplate();
                upd.DepartmentId = DepartmentId;
                upd.Template = Template;
                upd.TemplateId = TemplateId;

                transaction.DataStorage.ExecuteQuery(upd, transaction);
            }

            return null;
        }// }}}
    }
}

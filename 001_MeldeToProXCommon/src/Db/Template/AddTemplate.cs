/*
 * Stores a client configuration as a named template, either as a base template kept without a
 * department or as a regular template of one department. Execute picks the path from
 * Template.IsBase. Both paths first call BuildTemplateName to get a name that does not collide
 * with existing ones. They then split the template text into chunks of PacketData.FieldSize and
 * insert one row per chunk, with its position in ppos. The generated name is returned in a
 * template table with a templateid column.
 */
using System;
using System.Data;
using System.Text;
using System.Collections;
using System.Globalization;

using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.Common.Db;
using MeldeTo.Util;

//
// query which inserts a template into the DB
//
namespace MeldeTo.ProX.Common.Db.Template
{
	public class AddTemplate : MeldeTo.ProX.Common.Db.Query
	{		
		public string TemplateId
		{
			get { return( (string) GetParameter( "templateid" ) ); }
			set { SetParameter( "templateid", value ); }
		}

		public string DepartmentId
		{
			// An unset department reads as None, which is the value a base template requires.
			get { return( (string) GetParameter( "departmentid", "None" ) ); }
			set { SetParameter( "departmentid", value ); }
		}
		
        public ClientConfiguration Template
		{
			get { return( (ClientConfiguration) GetParameter( "template" ) ); }
			set { SetParameter( "template", value ); }
		}
		
		public override DataSet Execute( StorageTransaction transaction )
		{
            if( Template.IsBase )
            {
                return( CreateDataSet( "template", "templateid", AddBaseTemplate( transaction ) ) );
            }
            else
            {
                return( CreateDataSet( "template", "templateid", AddRegularTemplate( transaction ) ) );
            }
		}

		private string AddBaseTemplate( StorageTransaction transaction )
		{
            // A base template is added only when the department is unset or None. Any other value
            // is rejected before anything is written.
            if( !DepartmentId.Equals( "None" ) ) throw new ArgumentException( "Department must be None to add one base template." );

            string templateId = BuildTemplateName( transaction );

		    // insert the template (split into rows of packet size)
            string[] rows = DbUtil.Split( Template.ToString(), PacketData.FieldSize );

            // ppos counts up from 0, which keeps the chunk order so the text can be put back
            // together.
            for( int i = 0; i < rows.Length; i++ )
            {
                StringBuilder insertQuery = new StringBuilder();
                insertQuery.Append( "INSERT INTO pxc_template_base (templateid, ppos, pvalue) VALUES( " );
                insertQuery.Append( "'").Append( DbUtil.Encode( templateId ) ).Append( "', " );
                insertQuery.Append( i ).Append( ", " );
                insertQuery.Append( "'" ).Append( DbUtil.Encode( rows[i] ) ).Append( "')" );

                transaction.DataStorage.ExecuteQuery( insertQuery.ToString(), DataSources.Configuration, transaction );
            }

            return( templateId );
		}

        private string AddRegularTemplate( StorageTransaction transaction )
        {
            string templateId = BuildTemplateName( transaction );

            // insert the template (split into rows of packet size)
            string[] rows = DbUtil.Split( Template.ToString(), PacketData.FieldSize );


            for( int i = 0; i < rows.Length; i++ )
            {
                StringBuilder insertQuery = new StringBuilder();
                insertQuery.Append( "INSERT INTO pxc_template (templateid, departmentid, ppos, pvalue) VALUES( " );
                insertQuery.Append( "'").Append( DbUtil.Encode( templateId ) ).Append( "', " );
                insertQuery.Append( "'" ).Append( DbUtil.Encode( DepartmentId ) ).Append( "', " );
                insertQuery.Append( i ).Append( ", " );
                insertQuery.Append( "'" ).Append( DbUtil.Encode( rows[i] ) ).Append( "')" );

                transaction.DataStorage.ExecuteQuery( insertQuery.ToString(), DataSources.Configuration, transaction );
            }

            return( templateId );
        }

        private string BuildTemplateName( StorageTransaction transaction )
        {
            // get a list of all the templates from the repository
            DataSet templatesDs;

            // A base name is refused outright if a regular template in any department already has
            // exactly that name, and only base names then feed the suffix calculation. A regular
            // name is compared with its own department's names plus all base names.
            if ( Template.IsBase )
            {
                templatesDs = transaction.DataStorage.ExecuteQuery( "SELECT templateid FROM pxc_template WHERE templateid='" + DbUtil.Encode( TemplateId ) + "'", DataSources.Configuration,
                                                                    transaction, "templates" );

                if ( templatesDs.Tables[0].Rows.Count > 0 )
                {
                    throw new ArgumentException( "One non-base template with this name is already in use." );
                }
                
                templatesDs = transaction.DataStorage.ExecuteQuery( "SELECT templateid FROM pxc_template_base", DataSources.Configuration,
                                                                    transaction, "templates" );

            }
            else
            {
                templatesDs = transaction.DataStorage.ExecuteQuery( "SELECT templateid FROM pxc_template WHERE departmentid='" + DbUtil.Encode( DepartmentId ) + 
                                                                    "' UNION SELECT templateid FROM pxc_template_base", DataSources.Configuration,
                                                                    transaction, "templates" );
            }

            // construct a list of the template names
            ArrayList templates = new ArrayList();
            foreach( DataRow row in templatesDs.Tables[0].Rows )
            {
                templates.Add( DbUtil.Parse( row[ "templateid" ] ) );
            }

            // index ends as the suffix to append, or at most 0 when no suffix is needed.
            int index = -1;
            foreach( string name in templates )
            {
                // An exact case-insensitive match means the plain name is taken, so the suffix
                // must be at least 1.
                if( name.Equals( TemplateId, StringComparison.CurrentCultureIgnoreCase ) )
                {
                    if( index < 1 ) index = 1;
                }
                else if( name.StartsWith( TemplateId, StringComparison.CurrentCultureIgnoreCase ) && name.EndsWith( ")" ) )
                {
					int x = name.LastIndexOf( "_(" );

                    // The _( has to start right after the requested name. So for Foo, the name
                    // Foo_(2) counts but FooBar_(2) does not.
                    if( x == TemplateId.Length  )
                    {
                        int num = -1;
                        
                        try
                        {
                            // The number sits between _( and the closing bracket. Text that does
                            // not parse leaves num at -1, which can only raise index from -1 to 0
                            // and never adds a suffix.
                            num = Int32.Parse( name.Substring( x + 2, name.Length - x - 3 ), NumberFormatInfo.InvariantInfo );
                        }
                        catch( Exception )
                        {
                            // nothing to do...
                        }

                        // Keeps index above the highest suffix seen. For Foo with Foo, Foo_(1) and
                        // foo_(3) existing, the result is Foo_(4) in any row order. With only
                        // Foo_(2) existing, the result is Foo_(3).
                        if( num >= index ) index = num + 1;
                    }
                }
            }

            if( index > 0 )
            {
                return( TemplateId + "_(" + index.ToString() + ")" );
            }
            else
            {
                return( TemplateId );
            }
        }
	}
    
}

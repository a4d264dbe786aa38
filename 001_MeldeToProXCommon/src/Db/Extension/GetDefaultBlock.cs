/*
 * Reads default block rows from pxc_ext_block_def in the configuration data source and returns
 * them in a table named extension_block. A condition on extension id or block id is added only
 * when that parameter was set, and the collected conditions go to GetWhereClause.
 */
using System.Data;
using System.Collections;

using MeldeTo.Util;
using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.Common.Db;

//
// query which get the default block
//
namespace MeldeTo.ProX.Common.Db.Extension
{
	public class GetDefaultBlock : Query
	{		
        private static readonly string _dataSource = DataSources.Configuration;

        public string ExtensionId
		{
			get { return( (string) GetParameter( "extensionid" ) ); }
			set { SetParameter( "extensionid", value ); }
		}

		public string BlockId
		{
			get { return( (string) GetParameter( "blockid" ) ); }
			set { SetParameter( "blockid", value ); }
		}

		public override DataSet Execute( StorageTransaction transaction )
		{
			ArrayList arr = new ArrayList();

			if( HasParameter( "extensionid")  )
			{
				arr.Add( "(extid='" + DbUtil.Encode( ExtensionId ) + "')"  );
			}

			if( HasParameter( "blockid")  )
			{
				arr.Add( "(blockid='" + DbUtil.Encode( BlockId ) + "')"  );
			}

			return( transaction.DataStorage.ExecuteQuery( "SELECT * FROM pxc_ext_block_def " + GetWhereClause( arr ), _dataSource, transaction, "extension_block" ) );
		}
	}
}

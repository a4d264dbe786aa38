using System.Data;
using MeldeTo.Util;
using MeldeTo.ProX.Common.Data.Extension;
using System;

namespace MeldeTo.ProX.Common.Data
{
	[Serializable]
	public class MetadataMapping
	{
		private string _name;
		private string _label;
		private bool _filter;

		/// <summary>
		/// Name of the metadata field as known internaly
		/// </summary>
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}
	    /// <summary>
	    /// Label of the metadata field. This is a public label used when 
	    /// reporting. (e.g. label 'Site' is used to map attribute 'c101' 
	    /// in Citrix)
	    /// </summary>
	    public string Label
	    {
	        get { return _label; }
	        set { _label = value; }
	    }
		/// <summary>
		/// If true, we want to filter it
		/// </summary>
		public bool IsFilter
		{
			get { return _filter; }
			set { _filter = value; }
		}
		/// <summary>
		/// The two-argument form leaves IsFilter false.
		/// </summary>
		public MetadataMapping(string name, string label) : this(name, label, false)
		{
		}

		public MetadataMapping(string name, string label, bool isFilter)
		{
			_name = name;
			_label = label;
			_filter = isFilter;
		}

		public MetadataMapping(ColumnData column)
		{
			// Columns that are not metadata throw ArgumentException before any field is set.
			if (!column.IsMetadata)
			{
				throw new ArgumentException("Can build mappings only from meta-data columns");
			}

			// The internal name is "c" followed by the subsystem, so subsystem 101 gives "c101",
			// the form used in the Label remarks.
			_name = "c" + column.Subsystem;
			_label = column.Label;
			_filter = column.IsFilter;
		}


        public MetadataMapping(DataRow row)
        {
            _name = DbUtil.Parse(row["name"]);
            _label = DbUtil.Parse(row["label"]);
            _filter = DbUtil.ParseBool(row["isfilter"]);
        }

        /// <summary>
        /// One mapping per row of the "mapping" table, in row order. An empty table gives an empty
        /// array.
        /// </summary>
        public static MetadataMapping[] GetMetadataMapping(DataSet ds)
        {

            MetadataMapping[] mappings = new MetadataMapping[ds.Tables["mapping"].Rows.Count];
            for (int i = 0; i < mappings.Length; i++)
            {
                mappings[i] = new MetadataMapping(ds.Tables["mapping"].Rows[i]);
            }

            return mappings;
        }
	}
}

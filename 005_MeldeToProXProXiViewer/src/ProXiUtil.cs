/*
 * Static helpers for the viewer's UI and data layer. They convert grid contents to tab-separated
 * text, map column IDs to category headers, normalise names for database columns and client IDs,
 * fill combo boxes from the connector's metadata, render a map page with pushpins, and launch
 * external programs. Blackout records are matched field by field so that maintenance mode can be
 * switched on or off without creating duplicates. The methods share no mutable state; each works
 * only on the arguments it is given and on the connector or static managers it calls.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Windows.Forms;
using Xceed.Grid;
using Xceed.Editors;
using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.Common.Db;

namespace MeldeTo.ProX.ProXiViewer
{
    /// <summary>
    /// Stateless collection of static helpers; nothing here needs an instance, and no call order is
    /// required between methods.
    /// </summary>
    public class ProXiUtil
    {
        /// <summary>
        /// Selects the first item whose first value in its Values array equals v. When no item
        /// matches, the current selection is left unchanged rather than cleared.
        /// </summary>
        public static void SelectComboString(WinComboBox combo, String v) {
            int index = -1;
            for (int i = 0; i < combo.Items.Count; i++) {
                if (((Object[])combo.Items[i].Values)[0].Equals(v)) {
                    index = i;
                    break;
                }
            }
            // index stays -1 when nothing matched, so this guard is what preserves the existing
            // selection.
            if (index >= 0) combo.SelectedItem = combo.Items[index];
        }

        /// <summary>
        /// Lower-case reserved words that ToDBColumnName must not emit as bare column names. The
        /// lookup is a linear, case-sensitive scan, so entries must stay lower case to match the
        /// lowered input.
        /// </summary>
        private static readonly String[] _SqlKeywords = {
                                                            "absolute", "action", "add", "admin", "after",
                                                            "aggregate", "alias", "all", "allocate", "alter",
                                                            "and", "any", "are", "array", "as",
                                                            "asc", "assertion", "at", "authorization", "before",
                                                            "begin", "binary", "bit", "blob", "boolean",
                                                            "both", "breadth", "by", "call", "cascade",
                                                            "cascaded", "case", "cast", "catalog", "char",
                                                            "character", "check", "class", "clob", "close",
                                                            "collate", "collation", "column", "commit", "completion",
                                                            "connect", "connection", "constraint", "constraints", "constructor",
                                                            "continue", "corresponding", "create", "cross", "cube",
                                                            "current", "current_date", "current_path", "current_role", "current_time",
                                                            "current_timestamp", "current_user", "cursor", "cycle", "data",
                                                            "date", "day", "deallocate", "dec", "decimal",
                                                            "declare", "default", "deferrable", "deferred", "delete",
                                                            "depth", "deref", "desc", "describe", "descriptor",
                                                            "destroy", "destructor", "deterministic", "dictionary", "diagnostics",
                                                            "disconnect", "disk", "distinct", "domain", "double",
                                                            "drop", "dynamic", "each", "else", "end",
                                                            "end_exec", "equals", "escape", "every", "except",
                                                            "exception", "exec", "execute", "external", "false",
                                                            "fetch", "first", "float", "for", "foreign",
                                                            "found", "from", "free", "full", "function",
                                                            "general", "get", "global", "go", "goto",
                                                            "grant", "group", "grouping", "having", "host",
                                                            "hour", "identity", "ignore", "immediate", "in",
                                                            "indicator", "initialize", "initially", "inner", "inout",
                                                            "input", "insert", "int", "integer", "intersect",
                                                            "interval", "into", "is", "isolation", "iterate",
                                                            "join", "key", "language", "large", "last",
                                                            "lateral", "leading", "left", "less", "level",
                                                            "like", "limit", "local", "localtime", "localtimestamp",
                                                            "locator", "map", "match", "minute", "modifies",
                                                            "modify", "module", "month", "names", "national",
                                                            "natural", "nchar", "nclob", "new", "next",
                                                            "no", "none", "not", "null", "numeric",
                                                            "object", "of", "off", "old", "on",
                                                            "only", "open", "operation", "option", "or",
                                                            "order", "ordinality", "out", "outer", "output",
                                                            "pad", "parameter", "parameters", "partial", "path",
                                                            "postfix", "precision", "prefix", "preorder", "prepare",
                                                            "preserve", "primary", "prior", "privileges", "procedure",
                                                            "public", "read", "reads", "real", "recursive",
                                                            "ref", "references", "referencing", "relative", "restrict",
                                                            "result", "return", "returns", "revoke", "right",
                                                            "role", "rollback", "rollup", "routine", "row",
                                                            "rows", "savepoint", "schema", "scroll", "scope",
                                                            "search", "second", "section", "select", "sequence",
                                                            "session", "session_user", "set", "sets", "size",
                                                            "smallint", "some", "space", "specific", "specifictype",
                                                            "sql", "sqlexception", "sqlstate", "sqlwarning", "start",
                                                            "state", "statement", "static", "structure", "system_user",
                                                            "table", "temporary", "terminate", "than", "then",
                                                            "time", "timestamp", "timezone_hour", "timezone_minute", "to",
                                                            "trailing", "transaction", "translation", "treat", "trigger",
                                                            "true", "under", "union", "unique", "unknown",
                                                            "unnest", "update", "usage", "user", "using",
                                                            "value", "values", "varchar", "variable", "varying",
                                                            "view", "when", "whenever", "where", "with",
                                                            "without", "work", "write", "year", "zone" 
                                                        };

        /// <summary>
        /// Turns a display name into a column identifier by lower-casing it and removing spaces
        /// only; other punctuation is kept. For example, "Order" becomes "order", which is in the
        /// keyword list, so the result is "xorder". "2nd Drive" becomes "2nddrive", which starts
        /// with a digit, so the result is "x2nddrive". A name made only of spaces becomes "xempty".
        /// A null argument throws.
        /// </summary>
        public static String ToDBColumnName(String columnName) {  
            String s = columnName;
            s = s.ToLower().Replace(" ","");
            // The keyword check comes before the empty and digit checks. The empty string is not
            // in the list, so it falls through to the "xempty" case.
            for( int i=0; i<_SqlKeywords.Length; i++) {
                if( _SqlKeywords[i].Equals(s) ) return "x" + s;
            }
            if( s.Equals(String.Empty)) return "xempty";
            else if( Char.IsDigit( s[0] )) return "x" + s; // numbers are not allowed in the first position
            else return s;
        }

        /// <summary>
        /// Shows a modal error box with a single OK button, parented to owner so that it stays
        /// above that window.
        /// </summary>
        public static void ErrorDialog( IWin32Window owner, String title, String message ) {
            MessageBox.Show(owner,
                    message,
                    title,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);        
        }
        /// <summary>
        /// Exception variant of the dialog. The text starts with the current local time (converted
        /// with the current culture), followed by the exception message and stack trace so the user
        /// can pass them on.
        /// </summary>
        public static void ErrorDialog( IWin32Window owner, String title, Exception ex ) {
            String msg = "" + DateTime.Now +
                "\n\nPlease report this Exception to RenraRen Support:\n" +
                ex.Message +
                "\n" +
                ex.StackTrace;
            
            MessageBox.Show(owner,
                            msg,
                            title,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
        }
        /// <summary>
        /// Writes a marked message line and then the exception through Print. Used by
        /// ExecuteCommand before it rethrows.
        /// </summary>
        public static void Error( String message, Exception ex) {
            Print("!!!!!!! ERROR: " + message);
            Print(ex);
        }
        
        /**** Platform Specfic ****/

        /// <returns>A Hashtable of 
        /// <CommonName> -> <Value>
        /// for System Information and SNMP MIB Information
        /// </returns>
        public static Hashtable GetExtendedProfileData( ProfileData pdata ) {
            // Starts from the system-info table and adds memory totals and a drive summary,
            // leaving out any value that trims to empty. SNMP system-group OID keys are then
            // replaced by readable labels. Each rename removes the OID key, so only the label
            // remains; an OID that is absent adds nothing.
            Hashtable ht = pdata.GetSysInfo();
            String val = pdata.GetPhysicalMemoryTotal().Trim();
            if( !val.Equals(String.Empty) ) {
                ht["Total Physical Memory (MB)"] = val;
            }
            val = pdata.GetVirtualMemoryTotal().Trim();
            if( !val.Equals(String.Empty) ) {
                ht["Total Virtual Memory (MB)"] = val;
            }
            
            // Builds a comma-separated drive list. For example, drives "C:\" of 100 and "D:\" of
            // 200 give "C:\ (100 MB), D:\ (200 MB)". The first flag keeps a separator from being
            // placed before the first entry.
            StringBuilder sb = new StringBuilder();
            bool first = true;
            foreach( String drive in pdata.GetDisks() ) {
                val = pdata.GetDiskSize(drive);
                if( !first ) sb.Append(", ");
                sb.Append( drive + " (" + val + " MB)");
                first = false;
            }
            // With no disks the builder is empty, so no "Drives" entry is added.
            val = sb.ToString().Trim();
            if( !val.Equals(String.Empty) ) {
                ht["Drives"] = val;
            }

            // convert the mibs into readable labels
            String key = ".1.3.6.1.2.1.1.1.0";
            if( ht.ContainsKey(key) ) {
                String v = (String)ht[key];
                ht.Remove(key);
                ht["System Description"] = v;
            }

            key = ".1.3.6.1.2.1.1.2.0";
            if( ht.ContainsKey(key) ) {
                String v = (String)ht[key];
                ht.Remove(key);
                // The sysObjID suffix is kept because this value is an object identifier, not
                // readable text.
                ht["System Type"] = v + " (sysObjID)";
            }

            key = ".1.3.6.1.2.1.1.3.0";
            if( ht.ContainsKey(key) ) {
                String v = (String)ht[key];
                ht.Remove(key);
                ht["Uptime"] = v;
            }

            key = ".1.3.6.1.2.1.1.4.0";
            if( ht.ContainsKey(key) ) {
                String v = (String)ht[key];
                ht.Remove(key);
                ht["Contact Information"] = v;
            }

            key = ".1.3.6.1.2.1.1.5.0";
            if( ht.ContainsKey(key) ) {
                String v = (String)ht[key];
                ht.Remove(key);
                ht["System Name"] = v;
            }

            key = ".1.3.6.1.2.1.1.6.0";
            if( ht.ContainsKey(key) ) {
                String v = (String)ht[key];
                ht.Remove(key);
                ht["Location"] = v;
            }

            key = ".1.3.6.1.2.1.1.7.0";
            if( ht.ContainsKey(key) ) {
                String v = (String)ht[key];
                ht.Remove(key);
                ht["System Services"] = v;
            }

            key = ".1.3.6.1.2.1.1.8.0";
            if( ht.ContainsKey(key) ) {
                String v = (String)ht[key];
                ht.Remove(key);
                ht["Agent Version"] = v;
            }
  
            // The table returned is the one obtained from GetSysInfo, with the extra entries and
            // renamed keys applied.
            return ht;
        }

        /// <summary>
        /// Adds count to an integer tally, or starts the tally at count when the key is new. For
        /// example, with ht["x"] = 3 and count 2, the tally becomes 5. Existing values must be
        /// boxed ints; anything else fails the unboxing cast.
        /// </summary>
        public static void IncrementHashTable( Hashtable ht, String key, int count ) {
            if( ht.ContainsKey(key) ) {
            int n = (int)ht[key];
                n += count;
                ht[key] = n;
            } else {
                ht[key] = count;
            }
        }

        /// <summary>
        /// Maps each schedule label to a five-field cron expression (minute, hour, day of month,
        /// month, day of week). For example, "Every Day at 1 PM" is minute 0 of hour 13. The keys
        /// must stay identical to the labels in GetCRONCommonNames; otherwise a lookup by a listed
        /// label returns null.
        /// </summary>
        public static Hashtable GetCRONtoCommonNameLookup() {
            Hashtable ht = new Hashtable();

            ht["Every 5 minutes"] = "0,5,10,15,20,25,30,35,40,45,50,55 * * * *";
            ht["Every 10 minutes"] = "0,10,20,30,40,50 * * * *";
            ht["Every 15 minutes"] = "0,15,30,45 * * * *";
            ht["Every 30 minutes"] = "0,30 * * * *";

            ht["Every hour"] = "0 * * * *";

            ht["Every 6 hours"] = "0 0,6,12,18 * * *";
            ht["Every 12 hours"] = "0 0,12 * * *";

            ht["Every Day at 12 AM"] = "0 0 * * *";
            ht["Every Day at 1 AM"] = "0 1 * * *";
            ht["Every Day at 2 AM"] = "0 2 * * *";
            ht["Every Day at 3 AM"] = "0 3 * * *";
            ht["Every Day at 4 AM"] = "0 4 * * *";
            ht["Every Day at 5 AM"] = "0 5 * * *";
            ht["Every Day at 6 AM"] = "0 6 * * *";
            ht["Every Day at 7 AM"] = "0 7 * * *";
            ht["Every Day at 8 AM"] = "0 8 * * *";
            ht["Every Day at 9 AM"] = "0 9 * * *";
            ht["Every Day at 10 AM"] = "0 10 * * *";
            ht["Every Day at 11 AM"] = "0 11 * * *";
            ht["Every Day at 12 PM"] = "0 12 * * *";
            ht["Every Day at 1 PM"] = "0 13 * * *";
            ht["Every Day at 2 PM"] = "0 14 * * *";
            ht["Every Day at 3 PM"] = "0 15 * * *";
            ht["Every Day at 4 PM"] = "0 16 * * *";
            ht["Every Day at 5 PM"] = "0 17 * * *";
            ht["Every Day at 6 PM"] = "0 18 * * *";
            ht["Every Day at 7 PM"] = "0 19 * * *";
            ht["Every Day at 8 PM"] = "0 20 * * *";
            ht["Every Day at 9 PM"] = "0 21 * * *";
            ht["Every Day at 10 PM"] = "0 22 * * *";
            ht["Every Day at 11 PM"] = "0 23 * * *";

            return ht;
        }

        /// <summary>
        /// Returns the same labels as the lookup table, in the order they should be displayed. A
        /// Hashtable has no defined key order, so this list supplies the ordering.
        /// </summary>
        public static ArrayList GetCRONCommonNames() {
            ArrayList al = new ArrayList();
            al.Add("Every 5 minutes");
            al.Add("Every 10 minutes");
            al.Add("Every 15 minutes");
            al.Add("Every 30 minutes");

            al.Add("Every hour");

            al.Add("Every 6 hours");
            al.Add("Every 12 hours");

            al.Add("Every Day at 12 AM");
            al.Add("Every Day at 1 AM");
            al.Add("Every Day at 2 AM");
            al.Add("Every Day at 3 AM");
            al.Add("Every Day at 4 AM");
            al.Add("Every Day at 5 AM");
            al.Add("Every Day at 6 AM");
            al.Add("Every Day at 7 AM");
            al.Add("Every Day at 8 AM");
            al.Add("Every Day at 9 AM");
            al.Add("Every Day at 10 AM");
            al.Add("Every Day at 11 AM");
            al.Add("Every Day at 12 PM");
            al.Add("Every Day at 1 PM");
            al.Add("Every Day at 2 PM");
            al.Add("Every Day at 3 PM");
            al.Add("Every Day at 4 PM");
            al.Add("Every Day at 5 PM");
            al.Add("Every Day at 6 PM");
            al.Add("Every Day at 7 PM");
            al.Add("Every Day at 8 PM");
            al.Add("Every Day at 9 PM");
            al.Add("Every Day at 10 PM");
            al.Add("Every Day at 11 PM");

            return al;            
        }

        /// <summary>
        /// Produces tab-separated text despite the name. The first line holds the column titles,
        /// then there is one line per data row; every field is followed by a tab, and every line
        /// ends with CRLF. Cell values must be strings, or the cast fails.
        /// </summary>
        public static String GetCSVFromGrid( GridControl grid ) {
            StringBuilder sb = new StringBuilder();
            foreach( Xceed.Grid.Column col in grid.Columns ) {
                sb.Append(col.Title).Append("\t");
            }
            sb.Append("\r\n");
            foreach( Xceed.Grid.DataRow row in grid.DataRows ) {
                foreach( Xceed.Grid.DataCell cell in row.Cells ) {
                    String val = (String)cell.Value;
                    // A cell whose background differs from the grid's background and has no value
                    // is written as "N/A"; other empty cells stay empty. Comparing ToArgb values
                    // compares only the colour components, not how the Color was created.
                    if( cell.BackColor.ToArgb() != cell.ParentGrid.BackColor.ToArgb() ) {
                        if( val == null || val.Equals(String.Empty)) val = "N/A";
                    }
                    sb.Append(val).Append("\t");
                }
                sb.Append("\r\n");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Same export limited to the inclusive index range from startCellNumber to endCellNumber.
        /// For example, 1 and 3 export three columns. The same index is used for Columns and
        /// row.Cells, so both must be in the same order. Indices outside the grid throw.
        /// </summary>
        public static String GetCSVFromGrid( GridControl grid, int startCellNumber, int endCellNumber ) {
            StringBuilder sb = new StringBuilder();
            for( int i=startCellNumber; i <= endCellNumber; i++) {
                Xceed.Grid.Column col = grid.Columns[i];
                sb.Append(col.Title).Append("\t");
            }
            sb.Append("\r\n");
            foreach( Xceed.Grid.DataRow row in grid.DataRows ) {
                for( int i=startCellNumber; i <= endCellNumber; i++) {
                    Xceed.Grid.DataCell cell = (DataCell)row.Cells[i];
                    String val = (String)cell.Value;
                    if( cell.BackColor.ToArgb() != cell.ParentGrid.BackColor.ToArgb() ) {
                        if( val == null || val.Equals(String.Empty)) val = "N/A";
                    }
                    sb.Append(val).Append("\t");
                }
                sb.Append("\r\n");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Exports only the selected rows, with the same title line and "N/A" rule as
        /// GetCSVFromGrid.
        /// </summary>
        public static String GetCSVFromSelectedGridRows( Xceed.Grid.GridControl grid ) {
            StringBuilder sb = new StringBuilder();
            foreach( Xceed.Grid.Column col in grid.Columns ) {
                sb.Append(col.Title).Append("\t");
            }
            sb.Append("\r\n");
            foreach( Xceed.Grid.DataRow row in grid.SelectedRows ) {
                foreach( Xceed.Grid.DataCell cell in row.Cells ) {
                    String val = (String)cell.Value;
                    if( val != null ) {
                        // CR and LF inside a value become spaces, so a multi-line cell cannot
                        // split one row across several lines of the output.
                        val = val.Replace('\r', ' ');
                        val = val.Replace('\n', ' ');
                    }
                    if( cell.BackColor.ToArgb() != cell.ParentGrid.BackColor.ToArgb() ) {
                        if( val == null || val.Equals(String.Empty)) val = "N/A";
                    }
                    sb.Append(val).Append("\t");
                }
                sb.Append("\r\n");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Collects the value of the named cell from each selected row, in the order of
        /// SelectedRows. Selected rows that are not cell rows have no cells and are skipped. Null
        /// values are added as they are.
        /// </summary>
        public static ArrayList GetSelectedFromGrid( GridControl grid, String fieldName ) {
            Xceed.Grid.Collections.SelectedRowList rows = grid.SelectedRows;
            ArrayList al = new ArrayList(); 
            foreach( Xceed.Grid.Row row in grid.SelectedRows ) {
                if( row is Xceed.Grid.CellRow ) {
                    Xceed.Grid.CellRow cellRow = (Xceed.Grid.CellRow)row;
                    Xceed.Grid.Cell idcell = cellRow.Cells[fieldName];
                    al.Add(idcell.Value);
                }
            }
            return al;
        }

        public static String GetCommonColumnName( String columnID ) {
            return DbConnector.GetColumnDisplayName(columnID);
        }


        // returns prettified strings like "Windows", "Services", "System", "Network"
        public static String GetColumnCategoryHeader( String columnID ) {
            // Category rules, checked in order. IDs starting with "$@" and longer than two
            // characters give the fifth '@'-separated part when there are exactly five parts, and
            // otherwise the whole ID. IDs starting with "!@" give "Overall" for four parts, the
            // third part for five parts, and otherwise fall through to "". The two aggregated
            // counters give "Overall". Other alarm indicator columns give "Network" or "System".
            // Anything else gives "". A null ID throws.
            String columnHeader;
            String[] columnParts;
            char[] splitter = { '@' };
            
            // SYS STATUS  Ex: $@2378c0ec-1876-4d82-a05e-0e332225340a@@PerfMon\Memory\Available Mbytes@Available MBytes@Windows
            if( columnID.Length > 2 &&
                columnID.StartsWith("$@") ) {
                
                columnHeader = columnID;
                columnParts = columnID.Split(splitter);
                if( columnParts.Length == 5 ) {
                    columnHeader = columnParts[4];
                }
                return columnHeader;
            }

            // NET STATUS  Ex: !@2378c0ec-1876-4d82-a05e-0e332225340a@1@0@DNS Servers:1
            else if( columnID.Length > 2 &&
                     columnID.StartsWith("!@") ) {

                // A "!@" ID with any other part count skips every later branch of this else-if
                // chain and reaches the final return "".
                columnParts = columnID.Split(splitter);
                if( columnParts.Length == 4 ) {
                    return "Overall";
                } else if( columnParts.Length == 5 ) {
                    return columnParts[2];
                }
            }

            // ALARM Counters
            else if( columnID.Equals(DbConnector.AggregatedNetAlarmIndicatorColumn) ) {
                return "Overall";
            }
            else if( columnID.Equals(DbConnector.AggregatedSysAlarmIndicatorColumn) ) {
                return "Overall";
            }

            // System Alarm Indicators
            // There are a limited number of System Alarm Indicators that should not
            // be lumped in with TSFMA
            else if( DbConnector.IsAlarmIndicatorColumn(columnID) ) {
                // Only these three indicator columns count as network; every other indicator
                // column is grouped under "System".
                if( columnID.Equals(DbConnector.WanAlarmIndicatorColumn) ) {
                    return "Network";
                }
                else if( columnID.Equals(DbConnector.LANPingAlarmIndicatorColumn) ) {
                    return "Network";
                }
                else if( columnID.Equals(DbConnector.NetworkAlarmIndicatorColumn) ) {
                    return "Network";
                }
                else {
                    return "System";
                }
            }

            // unhandled columnID type
            return "";
        }

        /// <summary>
        /// Accepts the same families of IDs that GetColumnCategoryHeader recognises, but checks
        /// only the prefix for "$@" and "!@" IDs, not the number of parts. So a "!@" ID with an
        /// unexpected shape is still an alarm column here, while its header is "".
        /// </summary>
        public static bool IsAlarmColumn( String columnID ) {
            // SYS STATUS  Ex: $@2378c0ec-1876-4d82-a05e-0e332225340a@@PerfMon\Memory\Available Mbytes@Available MBytes@Windows
            if( columnID.Length > 2 &&
                columnID.StartsWith("$@") ) {
                return true;
            }

            // NET STATUS  Ex: !@2378c0ec-1876-4d82-a05e-0e332225340a@1@0@DNS Servers:1
            else if( columnID.Length > 2 &&
                     columnID.StartsWith("!@") ) {
                return true;
            }

            // ALARM Counters
            else if( columnID.Equals(DbConnector.AggregatedNetAlarmIndicatorColumn) ) {
                return true;
            }
            else if( columnID.Equals(DbConnector.AggregatedSysAlarmIndicatorColumn) ) {
                return true;
            }

            // System Alarm Indicators
            // There are a limited number of System Alarm Indicators that should be treated as an alarm column
            else if( DbConnector.IsAlarmIndicatorColumn(columnID) ) {
                return true;
            }

            // unhandled columnID type
            return false;
        }

        /// <summary>
        /// Returns a self-contained HTML page whose onload handler creates the map in the 'myMap'
        /// div, centres it on the given coordinates and zoom, and adds one pushpin per PinRecord.
        /// Pushpin IDs are numbered from 1 in list order. Every element of pins must be a
        /// PinRecord, or the foreach cast throws.
        /// </summary>
        public static String CreateGeoMapWebPage( int w, int h, double initialLat, double initialLong, int zoom, ArrayList pins ) {             
            StringBuilder sb = new StringBuilder();
            sb.Append("<html>").Append("\n");
            sb.Append("<head>").Append("\n");
            sb.Append("<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\">").Append("\n");
            sb.Append("<script src=\"http://dev.virtualearth.net/mapcontrol/v3/mapcontrol.js\"></script>").Append("\n");
            sb.Append("<script>").Append("\n");
            sb.Append("var map = null;").Append("\n");
            sb.Append("function GetMap()").Append("\n");
            sb.Append("{").Append("\n");
            sb.Append("map = new VEMap('myMap');").Append("\n");
            // Coordinates are written with the invariant culture so the decimal separator is
            // always '.'. Under a culture that uses a comma, 48.5 would become "48,5", and the
            // JavaScript call would read it as two separate arguments.
            sb.Append("map.LoadMap(new VELatLong(").Append(initialLat.ToString(CultureInfo.InvariantCulture)).Append(",").Append(initialLong.ToString(CultureInfo.InvariantCulture));
            sb.Append("),").Append(zoom).Append(", 'r', false);").Append("\n");
            int cnt = 1;
            foreach( PinRecord pin in pins ) {
                sb.Append("var pinID = ").Append(cnt).Append(";\n");
                sb.Append("var pin = new VEPushpin(pinID, ").Append("\n");
                sb.Append("new VELatLong(").Append(Convert.ToString(pin.Latitude, CultureInfo.InvariantCulture)).Append(",").Append(Convert.ToString(pin.Longitude, CultureInfo.InvariantCulture)).Append("),").Append("\n");
                // Pin text is escaped before being placed between single quotes, so quotes,
                // backslashes or markup inside a title or caption cannot end the literal or the
                // script block.
                sb.Append("'").Append(ToJsStringContent(pin.ImageURL)).Append("',").Append("\n");
                sb.Append("'").Append(ToJsStringContent(pin.Title)).Append("',").Append("\n");
                sb.Append("'").Append(ToJsStringContent(pin.Caption)).Append("');").Append("\n");
                sb.Append("map.AddPushpin(pin);").Append("\n");
                cnt++;
            }
            sb.Append("}").Append("\n");
            sb.Append("</script>").Append("\n");
            sb.Append("</head>").Append("\n");
            sb.Append("<body onload=\"GetMap();\">").Append("\n");
            sb.Append("<div id='myMap' style=\"position:relative; width:").Append(w).Append("px; height:").Append(h).Append("px;\"></div>").Append("\n");
            sb.Append("</body>").Append("\n");
            sb.Append("</html>").Append("\n");
            return sb.ToString();
        }

        private static String ToJsStringContent( Object value ) {
            String s = Convert.ToString(value);
            StringBuilder sb = new StringBuilder(s.Length);
            foreach( char c in s ) {
                // U+2028 and U+2029 are escaped because older JavaScript engines treat them as
                // line terminators, which would break a string literal.
                if( c < 0x20 || c == '\\' || c == '\'' || c == '"' || c == '<' || c == '>' || c == '&' ||
                    c == '\u2028' || c == '\u2029' ) {
                    sb.Append("\\u").Append(((int)c).ToString("x4"));
                } else {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Copies the collection into a new array and sorts it with the default string comparer.
        /// Every element must be a string, or the foreach cast throws. The input collection is not
        /// changed.
        /// </summary>
        public static String[] SortKeys( ICollection collection ) {
            String[] keys = new String[collection.Count];
            int n = 0;
            foreach( String label in collection ) {
                keys[n] = label;
                n++;
            }
            Array.Sort(keys);
            return keys;
        }

        /// <summary>
        /// Keeps ASCII letters, digits, '_' and '-', and replaces every other character, including
        /// non-ASCII letters, with '_', so the length is unchanged. For example, "Acme Corp.#1"
        /// becomes "Acme_Corp__1". A null ID throws.
        /// </summary>
        public static String GetCleanClientID( String clientID) {
            StringBuilder sb = new StringBuilder();
            
            for( int i=0; i<clientID.Length; i++) {
                char c = '_';
                if( clientID[i] >= 'A' && clientID[i] <= 'Z' ) {
                    c = clientID[i];
                }
                else if( clientID[i] >= 'a' && clientID[i] <= 'z' ) {
                    c = clientID[i];
                }
                else if( clientID[i] >= '0' && clientID[i] <= '9' ) {
                    c = clientID[i];
                }
                else if( clientID[i] == '_' || clientID[i] == '-' ) {
                    c = clientID[i];
                }
                else {
                    c = '_';
                }
                sb.Append(c);
            }
            
            return sb.ToString();
        }

        /// <summary>
        /// True for any name starting with "PX_" and for a fixed set of exact, case-sensitive
        /// names, including the DbConnector bookkeeping columns. A null name is not read-only.
        /// </summary>
        public static bool IsReadOnlyMeta(String column) {
            if( column == null ) return false;
            else if( column.StartsWith( "PX_" ) ) return true;
            else if( column.Equals("Gateway IP") || column.Equals("Gateway ID") || column.Equals("Agent IP") || column.Equals("OS Type") ||
                     column.Equals("Customer") || column.Equals("Gateway Patch Date") || column.Equals("Computer") ||
                     column.Equals("LMI HostID") || column.Equals("Monitoring Template CRC") || column.Equals("Internal Alert") ||
                     column.Equals("FMIT RobotID") ||
                     column.Equals("KUID") ||
                     column.Equals(DbConnector.ActiveAlarmIndicatorColumn) || column.Equals(DbConnector.LastAlarmTimeColumn) ||
                     column.Equals(DbConnector.UpdateTimeColumn) || column.Equals(DbConnector.MasterIdColumn)
            ) {
                return true;
            }
            else return false;
        }

        /// <summary>
        /// Exact, case-sensitive match; null and any other spelling give false.
        /// </summary>
        public static bool IsAgentTypeNetworkDevice(String agenttype) {
            if( agenttype == null ) return false;
            else if( agenttype.Equals("NetworkDevice") ) return true;
            else return false;
        }

        /// <summary>
        /// Appends " [department]" to the form title. Calling it twice appends the suffix twice.
        /// Any exception while reading DepartmentId is caught and leaves the title unchanged.
        /// </summary>
        public static void ModifyFormTitle(Form form, ProXiConnector pc) {

            try {
                String deptid = pc.DepartmentId;
                form.Text += " [" + deptid + "]";
            }
            catch( Exception ) {
            }


        }

        /**** Platform Specific ****/
        public static void LaunchLMINetworkConsole(IWin32Window parent, String cmdLineOptions ) {

            // first, check if we have knowledge of the LMI in our directory
            String lmiPath = System.Environment.CurrentDirectory + "\\LMI\\NetworkConsole.exe";
            // The first candidate is under the current working directory, which need not be the
            // executable's folder. If it is missing, the DisplayIcon value of the uninstall
            // registry entry is used instead. Registry errors are only logged and leave the first
            // candidate in place.
            if( !File.Exists(lmiPath) ) {
                // attempt to retrieve LMI path from registry
                try {
                    String keyPath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\{964153DF-85EB-4d82-B24E-A46C4324D79D}";
                    Microsoft.Win32.RegistryKey lmiKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(keyPath);
                    if( lmiKey == null ) {
                        Print("No LMI Registry Key");
                    } else {
                        // If the value is absent this sets lmiPath to null. File.Exists(null)
                        // returns false, so the path then leads to the "not installed" dialog
                        // below.
                        lmiPath = (String)lmiKey.GetValue("DisplayIcon");
                        Print("Found LMI Instance: " + lmiPath );
                    }
                } catch( Exception ex ) {
                    Print("LMI Reg Key Warning: " + ex);
                }
            }

            // check if we found a path to the LMI
            if( File.Exists(lmiPath) ) {
                // Now, launch the executable
                try {
                    // Null options become empty so that ProcessStartInfo gets a non-null argument
                    // string.
                    if( cmdLineOptions == null || cmdLineOptions.Equals(String.Empty)) cmdLineOptions = "";
                    ExecuteCommand (lmiPath, cmdLineOptions);
                } catch (Exception ex) {
                    // Launch failures are reported to the user here; they do not propagate to the
                    // caller.
                    ErrorDialog( parent, "Error Launching Network Console", ex);
                }
            } else {
                // LMI Path doesn't exist
                ErrorDialog( parent, "Cannot Launch Network Console",
                             "The LogMeIn Network Console integration is not installed. Please contact RenraRen support.");
            }
        }

        /// <summary>
        /// Splits at the first space into program and arguments. For example, "notepad.exe C:\a
        /// b.txt" gives "notepad.exe" and "C:\a b.txt". A program path that itself contains a space
        /// is split at that space. Text with no space is run with no arguments.
        /// </summary>
        public static void ExecuteCommand(String cmd) {
            int index = cmd.IndexOf(' ');
            if( index == -1 ){
                ExecuteCommand(cmd, "");
            } else {
                ExecuteCommand(cmd.Substring(0, index), cmd.Substring(index+1));
            }
        }

        /// <summary>
        /// Starts the process and returns at once, without waiting for it to exit.
        /// </summary>
        public static void ExecuteCommand(String cmd, String cmdlineargs) {
            try {
                ProcessStartInfo psi = new ProcessStartInfo( cmd, cmdlineargs );
                // ErrorDialog set to false means that a start failure only surfaces as the
                // exception below, with no dialog from Windows.
                psi.ErrorDialog = false;

                Process p = new Process();
                p.StartInfo = psi;
                p.Start();

            } catch (Exception ex) {
                // The failure is logged and then rethrown so that callers such as
                // LaunchLMINetworkConsole can show their own dialog.
                Error("Error launching application: " + cmd, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Adds a column bound to field and then configures it through the Columns indexer, which
        /// looks it up by that same field name.
        /// </summary>
        public static void AddGridColumn(GridControl grid, String field, String label, int w, int minW, int maxW, System.Drawing.Color color, bool isReadOnly) {
            grid.Columns.Add(new Xceed.Grid.Column(field));
            grid.Columns[field].Title = label;
            grid.Columns[field].Width = w;
            grid.Columns[field].MinWidth = minW;
            grid.Columns[field].MaxWidth = maxW;
            grid.Columns[field].BackColor = color;
            grid.Columns[field].ReadOnly = isReadOnly;
        }

        /// <summary>
        /// Returns the distinct customer names the current user may see, sorted. A null
        /// allowed-systems list means there is no restriction, and then all client IDs from the
        /// client-name lookup are used. For example, clients a and b mapped to "X" and an unmapped
        /// client c give ["", "X"].
        /// </summary>
        public static String[] GetAllowedCustomerList(ProXiConnector pc) {
            Hashtable clientIdToCustomerLookup = pc.GetClientIdtoCustomerLookup();
            ArrayList al = UserManager.GetAllowedSystemsList();

            Hashtable ht;
            // if null, we are a super user or resellers group user
            if( al == null ) {
                // use the ClientIdToClientNameLookup because it excludes system clients
                ht = pc.GetClientIdtoClientNameLookup();
                al = new ArrayList(ht.Keys);
            }
            
            Hashtable customers = new Hashtable();
            foreach( String clientid in al ) {
                String customer = "";
                // Client IDs with no customer entry are grouped under "". Using the Hashtable keys
                // removes duplicates.
                if( clientIdToCustomerLookup.ContainsKey(clientid) ) customer = (String)clientIdToCustomerLookup[clientid];
                customers[customer] = 1;
            }
            
            String[] sortedCustomers = new String[customers.Count];
            int n = 0;
            foreach( Object key in customers.Keys ) {
                String customer = (String)key;
                sortedCustomers[n] = customer;
                n++;
            }
            // The default string sort places "" first whenever it is present.
            Array.Sort(sortedCustomers);
            return sortedCustomers;
        }

        public static System.Collections.Generic.List<string> GetAllowedClientIDByFilter(ProXiConnector pc, string filterBy, string filter)
        {
            System.Collections.Generic.List<string> clientIDs = new System.Collections.Generic.List<string>();

            // A null allowed-system table means there is no restriction, so every client ID
            // returned by the filtered query is kept. Duplicate IDs in the query result are kept
            // as well.
            Hashtable allowedClientIDs = UserManager.GetAllowedSystemHash();
            String[] cols = new String[1] {MeldeTo.ProX.Common.Db.DbConnector.ClientIdColumn };
            String[][] data = pc.GetGridData(cols, -1, filterBy, filter);
            for (int i = 0; i < data.Length; i++)
            {
                String clientID = data[i][0];
                if ((allowedClientIDs == null) || allowedClientIDs.ContainsKey(clientID))
                {
                    clientIDs.Add(clientID);
                }
            }

            return clientIDs;
        }

        public static bool IsKBPatch(String patchTitle) {
            // Matches a space, '(' or tab followed by "KB" and at least two digits, ignoring case.
            // For example, "Security Update (KB12)" matches, while "KB123456" at the very start of
            // the title and " kb9" do not.
            String p = @"[ \(\t]KB[0-9][0-9][0-9]*";
            System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex( p, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            System.Text.RegularExpressions.Match mat = reg.Match(patchTitle);
            return mat.Success;
        }

        public static void SeedFilterByDropDown( ProXiConnector pc, ComboBox comboBox ) {
            // Appends a blank entry and then the populated column names without clearing the box
            // first, so it is meant for an empty combo box.
            String[] cols = pc.GetPopulatedMetadataColumns(UserManager.GetAllowedSystemsList(), true);
            comboBox.Items.Add("");
            comboBox.Items.AddRange(cols);
        }
        
        public static void SeedFilterDropDown( ProXiConnector pc, String filterBy, ComboBox comboBox ) {
            // A null or empty filterBy just empties the value list, so no stale values from an
            // earlier column remain.
            if (String.IsNullOrEmpty(filterBy))
            {
                // leaving comboBox empty
                comboBox.Items.Clear();
            }
            else
            {
                String[] cols = pc.GetMetadataColumnValues(filterBy, UserManager.GetAllowedSystemsList());
                // The box is cleared only after the query returns, and a null or empty result
                // leaves it empty.
                comboBox.Items.Clear();
                if (cols == null) return;
                if (cols.Length == 0) return;
                comboBox.Items.AddRange(cols);
            }
        }

        /// <summary>
        /// The numeric prefix makes a plain string sort order severities from Critical (1) to Low
        /// (4), whatever order the enum values have. Unlisted values give "".
        /// </summary>
        public static String GetPatchSeverityString(SeverityType sev) {
            switch (sev) {
                case SeverityType.CRITICAL:
                    return "(1) Critical";
                case SeverityType.IMPORTANT:
                    return "(2) Important";
                case SeverityType.LOW:
                    return "(4) Low";
                case SeverityType.MODERATE:
                    return "(3) Moderate";
                default:
                      return "";
            }
        }

        /// <summary>
        /// Maps each patch status to its display text; values not listed give "".
        /// </summary>
        public static String GetPatchStatusString(StatusType sev) {
            switch (sev) {
                case StatusType.Approved:
                    return "Approved";
                case StatusType.Declined:
                    return "Declined";
                case StatusType.Ignored:
                    return "Ignored";
                case StatusType.NotReviewed:
                    return "Not Reviewed";
                default:
                      return "";
            }
        }

        public static void Print( Object msg ) {
        }
        /// <summary>
        /// Writes the message straight to standard output.
        /// </summary>
        public static void ConsolePrint( Object msg ) {
            Console.WriteLine(msg);
        
        }

        public static void SetMaintMode( ProXiConnector pc, String clientid, bool inMaintenance) {
            // Describes a wildcard, system-wide summary blackout for the client in the connector's
            // department. It uses the DateTime.MinValue reference time and that date's own day of
            // week, so the record compares equal to one saved earlier by this same method.
            SubsystemType type = SubsystemType.SYSTEM_WIDE;
            String obj = "*";
            String instance = "*";
            SubsystemDetail det = SubsystemDetail.SUMMARY;
            String oval = "*";
            String nval = "*";
            DateTime referenceTime = DateTime.MinValue;
            DayOfWeek dayOfWeek = referenceTime.DayOfWeek;  // supply an actual dow value with a MinValue reference time
            int before = 35;
            int after = 25;
            Period period = Period.DAILY;

            BlackoutData desiredBlackout = new BlackoutData( clientid, pc.DepartmentId, type, obj, instance, det, oval, nval, false,
                                                             referenceTime, dayOfWeek, before, after, period );

            BlackoutData[] blackouts = pc.GetBlackouts();
            // Reference time is included in the match; any field SameBlackout does not compare,
            // such as the false constructor argument, does not affect it.
            BlackoutData blackout0 = FindBlackout(blackouts, desiredBlackout, false);

            if( inMaintenance ) {
                // Enabling does nothing when a matching blackout already exists, so repeated calls
                // do not add duplicates. A failed save is only written to the console.
                if( blackout0 == null ) {
                    if( ! pc.SaveBlackout( desiredBlackout ) ) Console.WriteLine("SetMaintMode: cannot add black for " + clientid);
                }
            } else { // not in mainenance mode
                // Disabling removes only the first matching blackout that FindBlackout returns.
                if( blackout0 != null ) pc.RemoveBlackout( blackout0);
            }
        }

        /// <summary>
        /// Two-argument form: the reference time is always part of the comparison.
        /// </summary>
        public static BlackoutData FindBlackout( BlackoutData[] blackouts, BlackoutData bo ) {
            return FindBlackout(blackouts, bo, false);
        }

        /// <summary>
        /// Linear scan that returns the first element SameBlackout accepts, or null when none
        /// match.
        /// </summary>
        public static BlackoutData FindBlackout( BlackoutData[] blackouts, BlackoutData bo, bool ignoreRefTime ) {
            for( int i=0; i<blackouts.Length; i++ ) {
                if( SameBlackout( blackouts[i], bo, ignoreRefTime ) ) return blackouts[i];
            }
            return null;
        }

        /// <summary>
        /// Compares client, department, type, object, instance, detail and both values in that
        /// order, stopping at the first difference.
        /// </summary>
        public static bool SameBlackout( BlackoutData bo1, BlackoutData bo2, bool ignoreRefTime ) {
            if( bo1.ClientId != bo2.ClientId ) return false;
            else if( bo1.DepartmentId != bo2.DepartmentId ) return false;
            else if( bo1.Type != bo2.Type ) return false;
            else if( bo1.Object != bo2.Object ) return false;
            else if( bo1.Instance != bo2.Instance ) return false;
            else if( bo1.Detail != bo2.Detail ) return false;
            else if( bo1.NewValue != bo2.NewValue ) return false;
            else if( bo1.OldValue != bo2.OldValue ) return false;
            else {
                // Only the reference time can be skipped; day of week, Before, After and Period
                // are compared in both modes.
                if( ! ignoreRefTime )
                    if( bo1.ReferenceTime != bo2.ReferenceTime ) return false;
                if( bo1.DayOfWeek != bo2.DayOfWeek ) return false;
                else if( bo1.Before != bo2.Before ) return false;
                else if( bo1.After != bo2.After ) return false;
                else if( bo1.Period != bo2.Period ) return false;
                else return true;
            }
        }

        public static bool IsValidIP(String addr)
        {
            String pattern = @"^([1-9]|[1-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])(\.([0-9]|[1-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])){3}$";
            System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(pattern);
            bool matched = false;
            // An empty string returns false without running the regex. A null address is passed to
            // IsMatch, which throws ArgumentNullException.
            if (addr == "")
            {
                matched = false;
            }
            else
            {
                matched = reg.IsMatch(addr, 0);
            }
            return matched;
        }
    }
}

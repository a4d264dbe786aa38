/*
 * Builds the column set and header rows of the form's grid from the selection strings in
 * _selectedColumns, then adds merged group labels, hover highlighting, tooltips and grouping on
 * top. BuildGridHeader is the entry point. It saves the current widths and clears the columns. It
 * adds one column per selection string, chosen by prefix or by known column name, then pads with a
 * spacer and hidden columns. Finally it calls BuildMergedCellRegions, BuildToolTips and
 * BuildGroupBy in that order. BuildMergedCellRegions uses GetCurrentMergeLabel to group adjacent
 * columns and reads the slanted-label colors written during the build. The hover handlers share
 * gCellPrevColorHash with the build: they save a slanted header cell's color on enter and restore
 * it on leave, and each rebuild clears it under the same lock.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Xceed.SmartUI.Controls.ToolBar;
using Xceed.Grid;
using Xceed.PeldaVo;

using MeldeTo.ProX.Common.Db;
using MeldeTo.ProX.Common.Data;

namespace MeldeTo.ProX.ProXiViewer
{
	public partial class MainUIForm : System.Windows.Forms.Form, IAlarmConsumer
	{
		#region Build Grid Header

		/// <summary>
		/// Each selection string picks a column kind by its prefix ("$@", "!s", "!@") or by
		/// equality with a DbConnector column name; any other string becomes a plain text column.
		/// Resizable columns keep their widths across rebuilds through _preferredColWidth, keyed by
		/// field name. Indicator columns get fixed widths instead.
		/// </summary>
		public void BuildGridHeader()
		{
			try {
				// before we clear the columns, save the current column width settings
				foreach(Column c in gridControl1.Columns) {
					// Widths are keyed by FieldName, so a column rebuilt with the same id gets
					// back its width; entries for columns no longer selected stay in the
					// dictionary.
					_preferredColWidth[c.FieldName] = c.Width;
				}
				// The saved hover colors belong to header cells about to be discarded; clearing
				// them under the lock shared with the mouse handlers keeps a later leave event
				// from restoring a stale color.
				lock(gCellPrevColorHash) { gCellPrevColorHash.Clear(); }
				gridControl1.Columns.Clear();
				// These flags record whether the three fields handled after the loop were selected
				// for display; any that were not are added later as hidden columns.
				bool hasClientID = false;
				bool hasPX_Connectivity = false;
				bool hasUpdateTime = false;

				// Reused for each column as the width to apply; 100 is the fallback when no width
				// was saved for that field.
				int DEF_COL_WIDTH = 100;
				if(_selectedColumns != null)
				{
					int col_width_sum=0;
					//COLUMNS
					for(int col_i=0; col_i<_selectedColumns.Length; col_i++) {
						string f_type = _selectedColumns[col_i];

						if (f_type.Equals("PX_Connectivity")) hasPX_Connectivity = true;
						if (f_type.Equals(DbConnector.UpdateTimeColumn)) hasUpdateTime = true;
						// With exactly five '@'-separated parts, the last part becomes the column
						// id: "$@a@b@c@d" splits into "$","a","b","c","d" and gives id "d". With
						// any other count, the whole string is the id. The title always comes from
						// the full string.
						if (f_type.Length > 2 && f_type.StartsWith("$@"))	//checks for "$@"
						{
							string f_name = f_type;
							string f_id = f_type;

							string[] typesplit = f_type.Split('@');

							if (typesplit.Length == 5) {
								f_name = typesplit[4];
								f_id = typesplit[4];
							}

							// FIELD
							gridControl1.Columns.Add(new Column(f_id));
							gridControl1.Columns[f_id].Title = ProXiUtil.GetCommonColumnName(f_type);
							DEF_COL_WIDTH = _preferredColWidth.ContainsKey(f_id) ? (int)_preferredColWidth[f_id] : 100;
							gridControl1.Columns[f_id].Width = DEF_COL_WIDTH;
							// col_width_sum adds up the column widths so the spacer at the end can
							// take whatever width is left.
							col_width_sum += DEF_COL_WIDTH;
							((CellRow)_columnManager).Cells[f_id].CellViewer = this.gStatusColHeaderHorizViewer;
							((CellRow)_slantRow).Cells[f_id].Value = ProXiUtil.GetCommonColumnName(f_type);
							((CellRow)_slantRow).Cells[f_id].BackColor = Color.LightGreen;
						}
						else if (f_type.Length > 2 && f_type.StartsWith("!s"))	//checks for "!s"
						{
							// SUBSYSTEM INDICATOR
							gridControl1.Columns.Add(new Column(f_type));
							// A subsystem indicator is a fixed 22-pixel column named by the full
							// string, drawn with the status viewer, with a bold slanted label.
							gridControl1.Columns[f_type].Title = ProXiUtil.GetCommonColumnName(f_type);
							gridControl1.Columns[f_type].Width = 22;
							gridControl1.Columns[f_type].MinWidth = 22;
							gridControl1.Columns[f_type].MaxWidth = 22;
							gridControl1.Columns[f_type].CellViewer = this.gStatusViewer;	//notice - use gStatusViewer
							col_width_sum += 18;
							((CellRow)_columnManager).Cells[f_type].CellViewer = this.gStatusColHeaderViewer;
							((CellRow)_slantRow).Cells[f_type].Value = ProXiUtil.GetCommonColumnName(f_type);
							((CellRow)_slantRow).Cells[f_type].BackColor = Color.LightGreen;
							((CellRow)_slantRow).Cells[f_type].Font = FONT_SLANTROW_BOLD;
						}
						else if (f_type.Length > 2 && f_type.StartsWith("!@"))	//checks for "!@"
						{
							// The string is split on '@'. Four parts give a monitor column under
							// the full string, five parts give an extension indicator, and any
							// other count adds no column.
							string[] typesplit = f_type.Split('@');

							if (typesplit.Length == 4) {
								string f_id = typesplit[2];

								// SUBSYSTEM MONITOR
								gridControl1.Columns.Add(new Column(f_type));
								gridControl1.Columns[f_type].Title = ProXiUtil.GetCommonColumnName(f_type);
								gridControl1.Columns[f_type].Width = 22;
								gridControl1.Columns[f_type].MinWidth = 22;
								gridControl1.Columns[f_type].MaxWidth = 22;
								gridControl1.Columns[f_type].CellViewer = this.gStatusViewer;	//notice - use gStatusViewer
								col_width_sum += 18;
								((CellRow)_columnManager).Cells[f_type].CellViewer = this.gStatusColHeaderViewer;
								((CellRow)_slantRow).Cells[f_type].Value = ProXiUtil.GetCommonColumnName(f_type);
								((CellRow)_slantRow).Cells[f_type].BackColor = Color.LightGreen;
								((CellRow)_slantRow).Cells[f_type].Font = FONT_SLANTROW_BOLD;
							} else if (typesplit.Length == 5) {
								// EXTENSION INDICATOR
								string f_id = typesplit[2] + "/" + typesplit[4];
								// The extension column is renamed to "!ic" plus the fourth part,
								// so "!@x@y@z@w" gives "!icz". GetCurrentMergeLabel tests this
								// prefix to place it under "Extensions", and its slanted label is
								// light blue rather than green.
								string indicator_id = "!ic" + typesplit[3];
								gridControl1.Columns.Add(new Column(indicator_id));
								gridControl1.Columns[indicator_id].Title = ProXiUtil.GetCommonColumnName(f_type);
								gridControl1.Columns[indicator_id].Width = 22;
								gridControl1.Columns[indicator_id].MinWidth = 22;
								gridControl1.Columns[indicator_id].MaxWidth = 22;
								gridControl1.Columns[indicator_id].CellViewer = this.gStatusViewer;	//notice - use gStatusViewer
								col_width_sum += 18;
								((CellRow)_columnManager).Cells[indicator_id].CellViewer = this.gStatusColHeaderViewer;
								((CellRow)_slantRow).Cells[indicator_id].Value = ProXiUtil.GetCommonColumnName(f_type);
								((CellRow)_slantRow).Cells[indicator_id].BackColor = Color.LightBlue;
							}
						}
						else if (f_type.Equals(DbConnector.ClientIdColumn))
						{
							//CLIENTID
							gridControl1.Columns.Add(new Column(f_type));
							// The client id column is resizable and, like regular fields, takes
							// its saved width or 100; setting hasClientID stops a hidden copy from
							// being added after the loop.
							gridControl1.Columns[f_type].Title = ProXiUtil.GetCommonColumnName(f_type);
							gridControl1.Columns[f_type].MinWidth = 0;
							gridControl1.Columns[f_type].MaxWidth = -1;
							DEF_COL_WIDTH = _preferredColWidth.ContainsKey(f_type) ? (int)_preferredColWidth[f_type] : 100;
							gridControl1.Columns[f_type].Width = DEF_COL_WIDTH;
							col_width_sum += DEF_COL_WIDTH;
							hasClientID = true;
							((CellRow)_columnManager).Cells[f_type].CellViewer = this.gStatusColHeaderHorizViewer;	//these are not alarms
							((CellRow)_slantRow).Cells[f_type].Value = ProXiUtil.GetCommonColumnName(f_type);
							((CellRow)_slantRow).Cells[f_type].BackColor = SystemColors.Control;
						}
						else if (f_type.Equals(DbConnector.ActiveAlarmIndicatorColumn))
						{
							//ACTIVE ALARM INDICATOR
							gridControl1.Columns.Add(new Column(f_type));
							gridControl1.Columns[f_type].Title = ProXiUtil.GetCommonColumnName(f_type);
							gridControl1.Columns[f_type].ForeColor = Color.Blue;
							gridControl1.Columns[f_type].Width = 22;
							gridControl1.Columns[f_type].MinWidth = 22;
							gridControl1.Columns[f_type].MaxWidth = 22;
							// The active alarm column starts sorted descending and is drawn with
							// the alarm column viewer, while its header cell uses the horizontal
							// viewer.
							gridControl1.Columns[f_type].SortDirection = SortDirection.Descending;
							col_width_sum += 22;
							((CellRow)_columnManager).Cells[f_type].CellViewer = this.gStatusColHeaderHorizViewer;
							gridControl1.Columns[f_type].CellViewer = this.gAlarmColumnViewer;
							((CellRow)_slantRow).Cells[f_type].Value = ProXiUtil.GetCommonColumnName(f_type);
							((CellRow)_slantRow).Cells[f_type].BackColor = SystemColors.Control;
						}
						else if (f_type.Equals(DbConnector.OSTypeColumn))
						{
							//OS TYPE
							gridControl1.Columns.Add(new Column(f_type));
							gridControl1.Columns[f_type].Title = ProXiUtil.GetCommonColumnName(f_type);
							gridControl1.Columns[f_type].ForeColor = Color.Black;
							// OS type and remote control columns start at 22 pixels with a
							// 22-pixel minimum but no maximum set here, and each uses its own cell
							// viewer.
							gridControl1.Columns[f_type].Width = 22;
							gridControl1.Columns[f_type].MinWidth = 22;
							col_width_sum += 22;
							((CellRow)_columnManager).Cells[f_type].CellViewer = this.gStatusColHeaderHorizViewer;	//these are not alarms
							gridControl1.Columns[f_type].CellViewer = this.gOSColumnViewer;
							((CellRow)_slantRow).Cells[f_type].Value = ProXiUtil.GetCommonColumnName(f_type);
							((CellRow)_slantRow).Cells[f_type].BackColor = SystemColors.Control;
						}
						else if (f_type.Equals(DbConnector.RemoteControlColumn))
						{
							//REMOTE CONTROL STUFF
							gridControl1.Columns.Add(new Column(f_type));
							gridControl1.Columns[f_type].Title = ProXiUtil.GetCommonColumnName(f_type);
							gridControl1.Columns[f_type].ForeColor = Color.Black;
							gridControl1.Columns[f_type].Width = 22;
							gridControl1.Columns[f_type].MinWidth = 22;
							col_width_sum += 22;
							((CellRow)_columnManager).Cells[f_type].CellViewer = this.gStatusColHeaderHorizViewer;	//these are not alarms
							gridControl1.Columns[f_type].CellViewer = this.gRemoteControlColumnViewer;
							((CellRow)_slantRow).Cells[f_type].Value = ProXiUtil.GetCommonColumnName(f_type);
							((CellRow)_slantRow).Cells[f_type].BackColor = SystemColors.Control;
						}
						else if (DbConnector.IsAlarmIndicatorColumn(f_type))
						{
							//ALARM INDICATORS
							gridControl1.Columns.Add(new Column(f_type));
							// The header string maps known alarm indicator names to display text;
							// unknown names fall back to the name without its first two
							// characters.
							string header = null;
							if (f_type.Equals(DbConnector.WanAlarmIndicatorColumn)) {
								header = "TCP Latency";
							} else if (f_type.Equals(DbConnector.LANPingAlarmIndicatorColumn)) {
								header = "C2S Latency";
							} else if (f_type.Equals(DbConnector.NetworkAlarmIndicatorColumn)) {
								header = "Connectivity";
							} else if (f_type.Equals(DbConnector.ApplicationChangeAlarmIndicatorColumn)) {
								header = "App Install";
							} else if (f_type.Equals(DbConnector.RebootAlarmIndicatorColumn)) {
								header = "Reboot";
							} else if (f_type.Equals(DbConnector.ProcessAlarmIndicatorColumn)) {
								header = "Processes";
							} else if (f_type.Equals(DbConnector.ProfileChangeAlarmIndicatorColumn)) {
								header = "Profile Change";
							} else if (f_type.Equals(DbConnector.ServiceAlarmIndicatorColumn)) {
								header = "Services";
							} else if (f_type.Equals(DbConnector.RegistryChangeAlarmIndicatorColumn)) {
								header = "Registry Change";
							} else if (f_type.Equals(DbConnector.PortAlarmIndicatorColumn)) {
								header = "Listening Ports";
							} else if (f_type.Equals(DbConnector.LogAlarmIndicatorColumn)) {
								header = "Event Log";
							} else if (f_type.Equals(DbConnector.MemoryAlarmIndicatorColumn)) {
								header = "Memory";
							} else if (f_type.Equals(DbConnector.ApplicationCrashAlarmIndicatorColumn)) {
								header = "App Crash";
							} else header = f_type.Substring(2);

							gridControl1.Columns[f_type].Title = ProXiUtil.GetCommonColumnName(f_type);
							gridControl1.Columns[f_type].Width = 22;
							gridControl1.Columns[f_type].MinWidth = 22;
							gridControl1.Columns[f_type].MaxWidth = 22;
							col_width_sum += 22;
							((CellRow)_columnManager).Cells[f_type].CellViewer = this.gStatusColHeaderViewer;
							gridControl1.Columns[f_type].CellViewer = this.gStatusViewer;
							((CellRow)_slantRow).Cells[f_type].Value = ProXiUtil.GetCommonColumnName(f_type);
							((CellRow)_slantRow).Cells[f_type].BackColor = Color.LightGreen;
						}
						else
						{
							//REGULAR FIELD
							gridControl1.Columns.Add(new Column(f_type));
							// Any string not matched above becomes a resizable text column, sized
							// the same way as the client id column.
							gridControl1.Columns[f_type].Title = ProXiUtil.GetCommonColumnName(f_type);
							gridControl1.Columns[f_type].MinWidth = 0;
							gridControl1.Columns[f_type].MaxWidth = -1;
							DEF_COL_WIDTH = _preferredColWidth.ContainsKey(f_type) ? (int)_preferredColWidth[f_type] : 100;
							gridControl1.Columns[f_type].Width = DEF_COL_WIDTH;
							col_width_sum += DEF_COL_WIDTH;
							((CellRow)_columnManager).Cells[f_type].CellViewer = this.gStatusColHeaderHorizViewer;	//these are not alarms
							((CellRow)_slantRow).Cells[f_type].Value = ProXiUtil.GetCommonColumnName(f_type);
							((CellRow)_slantRow).Cells[f_type].BackColor = SystemColors.Control;
						}
					}

					// The spacer column takes the width left after the selected columns. A grid
					// 800 wide with columns summing to 622 gives a spacer of 178; any sum over 800
					// clamps it to 0. Its empty slanted label leaves that part of the header
					// blank.
					gridControl1.Columns.Add(new Column("SPACER"));
					gridControl1.Columns["SPACER"].Title = string.Empty;
					int space = gridControl1.Width - col_width_sum;
					if (space < 0) space = 0;
					gridControl1.Columns["SPACER"].Width = space;	// take up the space
					gridControl1.Columns["SPACER"].MinWidth = 0;
					gridControl1.Columns["SPACER"].MaxWidth = -1;
					((CellRow)_slantRow).Cells["SPACER"].Value = "";
					// Client id, PX_Connectivity and update time columns are present after every
					// rebuild that has a selection. They are added after the spacer and hidden
					// when not selected.
					if(!hasClientID) {
						gridControl1.Columns.Add(new Column(DbConnector.ClientIdColumn));
						gridControl1.Columns[DbConnector.ClientIdColumn].Title = "ID [special]";
						gridControl1.Columns[DbConnector.ClientIdColumn].Visible = false;
					}
					if(!hasPX_Connectivity) {
						gridControl1.Columns.Add(new Column("PX_Connectivity"));
						gridControl1.Columns["PX_Connectivity"].Title = "PX_Connectivity [special]";
						gridControl1.Columns["PX_Connectivity"].Visible = false;
					}
					if(!hasUpdateTime) {
						gridControl1.Columns.Add(new Column(DbConnector.UpdateTimeColumn));
						gridControl1.Columns[DbConnector.UpdateTimeColumn].Title = "Update Time [special]";
						gridControl1.Columns[DbConnector.UpdateTimeColumn].Visible = false;
					}
				} else {
					// With no selection, a single visible blank column is added, and no spacer or
					// hidden columns are created.
					gridControl1.Columns.Add(new Column(" "));
					gridControl1.Columns[" "].Title = " ";
					gridControl1.Columns[" "].Visible = true;
				}
				// Merge regions are built only after every column and slanted label exists,
				// because they read slanted-row colors by column index.
				BuildMergedCellRegions();
				if(this.ENABLE_HOTTRACKING) {
					// The handlers are created once and kept in fields, so the same delegate
					// instances are removed and added again on every rebuild.
					if(this._HotTrackingEnter == null) _HotTrackingEnter = new EventHandler(cell_MouseEnter);
					if(this._HotTrackingLeave == null) _HotTrackingLeave = new EventHandler(cell_MouseLeave);
					foreach(Cell c in ((CellRow)_columnManager).Cells) {
						// Removing before adding leaves each column manager cell with one enter
						// and one leave handler, however often the header is rebuilt.
						c.MouseEnter -= _HotTrackingEnter;
						c.MouseLeave -= _HotTrackingLeave;

						c.MouseEnter += _HotTrackingEnter;
						c.MouseLeave += _HotTrackingLeave;
					}
				}
			} finally {
				// EndInit runs even when building throws, so the grid does not stay in its
				// initialization state.
				gridControl1.EndInit();
			}
			// Tooltips and grouping are built after EndInit, against the finished column set.
			BuildToolTips();
			BuildGroupBy();

		}

		/// <summary>
		/// Rows are grouped by customer only when the toolbar option is checked and the customer
		/// column exists. If the option is checked but the column is missing, all group templates
		/// are cleared; if the option is unchecked, the current templates stay as they are.
		/// </summary>
		private void BuildGroupBy() {
			try {
				gridControl1.BeginInit();
				if(groupByCustomerCheckTool.Checked) {
					if(gridControl1.Columns.IndexOf(DbConnector.CustomerColumn)>=0) {
						//group
						Xceed.Grid.Group group;
						group = new Xceed.Grid.Group();
						group.GroupBy = DbConnector.CustomerColumn;
						group.HeaderRows.Add(new GroupManagerRow());
						// Clearing before adding leaves exactly one group template, so repeated
						// rebuilds never stack customer groups.
						gridControl1.GroupTemplates.Clear();
						gridControl1.GroupTemplates.Add(group);
					} else {
						gridControl1.GroupTemplates.Clear();
					}
				}
			} finally {
				gridControl1.EndInit();
			}
		}

		/// <summary>
		/// Active is a property of the whole toolTip1 component, so switching it affects every
		/// control that uses that tooltip.
		/// </summary>
		public void ShowGridToolTip(GridControl grid,string tip,bool visible) {
			toolTip1.Active = visible;
			toolTip1.SetToolTip(grid,tip);
		}

		public bool RefreshGrid(bool rebuild) {
			// Passes false as the second flag of the two-argument overload.
			return RefreshGrid(rebuild, false);
		}

		/// <summary>
		/// Finds the column manager cell for the sender's field, looks up its label in fixed header
		/// row 1, and lightens that label with ControlPaint.LightLight. This relies on fixed header
		/// rows 1 and 2 being the slanted label row and the merged cell row; with any other layout
		/// a cast throws, and the catch only prints the error.
		/// </summary>
		private void cell_MouseEnter(object sender, System.EventArgs e) {
			try {
				ColumnManagerCell cell;
				if(sender is ColumnManagerCell) cell = (ColumnManagerCell)sender;
				else if(sender is Cell) {
					// Any other cell is mapped to the column manager cell with the same field
					// name.
					string fieldname = ((Cell)sender).FieldName;
					cell = (ColumnManagerCell)((CellRow)_columnManager).Cells[fieldname];
				}
				else return;
				string crKey = (sender as Cell).FieldName;
				Rectangle crRect = ((cell).ParentRow).RectangleToClient((cell).RectangleToScreen((cell).ClientRectangle));
				SlantLabelRow colgroupRow = (SlantLabelRow)gridControl1.FixedHeaderRows[1];
				MergedCellRow mergedRow = (MergedCellRow)gridControl1.FixedHeaderRows[2];
				SlantLabelCell slantingCell = (SlantLabelCell)colgroupRow.Cells[cell.FieldName];
				Cell mergedRowCell = null;
				lock(gCellPrevColorHash) {
					// The original color is saved only when no entry exists yet, so a second enter
					// without a leave does not store an already lightened color as the one to
					// restore.
					if(slantingCell!=null && !gCellPrevColorHash.ContainsKey(crKey)) {
						gCellPrevColorHash[crKey] = slantingCell.BackColor;
						slantingCell.BackColor = ControlPaint.LightLight(slantingCell.BackColor);
						if(mergedRowCell!=null) mergedRowCell.BackColor = ControlPaint.LightLight(mergedRowCell.BackColor);
					}
				}
			} catch (Exception ex) {
				ProXiUtil.Print(ex);
			}
		}

		/// <summary>
		/// Reverses cell_MouseEnter by restoring the slanted label's saved color, looked up by
		/// field name.
		/// </summary>
		private void cell_MouseLeave(object sender, System.EventArgs e) {
			try {
				ColumnManagerCell cell;
				if(sender is ColumnManagerCell) cell = (ColumnManagerCell)sender;
				else if(sender is Cell) {
					string fieldname = ((Cell)sender).FieldName;
					cell = (ColumnManagerCell)((CellRow)_columnManager).Cells[fieldname];
				}
				else return;
				string crKey = (sender as Cell).FieldName;
				Rectangle crRect = ((cell).ParentRow).RectangleToClient((cell).RectangleToScreen((cell).ClientRectangle));
				SlantLabelRow colgroupRow = (SlantLabelRow)gridControl1.FixedHeaderRows[1];
				MergedCellRow mergedRow = (MergedCellRow)gridControl1.FixedHeaderRows[2];
				SlantLabelCell slantingCell = (SlantLabelCell)colgroupRow.Cells[cell.FieldName];
				Cell mergedRowCell = null;
				lock(gCellPrevColorHash) {
					if(slantingCell!=null && gCellPrevColorHash.ContainsKey(crKey))
					{
						slantingCell.BackColor = (Color)gCellPrevColorHash[crKey];
					}
					if(mergedRowCell!=null && gCellPrevColorHash.ContainsKey(crKey))
					{
						mergedRowCell.BackColor = (Color)gCellPrevColorHash[crKey];
					}
					// The entry is removed even when nothing was restored, so the next enter saves
					// a fresh original color.
					gCellPrevColorHash.Remove(crKey);
				}
			} catch (Exception ex) {
				ProXiUtil.Print(ex);
			}
		}



		/// <summary>
		/// A run of adjacent columns with the same label is written out when a column with a
		/// different label is reached. Its first cell gets the label, black centered text and that
		/// column's slanted-label color, and spans colIndex minus the run's start. For labels A, A,
		/// B, the third column closes a region at cell 0 spanning 2 cells.
		/// </summary>
		private void BuildMergedCellRegions() {
			try {
				_mergedCellRow.MergeRegions.Clear();
				int currentMergeBegin = -1;
				int colIndex = 0;
				// Starting with an empty label and a start of -1 means the first column only opens
				// a run; nothing is written until the label changes.
				string currentMergeLabel = "";
				Color currentMergeColor = Color.LightGray;

				// Insert Merge Segments
				foreach (Column col in gridControl1.Columns)
				{
					string fieldname = col.FieldName;

					// A null label never equals the current one, so each column without a label
					// starts its own run.
					string mergeLabel = GetCurrentMergeLabel(fieldname);
					// skip if we're still in the same region
					if (mergeLabel != null && mergeLabel.Equals(currentMergeLabel))
					{
						// skip to the next segment
					}
					else {
						//Create Merge Region for the Previous Segment we ended on.
						if (!(currentMergeBegin < 0))
						{
							((CellRow)_mergedCellRow).Cells[currentMergeBegin].Value = currentMergeLabel;
							((CellRow)_mergedCellRow).Cells[currentMergeBegin].ForeColor = Color.Black;
							((CellRow)_mergedCellRow).Cells[currentMergeBegin].BackColor = currentMergeColor;
							((CellRow)_mergedCellRow).Cells[currentMergeBegin].HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
							_mergedCellRow.MergeRegions.Add(new MergeRegion(((CellRow)_mergedCellRow).Cells[currentMergeBegin], (colIndex-currentMergeBegin)));
						}

						currentMergeBegin = colIndex;	//start a new Region
						currentMergeLabel = mergeLabel; //set the new label
						// The region's color comes from the slanted row cell at the same index,
						// matching the green, blue or control color set for the run's first
						// column.
						currentMergeColor = ((CellRow)_slantRow).Cells[colIndex].BackColor;	//get the color for the current cell
					}
					colIndex++;
				}
			} catch (Exception ex) {
				// Errors are printed and swallowed, and any regions already added stay in place.
				ProXiUtil.Print(ex);
			}
		}

		/// <summary>
		/// Returns the label of the merged header group a column id belongs to, or null when it
		/// belongs to none.
		/// </summary>
		private string GetCurrentMergeLabel(string colID){

			// "!ic" must be tested before "!i", because every "!ic" id also starts with "!i".
			if (colID.StartsWith("!ic"))	//!ic (extension indicator)
			{
				return "Extensions";
			}
			else if (colID.StartsWith("!i"))
			{
				// Other "!i" ids are sorted by their subsystem type into the network or the system
				// monitor group.
				SubsystemType type = SubsystemData.GetTypeFromGridColumn( colID );

				if( SubsystemData.IsNetworkType( type ) )
					return "Network Monitors";
				else return "System Monitors";
			}
			else if (colID.StartsWith("!s"))	//!s (subsystem indicator)
			{
				// Subsystem indicators get no group.
				return null;
			}
			else if (colID.Length > 2 && colID.StartsWith("!@"))	//!@ (subsystem monitor)
			{
				// Four- and five-part ids are both grouped by their third part. Other part counts
				// fall through to the field check, which fails for "!@" ids, and end with null.
				string[] typesplit = colID.Split('@');

				if (typesplit.Length == 4) {
					return typesplit[2];
				} else if (typesplit.Length == 5) {
					return typesplit[2];
				}
			}
			if (colID.Length > 2 && colID.StartsWith("$@"))	//$@ (field)
			{
				string f_id = colID;

				string[] typesplit = colID.Split('@');

				// Same rule as in BuildGridHeader: a five-part field is grouped by its last part,
				// otherwise by the whole string.
				if (typesplit.Length == 5) {
					f_id = typesplit[4];
				}

				return f_id;

			}
			// Plain fields, the spacer and the hidden special columns get no label.
			return null;
		}

		#endregion
	}
}

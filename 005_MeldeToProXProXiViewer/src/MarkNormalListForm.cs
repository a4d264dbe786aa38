/*
 * Shows the blackout entries returned by the ProXiConnector in a read-only, multi-select grid, one
 * row per entry. The constructor caches the alarm subsystem descriptions, then BuildForm adds a
 * "Remove" context menu, InitGrid wires the date viewer and double-click handling, and
 * LoadBlackouts fills the grid. The _blackouts array and the grid's data rows are linked by
 * position: a selected row's index in DataRows is used directly as an index into _blackouts.
 * Double-clicking a single row opens MarkNormalForm for that entry, and removing entries asks for
 * confirmation, deletes each one through the connector, then reloads.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Xceed.Grid;
using Xceed.Grid.Collections;
using MeldeTo.ProX.Common.Data;

namespace MeldeTo.ProX.ProXiViewer
{
	public class MarkNormalListForm : System.Windows.Forms.Form
	{
		private Xceed.Grid.GridControl scheduleGridControl;
		private Xceed.Grid.Column column1;
		private Xceed.Grid.Column column2;
		private Xceed.Grid.Column column3;
		private Xceed.Grid.Column column4;
		private Xceed.Grid.Column column5;
		private Xceed.Grid.DataRow dataRowTemplate1;
		private Xceed.Grid.DataCell celldataRowTemplate1column1;
		private Xceed.Grid.DataCell celldataRowTemplate1column2;
		private Xceed.Grid.DataCell celldataRowTemplate1column3;
		private Xceed.Grid.DataCell celldataRowTemplate1column4;
		private Xceed.Grid.DataCell celldataRowTemplate1column5;
		private Xceed.Grid.ColumnManagerRow columnManagerRow1;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column1;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column2;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column3;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column4;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column5;
		private Xceed.SmartUI.Controls.ToolBar.SmartToolBar smartToolBar1;
		private Xceed.SmartUI.Controls.ToolBar.MenuTool menuTool1;
		private Xceed.Grid.Column column6;
		private Xceed.Grid.DataCell celldataRowTemplate1column6;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column6;
		private Xceed.Grid.Column column7;
		private Xceed.Grid.DataCell celldataRowTemplate1column7;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column7;
		private Xceed.Grid.Column column8;
		private Xceed.Grid.DataCell celldataRowTemplate1column8;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column8;
		private Xceed.Grid.Column column9;
		private Xceed.Grid.DataCell celldataRowTemplate1column9;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column9;
		private Xceed.Editors.WinButton helpButton;

		/// <summary>
		/// Connector used to fetch and remove blackouts and to look up computer names; it is also
		/// handed to MarkNormalForm.
		/// </summary>
		private ProXiConnector _pc;

		/// <summary>
		/// Replaced on every LoadBlackouts; entry i is the one shown in the i-th data row added to
		/// the grid.
		/// </summary>
		private MeldeTo.ProX.Common.Data.BlackoutData[] _blackouts;

		/// <summary>
		/// Disposes the designer container only on an explicit Dispose, not from the finalizer.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MarkNormalListForm));
			this.scheduleGridControl = new Xceed.Grid.GridControl();
			this.column1 = new Xceed.Grid.Column();
			this.column2 = new Xceed.Grid.Column();
			this.column3 = new Xceed.Grid.Column();
			this.column4 = new Xceed.Grid.Column();
			this.column5 = new Xceed.Grid.Column();
			this.column6 = new Xceed.Grid.Column();
			this.column7 = new Xceed.Grid.Column();
			this.column8 = new Xceed.Grid.Column();
			this.column9 = new Xceed.Grid.Column();
			this.dataRowTemplate1 = new Xceed.Grid.DataRow();
			this.celldataRowTemplate1column1 = new Xceed.Grid.DataCell();
			this.celldataRowTemplate1column2 = new Xceed.Grid.DataCell();
			this.celldataRowTemplate1column3 = new Xceed.Grid.DataCell();
			this.celldataRowTemplate1column4 = new Xceed.Grid.DataCell();
			this.celldataRowTemplate1column5 = new Xceed.Grid.DataCell();
			this.celldataRowTemplate1column6 = new Xceed.Grid.DataCell();
			this.celldataRowTemplate1column7 = new Xceed.Grid.DataCell();
			this.celldataRowTemplate1column8 = new Xceed.Grid.DataCell();
			this.celldataRowTemplate1column9 = new Xceed.Grid.DataCell();
			this.columnManagerRow1 = new Xceed.Grid.ColumnManagerRow();
			this.cellcolumnManagerRow1column1 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column2 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column3 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column4 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column5 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column6 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column7 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column8 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column9 = new Xceed.Grid.ColumnManagerCell();
			this.smartToolBar1 = new Xceed.SmartUI.Controls.ToolBar.SmartToolBar(this.components);
			this.menuTool1 = new Xceed.SmartUI.Controls.ToolBar.MenuTool("Tasks");
			this.helpButton = new Xceed.Editors.WinButton();
			((System.ComponentModel.ISupportInitialize)(this.scheduleGridControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.smartToolBar1)).BeginInit();
			this.SuspendLayout();
			// 
			// scheduleGridControl
			// 
			this.scheduleGridControl.Columns.Add(this.column1);
			this.scheduleGridControl.Columns.Add(this.column2);
			this.scheduleGridControl.Columns.Add(this.column3);
			this.scheduleGridControl.Columns.Add(this.column4);
			this.scheduleGridControl.Columns.Add(this.column5);
			this.scheduleGridControl.Columns.Add(this.column6);
			this.scheduleGridControl.Columns.Add(this.column7);
			this.scheduleGridControl.Columns.Add(this.column8);
			this.scheduleGridControl.Columns.Add(this.column9);
			this.scheduleGridControl.DataRowTemplate = this.dataRowTemplate1;
			this.scheduleGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.scheduleGridControl.FixedHeaderRows.Add(this.columnManagerRow1);
			this.scheduleGridControl.Location = new System.Drawing.Point(0, 26);
			this.scheduleGridControl.Name = "scheduleGridControl";
			this.scheduleGridControl.ReadOnly = true;
			this.scheduleGridControl.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.scheduleGridControl.Size = new System.Drawing.Size(863, 397);
			this.scheduleGridControl.SortedColumns.AddRange(new Xceed.Grid.Column[] {
																						this.column5});
			this.scheduleGridControl.TabIndex = 3;
			// 
			// column1
			// 
			this.column1.SortDirection = Xceed.Grid.SortDirection.None;
			this.column1.Visible = false;
			this.column1.VisibleIndex = 0;
			this.column1.Width = 52;
			this.column1.Initialize("clientid", typeof(string));
			// 
			// column2
			// 
			this.column2.SortDirection = Xceed.Grid.SortDirection.None;
			this.column2.VisibleIndex = 3;
			this.column2.Width = 111;
			this.column2.Initialize("Alarm Type", typeof(string));
			// 
			// column3
			// 
			this.column3.SortDirection = Xceed.Grid.SortDirection.None;
			this.column3.VisibleIndex = 4;
			this.column3.Width = 145;
			this.column3.Initialize("Alarm Object", typeof(string));
			// 
			// column4
			// 
			this.column4.SortDirection = Xceed.Grid.SortDirection.None;
			this.column4.VisibleIndex = 5;
			this.column4.Width = 156;
			this.column4.Initialize("Reference Time", typeof(string));
			// 
			// column5
			// 
			this.column5.SortDirection = Xceed.Grid.SortDirection.Descending;
			this.column5.VisibleIndex = 2;
			this.column5.Width = 135;
			this.column5.Initialize("Computer", typeof(string));
			// 
			// column6
			// 
			this.column6.VisibleIndex = 6;
			this.column6.Width = 72;
			this.column6.Initialize("Before (min)", typeof(string));
			// 
			// column7
			// 
			this.column7.VisibleIndex = 7;
			this.column7.Width = 70;
			this.column7.Initialize("After (min)", typeof(string));
			// 
			// column8
			// 
			this.column8.VisibleIndex = 8;
			this.column8.Width = 73;
			this.column8.Initialize("Repeats", typeof(string));
			// 
			// column9
			// 
			this.column9.VisibleIndex = 1;
			this.column9.Width = 67;
			this.column9.Initialize("ID", typeof(string));
			// 
			// dataRowTemplate1
			// 
			this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column1);
			this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column2);
			this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column3);
			this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column4);
			this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column5);
			this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column6);
			this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column7);
			this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column8);
			this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column9);
			this.celldataRowTemplate1column1.Initialize("clientid");
			this.celldataRowTemplate1column2.Initialize("Alarm Type");
			this.celldataRowTemplate1column3.Initialize("Alarm Object");
			this.celldataRowTemplate1column4.Initialize("Reference Time");
			this.celldataRowTemplate1column5.Initialize("Computer");
			this.celldataRowTemplate1column6.Initialize("Before (min)");
			this.celldataRowTemplate1column7.Initialize("After (min)");
			this.celldataRowTemplate1column8.Initialize("Repeats");
			this.celldataRowTemplate1column9.Initialize("ID");
			// 
			// columnManagerRow1
			// 
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column1);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column2);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column3);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column4);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column5);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column6);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column7);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column8);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column9);
			this.cellcolumnManagerRow1column1.Initialize("clientid");
			this.cellcolumnManagerRow1column2.Initialize("Alarm Type");
			this.cellcolumnManagerRow1column3.Initialize("Alarm Object");
			this.cellcolumnManagerRow1column4.Initialize("Reference Time");
			this.cellcolumnManagerRow1column5.Initialize("Computer");
			this.cellcolumnManagerRow1column6.Initialize("Before (min)");
			this.cellcolumnManagerRow1column7.Initialize("After (min)");
			this.cellcolumnManagerRow1column8.Initialize("Repeats");
			this.cellcolumnManagerRow1column9.Initialize("ID");
			// 
			// smartToolBar1
			// 
			this.smartToolBar1.Location = new System.Drawing.Point(0, 0);
			this.smartToolBar1.Name = "smartToolBar1";
			this.smartToolBar1.Size = new System.Drawing.Size(863, 26);
			this.smartToolBar1.TabIndex = 2;
			this.smartToolBar1.Text = "smartToolBar1";
			this.smartToolBar1.UIStyle = Xceed.SmartUI.UIStyle.UIStyle.Office2003;
			// 
			// menuTool1
			// 
			this.menuTool1.Text = "Tasks";
			// 
			// helpButton
			// 
			this.helpButton.ButtonType = new Xceed.Editors.ButtonType(Xceed.Editors.ButtonBackgroundImageType.Sunken, Xceed.Editors.ButtonImageType.Help);
			this.helpButton.Location = new System.Drawing.Point(828, 1);
			this.helpButton.Name = "helpButton";
			this.helpButton.Size = new System.Drawing.Size(25, 23);
			this.helpButton.TabIndex = 10;
			this.helpButton.Click += new System.EventHandler(this.helpButton_Click);
			// 
			// MarkNormalListForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(863, 423);
			this.Controls.Add(this.helpButton);
			this.Controls.Add(this.scheduleGridControl);
			this.Controls.Add(this.smartToolBar1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "MarkNormalListForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Marked as Normal";
			((System.ComponentModel.ISupportInitialize)(this.scheduleGridControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.smartToolBar1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		/// <summary>
		/// Maps a subsystem label to its SubsystemDescription, holding alarm subsystems only; a
		/// later description with the same label overwrites an earlier one.
		/// </summary>
		Hashtable _subSystemDescriptions = new Hashtable();
		/// <summary>
		/// One viewer instance shared by every cell of the "Reference Time" column.
		/// </summary>
		private DateViewer gDateViewer = new DateViewer();

		/// <summary>
		/// The descriptions must be filled before BuildForm, because LoadBlackouts uses them
		/// through GetSubsystemDescription.
		/// </summary>
		public MarkNormalListForm(ProXiConnector pc)
		{
			InitializeComponent();
			_pc = pc;

			//Add subsystems based on subsystem descriptions
			foreach (SubsystemDescription s in SubsystemName.GetSubsystemDescriptions())
			{
				if (!s.IsAlarm)
				{
					continue;
				}
				String sType = s.Label;
				_subSystemDescriptions[sType] = s;
			}

			BuildForm();
			ProXiUtil.ModifyFormTitle(this, pc);
		}

		/// <summary>
		/// Linear search over the cached descriptions for a matching Type; a non-alarm or unknown
		/// type falls through to "&lt;not specified&gt;".
		/// </summary>
		public string GetSubsystemDescription(SubsystemType subsystem)
		{
			foreach (String key in _subSystemDescriptions.Keys)
			{
				SubsystemDescription desc = (SubsystemDescription)_subSystemDescriptions[key];
				if (desc.Type == subsystem) return desc.Label;
			}
			return "<not specified>";
		}

		/// <summary>
		/// Any Period other than the four listed, for example an unset value, is shown as "N/A".
		/// </summary>
		public String GetPeriodString(Period period)
		{
			if (period.Equals(Period.Daily)) return "Daily";
			else if (period.Equals(Period.Weekly)) return "Weekly";
			else if (period.Equals(Period.Monthly)) return "Monthly";
			else if (period.Equals(Period.Yearly)) return "Yearly";
			else return "N/A";
		}

		protected void BuildForm()
		{
			ContextMenu mnu = new ContextMenu();
			mnu.MenuItems.Add("Remove", new System.EventHandler(this.popupGrid));
			scheduleGridControl.ContextMenu = mnu;

			// The grid is set up before it is filled.
			InitGrid();
			LoadBlackouts();
		}

		public void InitGrid()
		{
			// LoadBlackouts stores this column as a UTC file-time count written as a string, and
			// the DateViewer is used to display it.
			scheduleGridControl.Columns["Reference Time"].CellViewer = gDateViewer;

			scheduleGridControl.BeginInit();
			// Handlers are attached to the template's cells, so they are attached before
			// LoadBlackouts adds any rows.
			foreach (DataCell cell in scheduleGridControl.DataRowTemplate.Cells)
			{
				cell.DoubleClick +=new EventHandler(scheduleGridControl_DoubleClick);
				
			}
			scheduleGridControl.EndInit();
		}

		private void scheduleGridControl_DoubleClick(object sender, EventArgs e)
		{		
			SelectedRowList rowList = scheduleGridControl.SelectedRows;
			// Only an exact single selection opens the editor; zero or several selected rows are
			// ignored.
			if (rowList.Count != 1) return;
			int index = -1;
			// A selected row that is not a DataRow leaves index at -1, so nothing opens.
			if (rowList[0] is DataRow)
			{
				index = scheduleGridControl.DataRows.IndexOf((DataRow)rowList[0]);
			}
			if (index >= 0)
			{
				MarkNormalForm form = new MarkNormalForm(this, _pc, _blackouts[index]);
				form.ShowDialog(this);
			}
		}

		/// <summary>
		/// The menu item's text picks the action, so it must match the "Remove" label added in
		/// BuildForm.
		/// </summary>
		private void popupGrid(Object sender, System.EventArgs e)
		{
			MenuItem item = (MenuItem)sender;
			string itemName = item.Text;
			if (itemName == "Remove")
			{
				RemoveTask();
			}
		}

		protected void RemoveTask()
		{
			SelectedRowList rowList = scheduleGridControl.SelectedRows;
			// With nothing selected, the method returns without asking.
			if (rowList.Count <= 0) return;
			
			// The entries are gathered before the prompt, while the row indices still match the
			// current _blackouts.
			ArrayList blackoutList = new ArrayList();
			foreach (Row row in rowList)
			{
				if (row is DataRow)
				{
					int index = scheduleGridControl.DataRows.IndexOf((DataRow)row);
					BlackoutData blackout = _blackouts[index];
					blackoutList.Add(blackout);
				}
			}

			// Button2 makes Cancel the default, so pressing Enter does not delete anything.
			DialogResult result = MessageBox.Show(this, "Remove the selected marked as normal entries? This action cannot be undone.", 
				"Remove Marked as Normal Entry", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
			if (result.Equals(DialogResult.OK))
			{
				foreach(Object item in blackoutList)
				{
					BlackoutData blackout = (BlackoutData) item;
					_pc.RemoveBlackout(blackout);
				}
				// The grid is reloaded once, after every selected entry has been removed.
				LoadBlackouts();
			}
		}

		public void LoadBlackouts()
		{
			_blackouts = _pc.GetBlackouts();

			//Grab blackout
			if (UserManager.ViewIsLimited())
			{
				ArrayList array = new ArrayList();

				foreach (BlackoutData blackout in _blackouts)
				{
					if (UserManager.CanViewSystem(blackout.ClientId))
						array.Add(blackout);    //add it to the list
				}

				_blackouts = null;
				_blackouts = new BlackoutData[array.Count];

				int i = 0;

				foreach (Object item in array)
				{
					BlackoutData blackout = (BlackoutData)item;
					_blackouts[i] = blackout;
					i++;
				}
			}
			

			// A ClientId missing from this lookup yields null, leaving the Computer cell empty.
			Hashtable clientLookup = _pc.GetClientIdtoClientNameLookup();
			// The old rows are cleared so that row positions match the new array.
			scheduleGridControl.DataRows.Clear();

			try
			{
				scheduleGridControl.BeginInit();

				foreach (BlackoutData blackout in _blackouts)
				{
					DataRow row = scheduleGridControl.DataRows.AddNew();

					row.Cells["ID"].Value = "" + blackout.BlackoutId;
					String strClientId = blackout.ClientId;
					row.Cells["clientid"].Value = strClientId;
					row.Cells["Computer"].Value = (String)clientLookup[strClientId];
					row.Cells["Alarm Type"].Value = GetSubsystemDescription(blackout.Type);
					row.Cells["Alarm Object"].Value = blackout.Name;
					DateTime cellDate = blackout.ReferenceTime;
					// A ReferenceTime before the year 1601 makes ToFileTimeUtc throw, which is
					// reported by the catch below.
					row.Cells["Reference Time"].Value = "" + cellDate.ToFileTimeUtc();
					row.Cells["Before (min)"].Value = "" + blackout.Before;
					row.Cells["After (min)"].Value = "" + blackout.After;
					row.Cells["Repeats"].Value = GetPeriodString(blackout.Period);

					row.EndEdit();
				}
			}
			catch (Exception ex)
			{
				// On an error, filling stops; rows added so far stay in the grid, while _blackouts
				// still holds every entry.
				ProXiUtil.ErrorDialog(this, "Error Loading Scheduled Tasks", "An error was encounter while loading scheduled tasks: " + ex);
			}
			finally
			{
				// Runs on both success and failure, so the BeginInit above is always matched.
				scheduleGridControl.EndInit();
			}
		}

		private void helpButton_Click(object sender, System.EventArgs e)
		{
			// The help viewer is a shared instance, and this call only points it at this form's
			// help file.
			HelpViewerForm viewer = HelpViewerForm.GetInstance();
			viewer.ShowHelp(@"help\viewmarkedasnormal.rtf");
		}
	}
}

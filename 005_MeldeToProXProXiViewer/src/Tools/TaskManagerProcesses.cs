/*
 * User control that shows the processes of one robot in a grid and lets the user end the selected
 * one. The constructor reads the robot ID from the connector's grid data for the given client,
 * along with the current user's credentials. StartCollecting covers the grid with a loading panel
 * until the first update and starts a thread running a ThreadRunner for this control. CollectData
 * polls the connector in a loop and passes each result to UpdateGridContents, which moves itself
 * onto the UI thread and rebuilds the rows. StopCollecting ends the loop by changing the shared
 * generation counter.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using System.Globalization;
using MeldeTo.ProX.Common.Db;
using MeldeTo.ProX.ProXiViewer.Threading;

namespace MeldeTo.ProX.ProXiViewer.Tools
{
	public class TaskManagerProcesses : System.Windows.Forms.UserControl, ICollector
	{
		private Xceed.Grid.GridControl processesGridControl;
		/// <summary>
		/// False until a grid update finishes; while false, StartCollecting shows the loading
		/// panel. StopCollecting sets it back to false so the next start shows the panel again.
		/// </summary>
		private bool initialized = false;
		private LoadingPanel loadingPanel = new LoadingPanel();

		/// <summary>
		/// Stop token for the polling loop: each loop keeps the value it started with and exits
		/// once this differs. It is volatile so the background thread sees increments made on
		/// another thread.
		/// </summary>
		private volatile int generation = 0;

		private ProXiConnector _pc = null;

		public string RobotId
		{
			get { return robotId; }
			set { robotId = value; }
		}
		public string Username
		{
			get { return username; }
			set { username = value; }
		}
		public string Password
		{
			get { return password; }
			set { password = value; }
		}

		private string robotId = null;
		private string username = null;
		private string password = null;
		private Xceed.Grid.Column column1;
		private Xceed.Grid.Column column2;
		private Xceed.Grid.Column column5;
		private Xceed.Grid.Column column10;
		private Xceed.Grid.DataRow dataRowTemplate1;
		private Xceed.Grid.DataCell celldataRowTemplate1column1;
		private Xceed.Grid.DataCell celldataRowTemplate1column2;
		private Xceed.Grid.DataCell celldataRowTemplate1column5;
		private Xceed.Grid.DataCell celldataRowTemplate1column10;
		private Xceed.Grid.ColumnManagerRow columnManagerRow1;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column1;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column2;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column5;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column10;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Panel panelBottom;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel panel1;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Robot ID and credentials are read once here; CollectData and the End Process button both
		/// use these values, which the public properties can replace.
		/// </summary>
		public TaskManagerProcesses(ProXiConnector pc, string clientID)
		{
			InitializeComponent();

			_pc = pc;
			robotId = _pc.GetGridData(clientID, DbConnector.FmitRobotIDColumn);
			username = _pc.GetUser().FmitUserId;
			password = _pc.GetUser().FmitPassword;



		}


		#region ICollector Members

		public void StartCollecting()
		{
			// Initialization
			if (!initialized)
			{
				processesGridControl.Visible = false;

				loadingPanel.Dock = DockStyle.Fill;
				loadingPanel.Location = new Point(0, 0);
				loadingPanel.Size = new Size(Width, Height);
				Controls.Add(loadingPanel);

				loadingPanel.BringToFront();
				loadingPanel.Visible = true;
			}

			// Each call starts a new thread, so a call after StopCollecting starts a fresh loop
			// that captures the new generation value.
			ThreadRunner tr = new ThreadRunner(this);
			Thread t = new Thread(new ThreadStart(tr.Execute));
			t.Start();

		}


		delegate void UpdateGridContentsCallback(Hashtable values);
		/// <summary>
		/// Called from the polling thread; values maps a process key to a Hashtable holding string
		/// entries NAME, OWNER, CPU and MEM.
		/// </summary>
		public void UpdateGridContents(Hashtable values)
		{
			Xceed.Grid.DataRow selectedRow = null;
			try
			{
				if (processesGridControl.InvokeRequired)
				{
					UpdateGridContentsCallback ugc = new UpdateGridContentsCallback(UpdateGridContents);
					// Invoke runs this same method on the UI thread with the same values and
					// blocks until it returns.
					processesGridControl.Invoke(ugc, new object[] { values });
				}
				else
				{
					if (processesGridControl == null)
					{
						return;
					}

					if (processesGridControl.DataRows == null)
					{
						return;
					}

					// The key of the selected row is saved before the rows are cleared so the same
					// process can be reselected after the rebuild; the grid allows at most one
					// selected row.
					string selectedKey = string.Empty;
					for (int i = 0; i < processesGridControl.DataRows.Count; i++)
					{
						Xceed.Grid.Row row = processesGridControl.DataRows[i];
						if (row.IsSelected)
						{
							selectedKey = (string)((Xceed.Grid.CellRow)row).Cells["ImageName"].Tag;
						}

					}

					processesGridControl.DataRows.Clear();

					try
					{
						processesGridControl.BeginInit();
						foreach (string key in values.Keys)
						{
							Hashtable row = (Hashtable)values[key];

							string imageName = (string)row["NAME"];
							string user = (string)row["OWNER"];
							string cpu = (string)row["CPU"];
							string memUsage = (string)row["MEM"];;

							// The process key is stored in the ImageName cell's Tag; both the
							// selection restore and the End Process button read it from there.
							Xceed.Grid.DataRow dataRow = processesGridControl.DataRows.AddNew();

							((Xceed.Grid.CellRow)dataRow).Cells["ImageName"].Value = imageName;
							((Xceed.Grid.CellRow)dataRow).Cells["ImageName"].Tag = key;
							((Xceed.Grid.CellRow)dataRow).Cells["UserName"].Value = user;
							// An unparsable or null value leaves 0, e.g. "12.5" gives 12.5 and
							// "n/a" gives 0. The parse uses the invariant culture.
							double cpuPercent = 0;
							Double.TryParse(cpu, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out cpuPercent);
							((Xceed.Grid.CellRow)dataRow).Cells["CPU"].Value = cpuPercent;
							double memKilobytes = 0;
							Double.TryParse(memUsage, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out memKilobytes);
							((Xceed.Grid.CellRow)dataRow).Cells["MemUsage"].Value = memKilobytes;
							dataRow.CanBeSelected = true;
							dataRow.CanBeCurrent = true;


							((Xceed.Grid.CellRow)dataRow).EndEdit();

							if (key == selectedKey)
							{
								selectedRow = dataRow;
							}
						}
					}
					catch (Exception e)
					{
						// A bad row, such as a non-string value that makes a cast throw, stops the
						// rebuild and leaves the rows added so far; the finally block still ends
						// the update and shows the grid.
						ProXiUtil.ErrorDialog(this, "Error Loading Processes", "An error was encounter while loading processes: " + e);
					}
					finally
					{
						processesGridControl.EndInit();

						if (selectedRow != null)
						{
							processesGridControl.SelectedRows.ResetTo(selectedRow);
							processesGridControl.CurrentRow = selectedRow;
							processesGridControl.CurrentRow.BringIntoView();
						}

						// Set even after a failure, so the loading panel is hidden once any update
						// attempt completes.
						initialized = true;

						processesGridControl.Visible = true;
						loadingPanel.Visible = false;
					}
				}
			}

			catch (Exception e)
			{
				Console.WriteLine(e);
			}


		}

		/// <summary>
		/// Fetches every 5000 ms until StopCollecting moves the generation on. A failed fetch is followed by
		/// the same 5-second wait before retrying.
		/// </summary>
		public void CollectData()
		{
			int myGeneration = generation;
			while(myGeneration == generation)
			{
				try
				{
					Hashtable dataPackage = _pc.GetRobotProcesses(robotId, username, password);	
					UpdateGridContents(dataPackage);
				}
				catch (Exception)
				{
					// The message appears on the loading panel, which is only visible before the
					// first grid update.
					loadingPanel.SetLabelText("Communication Error.  Retrying....");
				}
				Thread.Sleep(5000);
			}
		}

		/// <summary>
		/// The loop notices the stop only after its current fetch and sleep, so it can run up to
		/// about 5 seconds longer.
		/// </summary>
		public void StopCollecting()
		{
			generation++;
			initialized = false;
		}

		#endregion

		private void processesGridControl_SelectedRowsChanged(object sender, System.EventArgs e)
		{
			if (sender == processesGridControl)
			{
				// The button starts disabled in the designer and is enabled by the first
				// selection; nothing here disables it again.
				button1.Enabled = true;
			}
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			if (processesGridControl.SelectedRows.Count > 0 && processesGridControl.SelectedRows[0] is Xceed.Grid.CellRow)
			{
				Xceed.Grid.CellRow currCellRow = (Xceed.Grid.CellRow)processesGridControl.SelectedRows[0];	
				
				// Cells[0] is the ImageName cell because it is the first cell added to the row
				// template, and its Tag holds the process key.
				string imageNameKey = (string)currCellRow.Cells[0].Tag;

				_pc.KillRobotProcess(RobotId, Username, Password, imageNameKey);
			}	
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Columns show Image Name, User Name, CPU and Mem Usage in that order. Rows sort by CPU
		/// descending, so the busiest process is listed first, and the grid is read-only with
		/// single-row selection.
		/// </summary>
		private void InitializeComponent()
		{
			this.processesGridControl = new Xceed.Grid.GridControl();
			this.column1 = new Xceed.Grid.Column();
			this.column2 = new Xceed.Grid.Column();
			this.column5 = new Xceed.Grid.Column();
			this.column10 = new Xceed.Grid.Column();
			this.dataRowTemplate1 = new Xceed.Grid.DataRow();
			this.celldataRowTemplate1column1 = new Xceed.Grid.DataCell();
			this.celldataRowTemplate1column2 = new Xceed.Grid.DataCell();
			this.celldataRowTemplate1column5 = new Xceed.Grid.DataCell();
			this.celldataRowTemplate1column10 = new Xceed.Grid.DataCell();
			this.columnManagerRow1 = new Xceed.Grid.ColumnManagerRow();
			this.cellcolumnManagerRow1column1 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column2 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column5 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column10 = new Xceed.Grid.ColumnManagerCell();
			this.button1 = new System.Windows.Forms.Button();
			this.panelBottom = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel1 = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.processesGridControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).BeginInit();
			this.panelBottom.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// processesGridControl
			// 
			this.processesGridControl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.processesGridControl.Columns.Add(this.column1);
			this.processesGridControl.Columns.Add(this.column2);
			this.processesGridControl.Columns.Add(this.column5);
			this.processesGridControl.Columns.Add(this.column10);
			this.processesGridControl.DataRowTemplate = this.dataRowTemplate1;
			this.processesGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.processesGridControl.FixedHeaderRows.Add(this.columnManagerRow1);
			this.processesGridControl.GridLineColor = System.Drawing.Color.Transparent;
			this.processesGridControl.Location = new System.Drawing.Point(0, 0);
			this.processesGridControl.Name = "processesGridControl";
			this.processesGridControl.ReadOnly = true;
			this.processesGridControl.SelectionMode = System.Windows.Forms.SelectionMode.One;
			this.processesGridControl.Size = new System.Drawing.Size(918, 565);
			this.processesGridControl.SortedColumns.AddRange(new Xceed.Grid.Column[] {
				this.column5});
			this.processesGridControl.TabIndex = 4;
			this.processesGridControl.SelectedRowsChanged += new System.EventHandler(this.processesGridControl_SelectedRowsChanged);
			// 
			// column1
			// 
			this.column1.SortDirection = Xceed.Grid.SortDirection.None;
			this.column1.Title = "Image Name";
			this.column1.VisibleIndex = 0;
			this.column1.Width = 187;
			this.column1.Initialize("ImageName", typeof(string));
			// 
			// column2
			// 
			this.column2.SortDirection = Xceed.Grid.SortDirection.None;
			this.column2.Title = "Mem Usage";
			this.column2.VisibleIndex = 3;
			this.column2.Width = 110;
			this.column2.Initialize("MemUsage", typeof(double));
			// 
			// column5
			// 
			this.column5.SortDirection = Xceed.Grid.SortDirection.Descending;
			this.column5.Title = "CPU";
			this.column5.VisibleIndex = 2;
			this.column5.Width = 99;
			this.column5.Initialize("CPU", typeof(double));
			// 
			// column10
			// 
			this.column10.SortDirection = Xceed.Grid.SortDirection.None;
			this.column10.Title = "User Name";
			this.column10.VisibleIndex = 1;
			this.column10.Width = 167;
			this.column10.Initialize("UserName", typeof(string));
			// 
			// dataRowTemplate1
			// 
			this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column1);
			this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column2);
			this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column5);
			this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column10);
			this.celldataRowTemplate1column1.Initialize("ImageName");
			this.celldataRowTemplate1column2.Initialize("MemUsage");
			this.celldataRowTemplate1column5.Initialize("CPU");
			this.celldataRowTemplate1column10.Initialize("UserName");
			// 
			// columnManagerRow1
			// 
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column1);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column2);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column5);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column10);
			this.cellcolumnManagerRow1column1.AccessibleName = "ImageName";
			this.cellcolumnManagerRow1column1.Initialize("ImageName");
			this.cellcolumnManagerRow1column2.AccessibleName = "MemUsage";
			this.cellcolumnManagerRow1column2.Initialize("MemUsage");
			this.cellcolumnManagerRow1column5.AccessibleName = "CPU";
			this.cellcolumnManagerRow1column5.Initialize("CPU");
			this.cellcolumnManagerRow1column10.AccessibleName = "UserName";
			this.cellcolumnManagerRow1column10.Initialize("UserName");
			// 
			// button1
			// 
			this.button1.Enabled = false;
			this.button1.Location = new System.Drawing.Point(3, 10);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(93, 27);
			this.button1.TabIndex = 5;
			this.button1.Text = "End Process";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// panelBottom
			// 
			this.panelBottom.Controls.Add(this.panel2);
			this.panelBottom.Controls.Add(this.panel1);
			this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelBottom.Location = new System.Drawing.Point(0, 565);
			this.panelBottom.Name = "panelBottom";
			this.panelBottom.Size = new System.Drawing.Size(918, 46);
			this.panelBottom.TabIndex = 6;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.button1);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel2.Location = new System.Drawing.Point(27, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(200, 46);
			this.panel2.TabIndex = 7;
			// 
			// panel1
			// 
			this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(27, 46);
			this.panel1.TabIndex = 6;
			// 
			// TaskManagerProcesses
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.processesGridControl);
			this.Controls.Add(this.panelBottom);
			this.Name = "TaskManagerProcesses";
			this.Size = new System.Drawing.Size(918, 611);
			((System.ComponentModel.ISupportInitialize)(this.processesGridControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).EndInit();
			this.panelBottom.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}

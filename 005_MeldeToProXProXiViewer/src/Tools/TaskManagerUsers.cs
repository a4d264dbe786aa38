/*
 * A WinForms user control lists the sessions of one robot in a grid, refreshes them every five
 * seconds from a worker thread, and resets the selected session on request. The constructor
 * resolves the robot ID from grid data for the client and takes the credentials from the
 * connector's current user. StartCollecting shows a loading panel until the first data arrives and
 * starts a thread on a ThreadRunner built from this control. CollectData polls the robot users and
 * passes each result to UpdateGridContents, which rebuilds the grid on the UI thread.
 * StopCollecting ends any running poll loop.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Grid;
using MeldeTo.ProX.ProXiViewer.Threading;

namespace MeldeTo.ProX.ProXiViewer.Tools
{
	//====================================================================
	/// <summary>
	/// TaskManagerUsers provides task manager functionality
	/// </summary>
	public class TaskManagerUsers : System.Windows.Forms.UserControl, ICollector
	{
		private Xceed.Grid.GridControl usersGridControl;
		private Xceed.Grid.Column column1;
		private Xceed.Grid.Column column5;
		private Xceed.Grid.Column column10;
		private Xceed.Grid.DataRow dataRowTemplate1;
		private Xceed.Grid.DataCell celldataRowTemplate1column1;
		private Xceed.Grid.DataCell celldataRowTemplate1column5;
		private Xceed.Grid.DataCell celldataRowTemplate1column10;
		private Xceed.Grid.ColumnManagerRow columnManagerRow1;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column1;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column5;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column10;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Panel panelBottom;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel panel1;
	
		/// <summary>
		/// False until the first grid rebuild finishes, and false again after StopCollecting, so
		/// the loading panel is shown only before data is present.
		/// </summary>
		private bool initialized = false;
		private LoadingPanel loadingPanel = new LoadingPanel();
		
		/// <summary>
		/// Each CollectData loop captures this value and runs only while it is unchanged; for
		/// example, a loop that captured 3 exits once StopCollecting raises it to 4.
		/// </summary>
		private volatile int generation = 0 ;
		private ProXiConnector _pc = null ;
		private string robotId = null ;
		public string RobotId
		{
			get{ return robotId ; }
			set{ robotId = value ; }
		}
		private string username = null ;
		public string Username
		{
			get{ return username ; }
			set{ username = value ; }
		}
		private string password = null ;
		public string Password
		{
			get{ return password ; }
			set{ password = value ; }
		}
		
		private System.ComponentModel.IContainer components = null;

		//================================================================
		/// <summary>
		/// TaskManagerUsers constructor
		/// </summary>
		/// <param name="pc"></param>
		/// <param name="clientID"></param>
		public TaskManagerUsers(ProXiConnector pc, string clientID)
		{
			InitializeComponent();
			
			_pc = pc ;
			
			//--- robot ID ---//
			robotId = this._pc.GetGridData( clientID, MeldeTo.ProX.Common.Db.DbConnector.FmitRobotIDColumn );
			
			//--- username ---//
			username = this._pc.GetUser().FmitUserId;
			
			//--- password ---//
			password = this._pc.GetUser().FmitPassword;
		}
				
		#region ICollector Members
		//================================================================
		/// <summary>
		/// StartCollecting
		/// </summary>
		public void StartCollecting()
		{
			// On a first start or after a stop, the loading panel covers the whole control and the
			// grid stays hidden until UpdateGridContents completes.
			if ( !initialized )
			{
				this.usersGridControl.Visible = false ;
				
				this.loadingPanel.Dock = DockStyle.Fill ;
				this.loadingPanel.Location = new Point(0, 0);
				this.loadingPanel.Size = new Size( this.Width, this.Height );
				this.Controls.Add(this.loadingPanel);				
				this.loadingPanel.BringToFront();
				this.loadingPanel.Visible = true ;
			}
			
			ThreadRunner runner = new ThreadRunner(this);
			System.Threading.Thread t = new System.Threading.Thread(new System.Threading.ThreadStart(runner.Execute));
			t.Start();
			
			return ;
		}
		
		//================================================================
		/// <summary>
		/// UpdateGridContents
		/// </summary>
		/// <param name="values"></param>
		delegate void UpdateGridContentsCallback(Hashtable values);
		public void UpdateGridContents(Hashtable values)
		{
			//--- marshal the call to the UI thread ---//
			if (this.usersGridControl.InvokeRequired)
			{
				// Invoke blocks the calling worker thread until the UI-thread call returns, so one
				// poll's rebuild finishes before the next poll starts.
				usersGridControl.Invoke(new UpdateGridContentsCallback(this.UpdateGridContents),	new object[]{ values});
				
				return ;
			}

			try
			{
				// A missing grid or row collection, or any exception while checking them, leaves
				// the grid unchanged.
				if ( this.usersGridControl == null || this.usersGridControl.DataRows == null ) return ;
			}
			catch ( Exception ex)
			{
				return ;
			}
			
			//--- retrieve the selected row ---//
			DataRow oSelectedRow = null ;
			// The selected session is kept as a string so it can be matched against the incoming
			// keys after the rows are cleared.
			string selectedSessionID = string.Empty ;
			for ( int i = 0 ; i < this.usersGridControl.DataRows.Count; i++ )
			{
				Xceed.Grid.Row row = this.usersGridControl.DataRows[i] ;
				if ( row.IsSelected )
				{
					Xceed.Grid.CellRow cells = (Xceed.Grid.CellRow) row ;
					selectedSessionID = Convert.ToString( cells.Cells["SessionID"].Value ) ;
				}
			}
				
			//--- remove the items from the grid ---//
			this.usersGridControl.DataRows.Clear();
			
			//--- reset the grid with new values ---//
			DataRow r ;
			try
			{
				this.usersGridControl.BeginInit();
				// The keys of values are session IDs as strings, and each entry is a Hashtable
				// with USERNAME and STATUS entries. A key such as "42" is stored as 42, and a key
				// that does not parse is stored as 0.
				foreach (string pid in values.Keys)
				{
					Hashtable value = (Hashtable) values[pid];
					string user = (string) value["USERNAME"] ;
					string status = (string) value["STATUS"] ;					
					
					r = this.usersGridControl.DataRows.AddNew() ;
					r.Cells["UserName"].Value = user ;
					r.Cells["Status"].Value = status ;
					
					int i = 0 ;
					int.TryParse( pid, out i ) ;
					r.Cells["SessionID"].Value = i ;
					r.CanBeSelected = true ;
					r.CanBeCurrent = true ;					
					r.EndEdit() ;		
					
					// The comparison uses string keys, so "42" matches a previously selected cell
					// holding 42, but "042" would not.
					if ( pid == selectedSessionID )
					{
						oSelectedRow = r ;
					}
				}
			}
			catch ( Exception sqlEx )
			{
				// Rows added before the exception remain in the grid.
				ProXiUtil.ErrorDialog( this, "Error Loading Processes", "An error was encounter while loading processes: " + sqlEx ) ;
			}
			finally
			{
				// This block runs even after an error, so the grid is always shown again, the
				// loading panel hidden and the earlier selection restored when its session is
				// still present.
				this.usersGridControl.EndInit() ;
				
				if (oSelectedRow!=null)
				{
					usersGridControl.SelectedRows.ResetTo(oSelectedRow);
					usersGridControl.CurrentRow = oSelectedRow ;
					usersGridControl.CurrentRow.BringIntoView() ;
				}			
			
				this.initialized = true ;
				
				this.usersGridControl.Visible = true ;
				this.loadingPanel.Visible = false ;
			}
			
			return ;
		}
		
		//================================================================
		public void CollectData()
		{
			int myGeneration = this.generation ;
			while (myGeneration == this.generation)
			{
				try
				{
					// Any exception from fetching or displaying the data only changes the loading
					// panel text, and the loop retries after the sleep.
					Hashtable rtnStuct = _pc.GetRobotUsers(robotId, username, password);
					this.UpdateGridContents( rtnStuct );
				}
				catch (Exception exp)
				{
					this.loadingPanel.SetLabelText("Communication Error.  Retrying....");
				}				
				
				// Because of this 5000 ms wait, a loop keeps running for up to five seconds after
				// StopCollecting before it sees the new generation.
				System.Threading.Thread.Sleep(5000);
			}
			
			return ;
		}
		
		//================================================================
		public void StopCollecting()
		{	
			this.generation++ ;
			this.initialized = false ;
			
			return ;
		}
		#endregion	
		
		//================================================================
		private void usersGridControl_SelectedRowsChanged(object sender, System.EventArgs e)
		{
			if (sender == this.usersGridControl)
			{
				// This control never disables the reset button again once a selection has enabled
				// it.
				this.button1.Enabled = true ;
			}
		}
		
		//================================================================
		private void button1_Click_1(object sender, System.EventArgs e)
		{
			if ( this.usersGridControl.SelectedRows.Count > 0 && this.usersGridControl.SelectedRows[0] is Xceed.Grid.CellRow )
			{
				Xceed.Grid.CellRow r = (Xceed.Grid.CellRow) this.usersGridControl.SelectedRows[0];
				// Cell 0 is the SessionID cell, because the row template adds that cell first.
				string sessionId = Convert.ToString( r.Cells[0].Value ) ;
				
				//--- reset the session ---//
				_pc.ResetRobotUserSession( this.RobotId, this.Username, this.Password, sessionId );
			}
		}
		
		//================================================================
		// Clean up any resources being used.
		//================================================================
		protected override void Dispose( bool disposing )
		{
			// Components are released only on an explicit dispose, not during finalization.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			
			base.Dispose( disposing );
		}
		
		#region Component Designer generated code
		//================================================================
		// Required method for Designer support - do not modify
		// the contents of this method with the code editor.
		//================================================================
		private void InitializeComponent()
		{
			this.usersGridControl = new Xceed.Grid.GridControl();
			this.column1 = new Xceed.Grid.Column();
			this.column5 = new Xceed.Grid.Column();
			this.column10 = new Xceed.Grid.Column();
			this.dataRowTemplate1 = new Xceed.Grid.DataRow();
			this.celldataRowTemplate1column1 = new Xceed.Grid.DataCell();
			this.celldataRowTemplate1column5 = new Xceed.Grid.DataCell();
			this.celldataRowTemplate1column10 = new Xceed.Grid.DataCell();
			this.columnManagerRow1 = new Xceed.Grid.ColumnManagerRow();
			this.cellcolumnManagerRow1column1 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column5 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column10 = new Xceed.Grid.ColumnManagerCell();
			this.button1 = new System.Windows.Forms.Button();
			this.panelBottom = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel1 = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.usersGridControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).BeginInit();
			this.panelBottom.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// usersGridControl
			// 
			this.usersGridControl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.usersGridControl.Columns.Add(this.column1);
			this.usersGridControl.Columns.Add(this.column5);
			this.usersGridControl.Columns.Add(this.column10);
			this.usersGridControl.DataRowTemplate = this.dataRowTemplate1;
			this.usersGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.usersGridControl.FixedHeaderRows.Add(this.columnManagerRow1);
			this.usersGridControl.GridLineColor = System.Drawing.Color.Transparent;
			this.usersGridControl.Location = new System.Drawing.Point(0, 0);
			this.usersGridControl.Name = "usersGridControl";
			this.usersGridControl.ReadOnly = true;
			this.usersGridControl.SelectionMode = System.Windows.Forms.SelectionMode.One;
			this.usersGridControl.Size = new System.Drawing.Size(834, 537);
			this.usersGridControl.SortedColumns.AddRange(new Xceed.Grid.Column[] {
            this.column5});
			this.usersGridControl.TabIndex = 5;
			this.usersGridControl.SelectedRowsChanged += new System.EventHandler(this.usersGridControl_SelectedRowsChanged);
			// 
			// column1
			// 
			this.column1.SortDirection = Xceed.Grid.SortDirection.None;
			this.column1.Title = "Session ID";
			this.column1.VisibleIndex = 0;
			this.column1.Width = 108;
			this.column1.Initialize("SessionID", typeof(int));
			// 
			// column5
			// 
			this.column5.SortDirection = Xceed.Grid.SortDirection.Descending;
			this.column5.Title = "Status";
			this.column5.VisibleIndex = 2;
			this.column5.Width = 124;
			this.column5.Initialize("Status", typeof(string));
			// 
			// column10
			// 
			this.column10.SortDirection = Xceed.Grid.SortDirection.None;
			this.column10.Title = "User Name";
			this.column10.VisibleIndex = 1;
			this.column10.Width = 260;
			this.column10.Initialize("UserName", typeof(string));
			// 
			// dataRowTemplate1
			// 
			this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column1);
			this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column5);
			this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column10);
			this.celldataRowTemplate1column1.Initialize("SessionID");
			this.celldataRowTemplate1column5.Initialize("Status");
			this.celldataRowTemplate1column10.Initialize("UserName");
			// 
			// columnManagerRow1
			// 
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column1);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column5);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column10);
			this.cellcolumnManagerRow1column1.AccessibleName = "ImageName";
			this.cellcolumnManagerRow1column1.Initialize("SessionID");
			this.cellcolumnManagerRow1column5.AccessibleName = "CPU";
			this.cellcolumnManagerRow1column5.Initialize("Status");
			this.cellcolumnManagerRow1column10.AccessibleName = "UserName";
			this.cellcolumnManagerRow1column10.Initialize("UserName");
			// 
			// button1
			// 
			this.button1.Enabled = false;
			this.button1.Location = new System.Drawing.Point(6, 10);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(126, 27);
			this.button1.TabIndex = 6;
			this.button1.Text = "Reset User Session";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click_1);
			// 
			// panelBottom
			// 
			this.panelBottom.Controls.Add(this.panel2);
			this.panelBottom.Controls.Add(this.panel1);
			this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelBottom.Location = new System.Drawing.Point(0, 537);
			this.panelBottom.Name = "panelBottom";
			this.panelBottom.Size = new System.Drawing.Size(834, 46);
			this.panelBottom.TabIndex = 7;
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
			// TaskManagerUsers
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.usersGridControl);
			this.Controls.Add(this.panelBottom);
			this.Name = "TaskManagerUsers";
			this.Size = new System.Drawing.Size(834, 583);
			((System.ComponentModel.ISupportInitialize)(this.usersGridControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).EndInit();
			this.panelBottom.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}

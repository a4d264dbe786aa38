/*
 * Shows the applications installed on a set of devices side by side, one grid column per profile
 * and one row per application name, with cells tinted by version. The constructor removes
 * duplicate device ids, can look up a golden server for the first device, fills the golden server
 * dropdown and then calls LoadData and LoadGrid. LoadData fetches profiles into pdata and puts the
 * golden server profile first when the snapshot box is checked. LoadGrid rebuilds every column and
 * row from pdata and applies the hotfix and differences filters. The filter checkboxes only
 * rebuild the grid, while the golden server controls also fetch the data again, and they do so
 * only once _loaded is set.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using Xceed.Grid;
using Xceed.Editors;
using MeldeTo.ProX.Common.Data;
using MeldeTo.Util;
using MeldeTo.ProX.ProXiViewer.Widgets;

namespace MeldeTo.ProX.ProXiViewer
{
	public class AppCompareForm : System.Windows.Forms.Form
	{
		private Xceed.Grid.GridControl gridControl1;
		private Xceed.Grid.ColumnManagerRow columnManagerRow1;
		private Xceed.Grid.DataRow dataRowTemplate1;

		private ProXiConnector _pc;
		private ArrayList _devices;
		private ProfileData[] pdata;
		private System.Windows.Forms.Panel topPanel;
		private System.Windows.Forms.CheckBox diffOnlyCheckBox;
		private System.Windows.Forms.CheckBox hotFixOnlyCheckBox;
		private System.Windows.Forms.CheckBox goldenServerCheckBox;
		private Xceed.Editors.WinButton copyWinButton;
		private System.Windows.Forms.ComboBox goldenServerComboBox;
		private System.Windows.Forms.LinkLabel linkLabel1;
		private Hashtable _clientID2Name;
		private Hashtable _clientID2CustomerID;
		/// <summary>
		/// Set only at the end of the constructor, so the control events raised while the form is
		/// being filled do not reload anything.
		/// </summary>
		private bool _loaded = false;
		/// <summary>
		/// Client id of the golden server profile, whose column is shaded gold; the golden server
		/// handlers clear it so that LoadData looks it up again.
		/// </summary>
		private string _goldenServer = null;

		private System.ComponentModel.Container components = null;

		public AppCompareForm(ProXiConnector pc, ArrayList devices, bool goldenServer)
		{
			InitializeComponent();
			_pc = pc;
			_clientID2Name = _pc.GetClientIdtoClientNameLookup();
			_clientID2CustomerID = _pc.GetClientIdtoCustomerLookup();

			// Repeated device ids are dropped so that each device is asked for only once.
			_devices = new ArrayList();
			foreach (string device in devices)
			{
				if (!_devices.Contains(device))
					_devices.Add(device);
			}

			if (goldenServer)
			{
				// Setting Checked here raises CheckedChanged, but _loaded is still false, so the
				// handler does nothing.
				goldenServerCheckBox.Checked = true;
				goldenServerComboBox.Enabled = true;
				if (_devices.Count > 0)
				{
					string deviceid = (string)_devices[0];
					try
					{
						_goldenServer = _pc.GetGoldenServer(deviceid);
					}
					catch (Exception ex)
					{
                        ProXiUtil.ErrorDialog(this, "Error Locating Golden Server for: " + deviceid, ex);
					}
				}
			}

			try
			{
				LoadGoldenServerDropDown();
			}
			catch (Exception ex)
			{
                ProXiUtil.ErrorDialog(this, "Error Loading Golden Server List", ex);
			}

			try
			{
				LoadData();
				LoadGrid();
			}
			catch (Exception ex)
			{
                ProXiUtil.ErrorDialog(this, "Error Loading Application Compare Form", ex);
			}

			_loaded = true;

            ProXiUtil.ModifyFormTitle(this, pc);
		}

		#region LoadGoldenServerDropDown

		private void LoadGoldenServerDropDown()
		{
			try
			{
				// Errors here are only printed, so a failed lookup leaves the list empty without
				// showing a dialog.
				string[] goldenServers = _pc.GetGoldenServerIds(_pc.GetUser().CustomerId);
				if (goldenServers.Length > 0)
					goldenServerComboBox.Items.AddRange(goldenServers);
				if (_goldenServer != null)
				{
					int index = goldenServerComboBox.Items.IndexOf(_goldenServer);
					if (index >= 0)
					{
						goldenServerComboBox.SelectedIndex = index;
					}
					else
					{
						// A golden server that is missing from the list is added so it can still
						// be selected; because the box is Sorted, Add returns its sorted position.
						index = goldenServerComboBox.Items.Add(_goldenServer);
						goldenServerComboBox.SelectedIndex = index;
					}
				}
			}
			catch (Exception ex)
			{
                ProXiUtil.Print(ex);
			}
		}
		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if (components != null) 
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AppCompareForm));
            this.gridControl1 = new Xceed.Grid.GridControl();
            this.dataRowTemplate1 = new Xceed.Grid.DataRow();
            this.columnManagerRow1 = new Xceed.Grid.ColumnManagerRow();
            this.topPanel = new System.Windows.Forms.Panel();
            this.goldenServerComboBox = new System.Windows.Forms.ComboBox();
            this.copyWinButton = new Xceed.Editors.WinButton();
            this.goldenServerCheckBox = new System.Windows.Forms.CheckBox();
            this.hotFixOnlyCheckBox = new System.Windows.Forms.CheckBox();
            this.diffOnlyCheckBox = new System.Windows.Forms.CheckBox();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).BeginInit();
            this.topPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridControl1
            // 
            this.gridControl1.DataRowTemplate = this.dataRowTemplate1;
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl1.FixedHeaderRows.Add(this.columnManagerRow1);
            this.gridControl1.Location = new System.Drawing.Point(0, 37);
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Size = new System.Drawing.Size(778, 560);
            this.gridControl1.TabIndex = 0;
            // 
            // topPanel
            // 
            this.topPanel.Controls.Add(this.linkLabel1);
            this.topPanel.Controls.Add(this.goldenServerComboBox);
            this.topPanel.Controls.Add(this.copyWinButton);
            this.topPanel.Controls.Add(this.goldenServerCheckBox);
            this.topPanel.Controls.Add(this.hotFixOnlyCheckBox);
            this.topPanel.Controls.Add(this.diffOnlyCheckBox);
            this.topPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.topPanel.Location = new System.Drawing.Point(0, 0);
            this.topPanel.Name = "topPanel";
            this.topPanel.Size = new System.Drawing.Size(778, 37);
            this.topPanel.TabIndex = 1;
            // 
            // goldenServerComboBox
            // 
            this.goldenServerComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.goldenServerComboBox.Enabled = false;
            this.goldenServerComboBox.FormattingEnabled = true;
            this.goldenServerComboBox.Location = new System.Drawing.Point(381, 8);
            this.goldenServerComboBox.Name = "goldenServerComboBox";
            this.goldenServerComboBox.Size = new System.Drawing.Size(260, 21);
            this.goldenServerComboBox.Sorted = true;
            this.goldenServerComboBox.TabIndex = 23;
            this.goldenServerComboBox.SelectedIndexChanged += new System.EventHandler(this.goldenServerComboBox_SelectedIndexChanged);
            // 
            // copyWinButton
            // 
            this.copyWinButton.ButtonType = new Xceed.Editors.ButtonType(Xceed.Editors.ButtonBackgroundImageType.Hand, Xceed.Editors.ButtonImageType.Copy);
            this.copyWinButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.copyWinButton.Location = new System.Drawing.Point(647, 6);
            this.copyWinButton.Margins = new Xceed.Editors.Margins(5, 0, 0, 0);
            this.copyWinButton.Name = "copyWinButton";
            this.copyWinButton.Size = new System.Drawing.Size(71, 23);
            this.copyWinButton.TabIndex = 3;
            this.copyWinButton.Text = "Copy";
            this.copyWinButton.Click += new System.EventHandler(this.copyWinButton_Click);
            // 
            // goldenServerCheckBox
            // 
            this.goldenServerCheckBox.AutoSize = true;
            this.goldenServerCheckBox.Location = new System.Drawing.Point(281, 10);
            this.goldenServerCheckBox.Name = "goldenServerCheckBox";
            this.goldenServerCheckBox.Size = new System.Drawing.Size(103, 17);
            this.goldenServerCheckBox.TabIndex = 2;
            this.goldenServerCheckBox.Text = "Profile Snapshot";
            this.goldenServerCheckBox.UseVisualStyleBackColor = true;
            this.goldenServerCheckBox.CheckedChanged += new System.EventHandler(this.goldenServerCheckBox_CheckedChanged);
            // 
            // hotFixOnlyCheckBox
            // 
            this.hotFixOnlyCheckBox.AutoSize = true;
            this.hotFixOnlyCheckBox.Location = new System.Drawing.Point(134, 10);
            this.hotFixOnlyCheckBox.Name = "hotFixOnlyCheckBox";
            this.hotFixOnlyCheckBox.Size = new System.Drawing.Size(135, 17);
            this.hotFixOnlyCheckBox.TabIndex = 1;
            this.hotFixOnlyCheckBox.Text = "Windows Hotfixes Only";
            this.hotFixOnlyCheckBox.UseVisualStyleBackColor = true;
            this.hotFixOnlyCheckBox.CheckedChanged += new System.EventHandler(this.hotFixOnlyCheckBox_CheckedChanged);
            // 
            // diffOnlyCheckBox
            // 
            this.diffOnlyCheckBox.AutoSize = true;
            this.diffOnlyCheckBox.Location = new System.Drawing.Point(12, 10);
            this.diffOnlyCheckBox.Name = "diffOnlyCheckBox";
            this.diffOnlyCheckBox.Size = new System.Drawing.Size(104, 17);
            this.diffOnlyCheckBox.TabIndex = 0;
            this.diffOnlyCheckBox.Text = "Differences Only";
            this.diffOnlyCheckBox.UseVisualStyleBackColor = true;
            this.diffOnlyCheckBox.CheckedChanged += new System.EventHandler(this.diffOnlyCheckBox_CheckedChanged);
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new System.Drawing.Point(737, 11);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(29, 13);
            this.linkLabel1.TabIndex = 36;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "Help";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // AppCompareForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(778, 597);
            this.Controls.Add(this.gridControl1);
            this.Controls.Add(this.topPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "AppCompareForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Application Compare...";
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).EndInit();
            this.topPanel.ResumeLayout(false);
            this.topPanel.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion

		protected void LoadData()
		{
			ArrayList devices = new ArrayList();
			ProfileData golden = null;
			// A selection in the dropdown takes priority; when nothing is selected, the golden
			// server of the first device is used, and a null or empty result adds no golden
			// column.
			if (goldenServerCheckBox.Checked)
			{
				if (_devices.Count > 0)
				{
					string deviceid = (string)_devices[0];
					if (goldenServerComboBox.SelectedIndex < 0)
					{
						_goldenServer = _pc.GetGoldenServer(deviceid);
					}
					else
					{
						_goldenServer = (string)goldenServerComboBox.Items[goldenServerComboBox.SelectedIndex];
					}

					if (_goldenServer != null && !_goldenServer.Equals(string.Empty))
					{
						GoldenServerData gdata = _pc.GetGoldenServerData(_goldenServer);
						if (gdata != null)
						{
							golden = new ProfileData(gdata);
						}
					}
				}
			}

			foreach (string device in _devices)
			{
				devices.Add(device);
			}

			ProfileData[] tempdata = _pc.GetProfile(devices);

			if (golden == null)
				pdata = tempdata;
			else
			{
				// The golden profile goes first, so three device profiles become four entries with
				// golden at index 0, and its versions set the base colors of rows it introduces.
				pdata = new ProfileData[tempdata.Length + 1];
				pdata[0] = golden;
				Array.Copy(tempdata, 0, pdata, 1, tempdata.Length);
			}
		}

		protected void LoadGrid()
		{
			// setup grid columns
			gridControl1.Columns.Clear();

			// keep this column so we can sort on application names
			gridControl1.Columns.Add(new Xceed.Grid.Column("attrib"));
            // Sorting ascending on this column keeps the rows in application name order, whatever
            // order they were added in.
            gridControl1.Columns["attrib"].Title = " ";
			gridControl1.Columns["attrib"].Width = 200;
			gridControl1.Columns["attrib"].MinWidth = 0;
			gridControl1.Columns["attrib"].MaxWidth = -1;
			gridControl1.Columns["attrib"].BackColor = Color.LightGray;
			gridControl1.Columns["attrib"].SortDirection = SortDirection.Ascending;

			// Each column is keyed by client id and titled "customer-name". With a customer id C1
			// and no known name, the title is "C1-" followed by the client id.
			for (int i=0;i<pdata.Length;i++)
			{
				string clientid = pdata[i].ClientId;
				gridControl1.Columns.Add(new Xceed.Grid.Column(clientid));
				string title = "";
				if (_clientID2CustomerID.ContainsKey(clientid))
					title = (string)_clientID2CustomerID[clientid] + "-";

				if (_clientID2Name.ContainsKey(clientid))
					title += (string )_clientID2Name[clientid];
				else
					title += clientid;

				gridControl1.Columns[clientid].Title = title;
				gridControl1.Columns[clientid].Width = 150;
				gridControl1.Columns[clientid].MinWidth = 0;
				gridControl1.Columns[clientid].MaxWidth = -1;

				if (clientid.Equals(_goldenServer))
					gridControl1.Columns[clientid].BackColor = Color.Gold;
			}

			// build list of applications (hotfixes) names and versions per client
			Hashtable clientid2apps = new Hashtable();
			// Maps each client id to its application table, whose keys are application names.
			for (int i=0;i<pdata.Length;i++)
			{
				clientid2apps[pdata[i].ClientId] = pdata[i].GetApplications();
			}


			// setup grid rows
			// we use a hashtable as it is much faster than gridControl.DataRow.Find which for some reason is
			// excruciatingly slow
			// track application names so we don't repeat. as each client will have it's own hashtable
			gridControl1.DataRows.Clear();
			Hashtable appnames = new Hashtable();
			ColorUtil cutil = new ColorUtil();

			// Profiles are walked in pdata order, and appnames makes each name a single row,
			// created on the first profile that has it. The name is recorded before filtering, so
			// a filtered name is never considered again for a later profile.
			for (int i=0;i<pdata.Length;i++)
			{
				IEnumerator appkeysEnumerator = ((Hashtable)clientid2apps[pdata[i].ClientId]).Keys.GetEnumerator();

				// Wrapping the work in finally makes sure EndInit pairs with BeginInit even if
				// building a row throws.
				try
				{
					gridControl1.BeginInit();

					while (appkeysEnumerator.MoveNext())
					{
						string appname = (string)appkeysEnumerator.Current;

						if (appnames.ContainsKey(appname))
							continue;

						// track application name
						appnames[appname] = 1;

						// filter out unwanted
						if (hotFixOnlyCheckBox.Checked)
						{
							// Names count as hotfixes if they contain any of these three
							// fragments.
							if (!appname.Contains("Hotfix") && !appname.Contains("Security Update for Windows") && !appname.Contains("(KB"))
								continue;
						}

						// filter out unwanted
						if (diffOnlyCheckBox.Checked)
						{
							string appver = pdata[i].GetApplicationVersion(appname);
							bool write = i > 0;
							// A name is first met on the earliest client in pdata that has it, so
							// clients before i lack it and the row is always written when i is above zero.
							// A row is written as soon as one later client lacks the name or has
							// another version; if all later clients match, the row is skipped as
							// identical.
							for (int k=i+1;k<pdata.Length;k++)
							{
								string appverk = pdata[k].GetApplicationVersion(appname);

								// make sure we compare even apps that may not be installed on a client
								if (!((Hashtable)clientid2apps[pdata[k].ClientId]).ContainsKey(appname))
									appverk = null;

								if (appverk == null || !appverk.Equals(appver))
								{
									write = true;
									break;

								}
							}

							// needed to catch cases where only one server had the application installed
							if (i+1 == pdata.Length)
							{
								write = true;
							}

							if (!write)
							{
								continue;
							}
						}

						DataRow row = gridControl1.DataRows.AddNew();
						row.Cells["attrib"].Value = appname;
						// The version on the profile that introduced the row; cells with the same
						// version take that profile's color.
						string curval = pdata[i].GetApplicationVersion(appname);

						// we record version number to highlight them group based on different versions
						Hashtable subver = new Hashtable();
						// Colors are grouped by version. For example, if profiles 0 to 2 hold
						// "1.0", "2.0" and "2.0" on a row from profile 0, cell 0 gets color 0,
						// cell 1 gets color 1 and records "2.0", and cell 2 reuses color 1. Cells
						// with the application missing are white.
						for (int j=0;j<pdata.Length;j++)
						{
							string clientid = pdata[j].ClientId;
							string val = pdata[j].GetApplicationVersion(appname);
							// The cell shows whatever GetApplicationVersion returns, even when the
							// application is missing and val is then treated as null for coloring.
							row.Cells[clientid].Value = val;

							// make sure we compare even apps that may not be installed on a client
							if (!((Hashtable)clientid2apps[pdata[j].ClientId]).ContainsKey(appname))
								val = null;

							// if same as current use current color
							if (val != null && curval != null && val.Equals(curval))
								row.Cells[clientid].BackColor = cutil.GetLightStandardColor(i);
							else 
							{
								if (val != null)
								{

									// if we haven't assigned this version a color assign it next color
									if (subver.ContainsKey(val))
									{
										row.Cells[clientid].BackColor = (Color)subver[val];


									}
									else
									{
										row.Cells[clientid].BackColor = cutil.GetLightStandardColor(j);
										if (val != null)
											subver[val] = cutil.GetLightStandardColor(j);
									}
								}
								else
									row.Cells[clientid].BackColor = Color.White;
						
							}
						}
						// Commits the row that AddNew started editing.
						row.EndEdit();
					}
				}
				finally
				{
					gridControl1.EndInit();
				}
			}
		}

		#region Event Handlers

		/// <summary>
		/// Filter changes reuse the pdata already loaded and do not fetch again.
		/// </summary>
		private void diffOnlyCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			LoadGrid();
			gridControl1.Refresh();
		}

		private void hotFixOnlyCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			LoadGrid();
			gridControl1.Refresh();
		}

		/// <summary>
		/// Clearing _goldenServer means the gold column disappears when the box is unchecked, and
		/// the golden server is looked up again when it is checked.
		/// </summary>
		private void goldenServerCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			if (_loaded)
			{
				goldenServerComboBox.Enabled = goldenServerCheckBox.Checked;

				_goldenServer = null;

				LoadData();
				LoadGrid();
				gridControl1.Refresh();
			}
		}

		private void copyWinButton_Click(object sender, System.EventArgs e)
		{
			// Copies the grid to the clipboard as CSV text.
			string csv = ProXiUtil.GetCSVFromGrid(gridControl1);
			Clipboard.SetDataObject(csv);
		}

		private void helpButton_Click(object sender, System.EventArgs e)
		{
			HelpViewerForm hvf = HelpViewerForm.GetInstance();
			hvf.ShowHelp("help\\appcompare.txt");
		}

		/// <summary>
		/// Selecting another golden server fetches profiles again so that the new golden profile
		/// takes index 0.
		/// </summary>
		private void goldenServerComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (_loaded)
			{
				_goldenServer = null;

				LoadData();
				LoadGrid();
				gridControl1.Refresh();
			}
		}

		#endregion

		private void linkLabel1_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// Opens the online help page for this form in the shared help window.
			HelpForm helpForm = HelpForm.GetInstance();
			helpForm.ShowHelp(this, "http://help.example/olhelp/Analysis%20Tools/appcompare.html");
		}
	}
}

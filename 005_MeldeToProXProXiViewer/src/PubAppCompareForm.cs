/*
 * Shows which published applications each selected device lists, side by side in a grid, with an
 * optional profile-snapshot (golden server) column placed first. The constructor removes duplicate
 * devices, finds the golden server for the first device if asked, fills the snapshot dropdown,
 * then calls LoadData and LoadGrid. LoadData fills pdata and LoadGrid reads it, so LoadData must
 * run first whenever the device set or snapshot changes. The event handlers then rebuild the grid,
 * refetching first when the snapshot changes. _loaded keeps those handlers idle until the
 * constructor has finished.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using MeldeTo.ProX.Common.Data;
using MeldeTo.Util;
using MeldeTo.ProX.ProXiViewer.Widgets;

namespace MeldeTo.ProX.ProXiViewer
{
	/// <summary>
	/// Orders strings by numeric value, largest first: "10" against "9.5" gives -1, so "10" sorts
	/// first. A value that fails to parse counts as 0, so "abc" against "-1" also gives -1.
	/// </summary>
	internal class StringDoubleComparer : IComparer
	{
		int IComparer.Compare(Object a, Object b)
		{
			string aStr = (string)a;
			string bStr = (string)b;
			double aDouble = 0;
			double bDouble = 0;

			try
			{
				aDouble = double.Parse(aStr, System.Globalization.NumberFormatInfo.InvariantInfo);
			}
			catch (Exception)
			{
			}

			try
			{
				bDouble = double.Parse(bStr, System.Globalization.NumberFormatInfo.InvariantInfo);
			}
			catch (Exception)
			{
			}

			if (aDouble > bDouble) return -1;
			else if (aDouble < bDouble) return 1;
			else return 0; 
		}
	}
	public class PubAppCompareForm : System.Windows.Forms.Form
	{
		private ProXiConnector _pc;
		private ArrayList _devices;
		/// <summary>
		/// One profile per grid column, in column order; when a snapshot is loaded it sits at index
		/// 0.
		/// </summary>
		private ProfileData[] pdata;
		private Hashtable _clientID2Name;
		private Hashtable _clientID2CustomerID;
		/// <summary>
		/// Stays false while the constructor sets the checkbox and combo selection, so the change
		/// handlers they fire don't reload before the first load.
		/// </summary>
		private bool _loaded = false;
		/// <summary>
		/// Client id of the snapshot server; null or empty means no snapshot column.
		/// </summary>
		private string _goldenServer = null;

		private Xceed.Grid.GridControl gridControl1;
		private Xceed.Grid.DataRow dataRowTemplate1;
		private Xceed.Grid.ColumnManagerRow columnManagerRow1;
		private System.Windows.Forms.CheckBox diffOnlyCheckBox;
		private System.Windows.Forms.Panel topPanel;
		private System.Windows.Forms.CheckBox goldenServerCheckBox;
		private Xceed.Editors.WinButton copyWinButton;
		private System.Windows.Forms.ComboBox goldenServerComboBox;
		private System.Windows.Forms.LinkLabel linkLabel1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public PubAppCompareForm(ProXiConnector pc, ArrayList devices, bool goldenServer)
		{
			
			InitializeComponent();
			_pc = pc;

			_clientID2Name = _pc.GetClientIdtoClientNameLookup();
			_clientID2CustomerID = _pc.GetClientIdtoCustomerLookup();
			
			// Keeps the first occurrence of each device and its order, so ["a","b","a"] becomes
			// ["a","b"].
			_devices = new ArrayList();
			foreach (string device in devices)
			{
				if (!_devices.Contains(device))
					_devices.Add(device);
			}

			if (goldenServer)
			{
				goldenServerCheckBox.Checked = true;
				goldenServerComboBox.Enabled = true;
				if (_devices.Count > 0)
				{
					// Only the first device's golden server is looked up.
					string sourceDevice = (string) _devices[0];
					_goldenServer = _pc.GetGoldenServer(sourceDevice);
				}
			}

			LoadGoldenServerDropDown();
			LoadData();
			LoadGrid();

			_loaded = true;
			ProXiUtil.ModifyFormTitle(this, pc);
		}

		/// <summary>
		/// If the current snapshot id is not among the customer's ids, it is added so it can still
		/// be selected. Exceptions are printed and swallowed, which can leave the list partly
		/// filled.
		/// </summary>
		private void LoadGoldenServerDropDown()
		{
			try
			{
				string[] servers = _pc.GetGoldenServerIds(_pc.GetUser().CustomerId);
				if (servers.Length > 0)
					goldenServerComboBox.Items.AddRange(servers);
				if (_goldenServer != null)
				{
					int idx = goldenServerComboBox.Items.IndexOf(_goldenServer);
					if (idx >= 0)
					{
						goldenServerComboBox.SelectedIndex = idx;
					}
					else
					{
						goldenServerComboBox.Items.Add(_goldenServer);
						goldenServerComboBox.SelectedIndex = goldenServerComboBox.Items.IndexOf(_goldenServer);
					}
				}
			}	
			catch (Exception ex)
			{
				ProXiUtil.Print(ex);
			}
		}
		protected void LoadData()
		{
			ArrayList clientIds = new ArrayList();
			ProfileData gsProfileData = null;
			if (goldenServerCheckBox.Checked)
			{
				if (_devices.Count > 0)
				{
					string sourceDevice = (string) _devices[0];

					// The handlers clear _goldenServer before calling here, and this branch then
					// sets it again from the combo or from a lookup on the first device.
					if (goldenServerComboBox.SelectedIndex < 0)
					{
						// found in Configuration database
						_goldenServer = _pc.GetGoldenServer(sourceDevice);
					}
					else
					{
						// list from customer database, values are sorted
						_goldenServer = (string)goldenServerComboBox.Items[goldenServerComboBox.SelectedIndex];
					}

					if (_goldenServer != null && !_goldenServer.Equals(string.Empty))
					{
						GoldenServerData gsData = _pc.GetGoldenServerData(_goldenServer);
						// Ignored if no data comes back, so the grid shows devices only.
						if (gsData != null)
							gsProfileData = new ProfileData(gsData); //indicates golden server
					}
				}
			}

			foreach (string device in _devices)
			{
				clientIds.Add(device);
			}

			ProfileData[] info = _pc.GetProfile(clientIds);
			if (gsProfileData == null)
				pdata = info;
			else
			{
				// Prepends the snapshot by shifting the device profiles up one slot: 3 profiles
				// become a 4-element array with the snapshot at 0.
				pdata = new ProfileData[info.Length + 1];
				pdata[0] = gsProfileData;
				Array.Copy(info, 0, pdata, 1, info.Length);
			}
		}
		protected void LoadGrid()
		{
			// Rebuilds all columns and rows from pdata each time, so it can be called repeatedly.
			gridControl1.Columns.Clear();

			gridControl1.Columns.Add(new Xceed.Grid.Column("attrib"));
			gridControl1.Columns["attrib"].Title= " ";
			gridControl1.Columns["attrib"].Width = 350;
			gridControl1.Columns["attrib"].MinWidth = 0;
			gridControl1.Columns["attrib"].MaxWidth = -1;
			gridControl1.Columns["attrib"].BackColor = Color.LightGray;
			gridControl1.Columns["attrib"].SortDirection = Xceed.Grid.SortDirection.Ascending;
			
			//add columns
			for (int i=0; i<pdata.Length; i++)
			{
				string clientId = pdata[i].ClientId;
				gridControl1.Columns.Add(new Xceed.Grid.Column(clientId));
				string title="";
				// Title is customer id, a dash, then client name, falling back to the raw id: "C1"
				// and "Web01" give "C1-Web01". Without a customer id there is no prefix.
				if (_clientID2CustomerID.ContainsKey(clientId))
					title=(string)_clientID2CustomerID[clientId]+ "-";
				if (_clientID2Name.ContainsKey(clientId))
					title += (string)_clientID2Name[clientId];
				else
					title += clientId;
				gridControl1.Columns[clientId].Title = title;
				gridControl1.Columns[clientId].Width = 150;
				gridControl1.Columns[clientId].MinWidth = 0;
				gridControl1.Columns[clientId].MaxWidth = -1;
				// Compares with the id held in _goldenServer; a null value never matches.
				if (clientId.Equals(_goldenServer))
					gridControl1.Columns[clientId].BackColor = Color.Gold;
			}
			
			//collect data
			Hashtable allApps = new Hashtable();
			for (int i=0; i<pdata.Length; i++)
			{
				Hashtable apps = new Hashtable();
				Hashtable hh = pdata[i].GetSysInfo();
				if (hh.ContainsKey("Published Applications"))
				{
					string apphh = (string)hh["Published Applications"];
					// Splits on commas and moves a " (" suffix onto a second line of the cell.
					// Only key presence matters; the stored " " is a placeholder.
					string[] tokens = apphh.Split(',');
					foreach (string s in tokens)
					{
						string t = s.Replace(" (", "\n(");
						apps[t.Trim()] = " ";
					}
				}
			
				allApps[pdata[i].ClientId] = apps;
			}
			
			//show data
			gridControl1.DataRows.Clear();
			// Each application gets one row, created while walking the first server in pdata order
			// that lists it.
			Hashtable doneApps = new Hashtable();
			ColorUtil colorUtil = new ColorUtil();
			for (int i=0; i<pdata.Length; i++)
			{
				
				IEnumerator anIter = ((Hashtable)allApps[pdata[i].ClientId]).Keys.GetEnumerator();
				try
				{
					
					// Each server's batch of new rows is wrapped in BeginInit/EndInit; finally
					// ensures EndInit runs even if a row throws.
					gridControl1.BeginInit();
					while (anIter.MoveNext())
					{
						string aKey = (string)anIter.Current;
						if (doneApps.ContainsKey(aKey))
						{
							continue;
						}
						else
						{
							doneApps[aKey] = 1;
						}
					
						// A row is kept if an earlier server lacked the key (i > 0), a later
						// server lacks it or reports another version, or i is the last server.
						// Example: three servers all list "X" at equal versions, so at i = 0 no
						// difference is found and the row is skipped. With a single server every
						// row is shown.
						if (diffOnlyCheckBox.Checked)
						{
							string apphh = pdata[i].GetApplicationVersion(aKey);
							// Earlier servers did not list this key, so for i > 0 the row is already
							// a difference; later servers are checked. A server lacking the key
							// counts as a difference.
							bool found = i > 0;
							for (int j=i+1; j<pdata.Length; j++)
							{
								string apphh1 = pdata[j].GetApplicationVersion(aKey);
								if (!((Hashtable) allApps[pdata[j].ClientId]).ContainsKey(aKey))
									apphh1 = null;
								if (apphh1 == null || !apphh1.Equals(apphh))
								{
									found=true;
									break;
								}
							}
							if (i+1 == pdata.Length)
							{
								found=true;
							}
							if (!found)
								continue;
						}
					
						Xceed.Grid.DataRow row = gridControl1.DataRows.AddNew();
						row.Height = 30;
						row.Cells["attrib"].Value = aKey;
						// cprev stays "Published" and each cell is "Published" or null. Present
						// cells therefore take the colour of server i, the first server listing
						// the app. Absent cells are white.
						string cprev = "Published";
						Hashtable colorMap = new Hashtable();
						
						for (int j=0; j<pdata.Length; j++)
						{
							string clientId = pdata[j].ClientId;
							string c = "Published";
							if (!((Hashtable)allApps[pdata[j].ClientId]).ContainsKey(aKey))
							{
								c=null;
							}
							row.Cells[clientId].Value = c;
							if (c != null && cprev != null && c.Equals(cprev))
							{
								row.Cells[clientId].BackColor = colorUtil.GetLightStandardColor(i);
							}
							else
							{
								if (c != null)
								{
									if (colorMap.ContainsKey(c))
									{
										row.Cells[clientId].BackColor = (Color)colorMap[c];
									}
									else
									{
										row.Cells[clientId].BackColor = colorUtil.GetLightStandardColor(j);
										if (c != null)
											colorMap[c]=colorUtil.GetLightStandardColor(j);
									}
								}
								else
								{
									row.Cells[clientId].BackColor = Color.White;
								}
							}
						}
						// Commits the row created by AddNew.
						row.EndEdit();
					}
					
				}
				finally
				{
					gridControl1.EndInit();
				}
			}
			
		}

		/// <summary>
		/// Rebuilds rows from the already-loaded pdata without refetching.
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

		private void goldenServerCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Refetches because turning the snapshot on or off changes pdata and the column set.
		/// </summary>
		private void goldenServerCheckBox_CheckedChanged_1(object sender, System.EventArgs e)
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

		/// <summary>
		/// Copies the grid contents to the clipboard as CSV, including any rows hidden by the
		/// difference filter.
		/// </summary>
		private void copyWinButton_Click(object sender, System.EventArgs e)
		{
			string header = ProXiUtil.GetCSVFromGrid(gridControl1);
			Clipboard.SetDataObject(header);
		}

		private void helpButton_Click(object sender, System.EventArgs e)
		{
			HelpViewerForm hp = HelpViewerForm.GetInstance(); 
			hp.ShowHelp("help\\publishedappcompare.txt");
		}

		/// <summary>
		/// A different snapshot server means a new first column, so data is reloaded before the
		/// grid.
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

		private void linkLabel1_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			HelpForm hform = HelpForm.GetInstance();
			hform.ShowHelp(this, "http://www.helpsite.example/olhelp/Analysis%20Tools/pubappcompare.html");
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposes designer components only on explicit disposal, not from the finalizer path.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PubAppCompareForm));
			this.gridControl1 = new Xceed.Grid.GridControl();
			this.dataRowTemplate1 = new Xceed.Grid.DataRow();
			this.columnManagerRow1 = new Xceed.Grid.ColumnManagerRow();
			this.diffOnlyCheckBox = new System.Windows.Forms.CheckBox();
			this.topPanel = new System.Windows.Forms.Panel();
			this.goldenServerComboBox = new System.Windows.Forms.ComboBox();
			this.copyWinButton = new Xceed.Editors.WinButton();
			this.goldenServerCheckBox = new System.Windows.Forms.CheckBox();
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
			this.gridControl1.Size = new System.Drawing.Size(782, 475);
			this.gridControl1.TabIndex = 2;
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
			// topPanel
			// 
			this.topPanel.Controls.Add(this.linkLabel1);
			this.topPanel.Controls.Add(this.goldenServerComboBox);
			this.topPanel.Controls.Add(this.copyWinButton);
			this.topPanel.Controls.Add(this.goldenServerCheckBox);
			this.topPanel.Controls.Add(this.diffOnlyCheckBox);
			this.topPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.topPanel.Location = new System.Drawing.Point(0, 0);
			this.topPanel.Name = "topPanel";
			this.topPanel.Size = new System.Drawing.Size(782, 37);
			this.topPanel.TabIndex = 3;
			// 
			// goldenServerComboBox
			// 
			this.goldenServerComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.goldenServerComboBox.Enabled = false;
			this.goldenServerComboBox.FormattingEnabled = true;
			this.goldenServerComboBox.Location = new System.Drawing.Point(232, 8);
			this.goldenServerComboBox.Name = "goldenServerComboBox";
			this.goldenServerComboBox.Size = new System.Drawing.Size(260, 21);
			this.goldenServerComboBox.Sorted = true;
			this.goldenServerComboBox.TabIndex = 17;
			this.goldenServerComboBox.SelectedIndexChanged += new System.EventHandler(this.goldenServerComboBox_SelectedIndexChanged);
			// 
			// copyWinButton
			// 
			this.copyWinButton.ButtonType = new Xceed.Editors.ButtonType(Xceed.Editors.ButtonBackgroundImageType.SplitterVertical, Xceed.Editors.ButtonImageType.Copy);
			this.copyWinButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.copyWinButton.Location = new System.Drawing.Point(498, 6);
			this.copyWinButton.Margins = new Xceed.Editors.Margins(5, 0, 0, 0);
			this.copyWinButton.Name = "copyWinButton";
			this.copyWinButton.Size = new System.Drawing.Size(65, 23);
			this.copyWinButton.TabIndex = 5;
			this.copyWinButton.Text = "Copy";
			this.copyWinButton.Click += new System.EventHandler(this.copyWinButton_Click);
			// 
			// goldenServerCheckBox
			// 
			this.goldenServerCheckBox.AutoSize = true;
			this.goldenServerCheckBox.Location = new System.Drawing.Point(132, 10);
			this.goldenServerCheckBox.Name = "goldenServerCheckBox";
			this.goldenServerCheckBox.Size = new System.Drawing.Size(103, 17);
			this.goldenServerCheckBox.TabIndex = 2;
			this.goldenServerCheckBox.Text = "Profile Snapshot";
			this.goldenServerCheckBox.UseVisualStyleBackColor = true;
			this.goldenServerCheckBox.CheckedChanged += new System.EventHandler(this.goldenServerCheckBox_CheckedChanged_1);
			// 
			// linkLabel1
			// 
			this.linkLabel1.AutoSize = true;
			this.linkLabel1.Location = new System.Drawing.Point(729, 11);
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.Size = new System.Drawing.Size(29, 13);
			this.linkLabel1.TabIndex = 37;
			this.linkLabel1.TabStop = true;
			this.linkLabel1.Text = "Help";
			this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
			// 
			// PubAppCompareForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(782, 512);
			this.Controls.Add(this.gridControl1);
			this.Controls.Add(this.topPanel);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "PubAppCompareForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Published Application Compare...";
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).EndInit();
			this.topPanel.ResumeLayout(false);
			this.topPanel.PerformLayout();
			this.ResumeLayout(false);

		}
	}
}

/*
 * Builds a side-by-side comparison grid of profile attributes for a set of client devices,
 * optionally led by a profile-snapshot ("golden server") column. The constructor removes duplicate
 * device ids and fills the golden-server drop-down. It then calls LoadData to fetch profiles into
 * pdata and LoadGrid to turn them into one column per profile and one row per attribute key. The
 * checkbox and combo handlers rerun these loads, and the golden-server handlers do so only once
 * _loaded is set, so control changes made during construction trigger no extra loads.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Xceed.Grid;
using MeldeTo.Util;
using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.ProXiViewer.Widgets;
using Xceed.Editors;

namespace MeldeTo.ProX.ProXiViewer
{
	public class SysCompareForm : System.Windows.Forms.Form
	{
		private ProXiConnector _pc;
        private GridControl gridControl1;
        private ColumnManagerRow columnManagerRow1;
        private DataRow dataRowTemplate1;
		private System.Windows.Forms.Panel topPanel;
		private System.Windows.Forms.CheckBox diffOnlyCheckBox;
        private ArrayList _devices;
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.CheckBox goldenServerCheckBox;
		private Xceed.Editors.WinButton copyWinButton;
		private System.Windows.Forms.ComboBox goldenServerComboBox;
		private System.Windows.Forms.LinkLabel linkLabel1;

		/// <summary>
		/// Client id of the snapshot server, or null when none is chosen; LoadGrid colours the
		/// column whose id equals it gold.
		/// </summary>
		private string _goldenServer = null;

		/// <summary>
		/// Profiles shown in the grid, with the snapshot at index 0 when present; this order sets
		/// both the column order and which profile owns each row.
		/// </summary>
		private ProfileData[] pdata;
		private bool _loaded = false;

		/// <summary>
		/// Client-id lookups used only to build column titles.
		/// </summary>
		private Hashtable _clientID2Name;
		private Hashtable _clientID2CustomerID;

		public SysCompareForm(ProXiConnector pc, ArrayList devices, bool goldenServer)
		{
			InitializeComponent();

			_pc = pc;

			_clientID2Name = _pc.GetClientIdtoClientNameLookup();
			_clientID2CustomerID = _pc.GetClientIdtoCustomerLookup();

			// build list of devices
            _devices = new ArrayList();
			// Each device is fetched and given a column once, even if the caller passes it several
			// times.
			foreach(string device in devices)
			{
				if (!_devices.Contains(device))
					_devices.Add(device);
			}

			if (goldenServer)
			{
				goldenServerCheckBox.Checked = true;
				goldenServerComboBox.Enabled = true;
				// The default snapshot server comes from the first device only.
				if (_devices.Count > 0)
				{
					string clientid = (string)_devices[0];
					_goldenServer = _pc.GetGoldenServer(clientid);
				}
			}
			// Must run after _goldenServer is set so the drop-down can preselect it.
			LoadGoldenServerDropDown();

			LoadData();
			LoadGrid();

			// Set last so that setting Checked and SelectedIndex above fires the handlers without
			// reloading.
			_loaded = true;

            ProXiUtil.ModifyFormTitle(this, pc);
		}

		private void LoadGoldenServerDropDown()
		{
			// Offers the snapshot ids belonging to the logged-in user's customer.
			string[] gsids = _pc.GetGoldenServerIds(_pc.GetUser().CustomerId);
			if (gsids.Length > 0)
				goldenServerComboBox.Items.AddRange(gsids);


			// then select item that is default
			if (_goldenServer != null)
			{
				int index = goldenServerComboBox.Items.IndexOf(_goldenServer);
				if (index >= 0)
				{
					goldenServerComboBox.SelectedIndex = index;
				}
				else
				{
					// A default server missing from the customer's list is still added and
					// selected; the list is sorted, so the index is looked up again after Add.
					goldenServerComboBox.Items.Add(_goldenServer);
					goldenServerComboBox.SelectedIndex = goldenServerComboBox.Items.IndexOf(_goldenServer);
				}
			}
		}

		/// <summary>
		/// Clean up any resources being used.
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SysCompareForm));
            this.gridControl1 = new Xceed.Grid.GridControl();
            this.dataRowTemplate1 = new Xceed.Grid.DataRow();
            this.columnManagerRow1 = new Xceed.Grid.ColumnManagerRow();
            this.topPanel = new System.Windows.Forms.Panel();
            this.goldenServerComboBox = new System.Windows.Forms.ComboBox();
            this.copyWinButton = new Xceed.Editors.WinButton();
            this.goldenServerCheckBox = new System.Windows.Forms.CheckBox();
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
            this.gridControl1.Size = new System.Drawing.Size(688, 592);
            this.gridControl1.TabIndex = 0;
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
            this.topPanel.Size = new System.Drawing.Size(688, 37);
            this.topPanel.TabIndex = 2;
            // 
            // goldenServerComboBox
            // 
            this.goldenServerComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.goldenServerComboBox.Enabled = false;
            this.goldenServerComboBox.FormattingEnabled = true;
            this.goldenServerComboBox.Location = new System.Drawing.Point(246, 8);
            this.goldenServerComboBox.Name = "goldenServerComboBox";
            this.goldenServerComboBox.Size = new System.Drawing.Size(260, 21);
            this.goldenServerComboBox.Sorted = true;
            this.goldenServerComboBox.TabIndex = 16;
            this.goldenServerComboBox.SelectedIndexChanged += new System.EventHandler(this.goldenServerComboBox_SelectedIndexChanged);
            // 
            // copyWinButton
            // 
            this.copyWinButton.ButtonType = new Xceed.Editors.ButtonType(Xceed.Editors.ButtonBackgroundImageType.Windows, Xceed.Editors.ButtonImageType.Copy);
            this.copyWinButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.copyWinButton.Location = new System.Drawing.Point(524, 6);
            this.copyWinButton.Margins = new Xceed.Editors.Margins(5, 0, 0, 0);
            this.copyWinButton.Name = "copyWinButton";
            this.copyWinButton.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.copyWinButton.Size = new System.Drawing.Size(67, 23);
            this.copyWinButton.TabIndex = 4;
            this.copyWinButton.Text = "Copy";
            this.copyWinButton.Click += new System.EventHandler(this.copyWinButton_Click);
            // 
            // goldenServerCheckBox
            // 
            this.goldenServerCheckBox.AutoSize = true;
            this.goldenServerCheckBox.Location = new System.Drawing.Point(146, 10);
            this.goldenServerCheckBox.Name = "goldenServerCheckBox";
            this.goldenServerCheckBox.Size = new System.Drawing.Size(103, 17);
            this.goldenServerCheckBox.TabIndex = 3;
            this.goldenServerCheckBox.Text = "Profile Snapshot";
            this.goldenServerCheckBox.UseVisualStyleBackColor = true;
            this.goldenServerCheckBox.CheckedChanged += new System.EventHandler(this.goldenServerCheckBox_CheckedChanged);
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
            this.linkLabel1.Location = new System.Drawing.Point(634, 11);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(29, 13);
            this.linkLabel1.TabIndex = 37;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "Help";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // SysCompareForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(688, 629);
            this.Controls.Add(this.gridControl1);
            this.Controls.Add(this.topPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SysCompareForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "System Compare...";
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).EndInit();
            this.topPanel.ResumeLayout(false);
            this.topPanel.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Load dataset
		/// </summary>
		
		protected void LoadData()
		{
			ArrayList packlist = new ArrayList();

            ProfileData goldenData = null;
            if (goldenServerCheckBox.Checked)
            {
                if (_devices.Count > 0)
                {
                    if (_devices.Count > 0)
                    {
                        string clientid = (string)_devices[0];

                        // With nothing selected, fall back to the server stored for the first
                        // device.
                        if (goldenServerComboBox.SelectedIndex < 0)
                        {
                            _goldenServer = _pc.GetGoldenServer(clientid);
                        }
                        else
                        {
                            _goldenServer = (string)goldenServerComboBox.Items[goldenServerComboBox.SelectedIndex];
                        }

                        // A null or empty id leaves goldenData null, so no snapshot column
                        // appears.
                        if (_goldenServer != null && !_goldenServer.Equals(string.Empty))
                        {
                            GoldenServerData gsdata = _pc.GetGoldenServerData(_goldenServer);
                            if (gsdata!=null)
                            {
                                goldenData = new ProfileData(gsdata);
                            }
                        }
                    }
                }
            }

			foreach(string id in _devices)
			{
				packlist.Add(id);
			}

            ProfileData[] data = _pc.GetProfile(packlist);

            if (goldenData == null)
                pdata = data;
            else
            {
                // For example, three device profiles plus a snapshot give four entries: the
                // snapshot at 0 and the devices at 1 to 3.
                pdata = new ProfileData[data.Length + 1];
                pdata[0] = goldenData;
                Array.Copy(data, 0, pdata, 1, data.Length);
            }

		}

		protected void LoadGrid()
		{
			// The grid is rebuilt from pdata on every call, without fetching again.
			gridControl1.Columns.Clear();
            gridControl1.Columns.Add(new Column("attrib"));
            gridControl1.Columns["attrib"].Title = " ";
            gridControl1.Columns["attrib"].Width = 100;
            gridControl1.Columns["attrib"].MinWidth = 0;
            gridControl1.Columns["attrib"].MaxWidth = -1;
			gridControl1.Columns["attrib"].BackColor = Color.LightGray;

			// Create template depending upon devices
            for (int i = 0; i < pdata.Length; i++)
            {
				string clientid = pdata[i].ClientId;
                
				gridControl1.Columns.Add(new Column(clientid));

				// Title is "customer-name" when both lookups hit, with the client id standing in
				// for a missing name.
				string title = "";
				if (_clientID2CustomerID.ContainsKey(clientid)) title = _clientID2CustomerID[clientid] + "-";
				if (_clientID2Name.ContainsKey(clientid)) title += _clientID2Name[clientid];
				else title += clientid;

                gridControl1.Columns[clientid].Title = title;
               
                gridControl1.Columns[clientid].Width = 150;
				gridControl1.Columns[clientid].MinWidth = 0;
				gridControl1.Columns[clientid].MaxWidth = -1;

				if (clientid.Equals(_goldenServer))
					gridControl1.Columns[clientid].BackColor = Color.Gold;
			}
            
            // Convert each dataset into an extended dataset
                        
            Hashtable hashv_hash = new Hashtable();
            
            // Each profile is flattened into a key-to-string map stored under its client id, so
            // profiles sharing a client id share one map.
            for (int i = 0; i < pdata.Length; i++)
            {
				hashv_hash[pdata[i].ClientId] = ProXiUtil.GetExtendedProfileData(pdata[i]);
			}
            
            gridControl1.DataRows.Clear();
						
            // Records keys already given a row; each key appears once, owned by the first profile
            // p that contains it.
            Hashtable hash = new Hashtable();

			ColorUtil coUtil = new ColorUtil();

            for(int p=0; p < pdata.Length; p++)
            {
				try
				{
				// Grid updates are batched per profile, and the finally block closes the batch
				// even if a row throws.
				gridControl1.BeginInit();
				
				foreach(string key in ((Hashtable)hashv_hash[pdata[p].ClientId]).Keys)
				{
					if (hash.ContainsKey(key))
						continue;
					else
						hash[key] = 1;
					
				
					// In differences-only mode, the owner's value is compared with every later
					// profile; a missing or unequal value marks the key as differing.
					if (diffOnlyCheckBox.Checked)
					{
						string v = (string)((Hashtable)hashv_hash[pdata[p].ClientId])[key];
						bool noDifferences = false;

						for(int h=p+1; h < pdata.Length; h++)
						{
							string v1;

						    if (!((Hashtable)hashv_hash[pdata[h].ClientId]).ContainsKey(key))
								v1  = null;
							else
							    v1  = (string)((Hashtable)hashv_hash[pdata[h].ClientId])[key];

							if (v1 == null) // null è diverso
							{
								noDifferences = true;
								break;
							}
						
							if (!v1.Equals(v))
							{
								noDifferences = true;
								break;
							}
						}
					
						// A key first seen after the first profile is missing from earlier ones, so it
						// always counts as a difference.
						if (p > 0 || p+1 == pdata.Length)
						{
							noDifferences = true;
						}

						if (!noDifferences)
							continue;
					}

					DataRow newrow = gridControl1.DataRows.AddNew();
					newrow.Cells["attrib"].Value = key;
					
					// Value from the owning profile p, which every column is compared against.
					string oldvalue = (string)((Hashtable)hashv_hash[pdata[p].ClientId])[key];

					Hashtable diffMap = new Hashtable();
               
					for(int i = 0; i < pdata.Length; i++)
					{
						string clientid = pdata[i].ClientId;

						Hashtable v = (Hashtable)hashv_hash[pdata[i].ClientId];

						string newvalue = (string)v[key];
						newrow.Cells[clientid].Value = newvalue;

						// Cells equal to the owner's value take profile p's light colour. Other
						// values take the colour of the first column carrying them, via diffMap,
						// and missing values are white. For example, values A, A, B, B with p=0
						// colour columns 0 and 1 with colour 0 and columns 2 and 3 with colour 2.
						if (newvalue != null && oldvalue != null && newvalue.Equals(oldvalue))
						{
							newrow.Cells[clientid].BackColor = coUtil.GetLightStandardColor(p);
						}
						else
						{								
							if (newvalue != null)
							{
								if (diffMap.ContainsKey(newvalue))
								{
									newrow.Cells[clientid].BackColor = (Color) diffMap[newvalue];
								}
								else
								{
									newrow.Cells[clientid].BackColor = coUtil.GetLightStandardColor(i);
									if (newvalue != null)
										diffMap[newvalue] =  coUtil.GetLightStandardColor(i);
								}
							}
							else
							{
								newrow.Cells[clientid].BackColor = Color.White;
							}
						}
					}
					newrow.EndEdit();
				}
				}
				finally
				{
					gridControl1.EndInit();
				}
           }
		}

	    /// <summary>
	    /// Only redraws from the loaded pdata; no profiles are fetched again.
	    /// </summary>
	    private void diffOnlyCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			LoadGrid();
			gridControl1.Refresh();
		}

		private void goldenServerCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			if (_loaded)
			{
				goldenServerComboBox.Enabled = goldenServerCheckBox.Checked;
				// Clearing it makes LoadData take the server from the combo, or failing that from
				// the first device.
				_goldenServer = null;
				LoadData();
				LoadGrid();
				gridControl1.Refresh();
			}
		}

		private void copyWinButton_Click(object sender, System.EventArgs e)
		{
			// The clipboard receives the grid as CSV text.
			string csv = ProXiUtil.GetCSVFromGrid(gridControl1);
			Clipboard.SetDataObject(csv);
		}

		private void helpButton_Click(object sender, System.EventArgs e)
		{
			HelpViewerForm help = HelpViewerForm.GetInstance();
			help.ShowHelp("help\\systemcompare.txt");
		}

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
			HelpForm help = HelpForm.GetInstance();
			help.ShowHelp(this,"http://help.example/olhelp/Analysis%20Tools/syscompare.html");
		}
	}
}

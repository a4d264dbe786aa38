/*
 * Dialog that edits the LAN ping entries (address, port, description) of a ClientConfiguration. At
 * construction it fills a combo with "customer-computer" names from grid data fetched through the
 * connector, limited to the user's own customer when the user is not a department manager, and
 * loads the existing entries into an owner-drawn list box. Picking a combo name copies that
 * computer's agent IP into the address box. Add validates the fields and appends an entry; Remove
 * and Clear ask for confirmation first. Only OK writes the list box items back into the
 * configuration.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.Common.Db;

namespace MeldeTo.ProX.ProXiViewer.Templates
{
	public class ConfigureC2SForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox lanPingPortTextBox;
		private System.Windows.Forms.TextBox lanPingIdTextBox;
		private System.Windows.Forms.ComboBox lanPingDescComboBox;
		private System.Windows.Forms.Button clearLanPingServerButton;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Button lanPingServerRemoveButton;
		private System.Windows.Forms.Button lanPingServerAddButton;
		private System.Windows.Forms.ListBox lanPingServersListBox;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.LinkLabel linkLabel1;
		private MeldeTo.ProX.Common.Data.ClientConfiguration _cfg;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private bool _isCustomer = false;
		private string _customerID = "";
		/// <summary>
		/// Indexes into each row of _gridData, matching the order of the columns array built in
		/// LoadComputerComboBox.
		/// </summary>
		private int CUSTOMER_COL = 0, COMPUTER_COL = 1, AGENTIP_COL = 2, CLIENTID_COL = 3;
		private ProXiConnector _pc;
		private string[][] _gridData;
		/// <summary>
		/// Positions in _gridData of the rows that got a combo entry, in the order they were added;
		/// the combo is Sorted, so its display order can differ from this order.
		/// </summary>
		private ArrayList _gridDataIndex = new ArrayList();
		/// <summary>
		/// Maps each "customer-computer" combo string to its agent IP; a repeated string keeps the
		/// IP of the last row that produced it.
		/// </summary>
		private Hashtable _computerToIPAddress = new Hashtable();
		private Font BOLDFONT = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
		private Font REGULARFONT = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

		public ConfigureC2SForm(MeldeTo.ProX.Common.Data.ClientConfiguration cfg, ProXiConnector pc)
		{
			InitializeComponent();
			_cfg = cfg;
			_pc = pc;
			// The customer ID must be set before LoadForm, because LoadComputerComboBox filters
			// rows by it; InitializeComponent must run first so the controls exist.
			if (!UserManager.IsDepartmentManager())
			{
				_isCustomer = true;
				_customerID = _pc.GetUser().CustomerId;
			}
			LoadForm();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigureC2SForm));
			this.lanPingPortTextBox = new System.Windows.Forms.TextBox();
			this.lanPingIdTextBox = new System.Windows.Forms.TextBox();
			this.lanPingDescComboBox = new System.Windows.Forms.ComboBox();
			this.clearLanPingServerButton = new System.Windows.Forms.Button();
			this.label12 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.lanPingServerRemoveButton = new System.Windows.Forms.Button();
			this.lanPingServerAddButton = new System.Windows.Forms.Button();
			this.lanPingServersListBox = new System.Windows.Forms.ListBox();
			this.cancelButton = new System.Windows.Forms.Button();
			this.okButton = new System.Windows.Forms.Button();
			this.linkLabel1 = new System.Windows.Forms.LinkLabel();
			this.SuspendLayout();
			// 
			// lanPingPortTextBox
			// 
			this.lanPingPortTextBox.Location = new System.Drawing.Point(277, 22);
			this.lanPingPortTextBox.Name = "lanPingPortTextBox";
			this.lanPingPortTextBox.Size = new System.Drawing.Size(55, 20);
			this.lanPingPortTextBox.TabIndex = 25;
			this.lanPingPortTextBox.Text = "29100";
			// 
			// lanPingIdTextBox
			// 
			this.lanPingIdTextBox.Location = new System.Drawing.Point(161, 22);
			this.lanPingIdTextBox.Name = "lanPingIdTextBox";
			this.lanPingIdTextBox.Size = new System.Drawing.Size(109, 20);
			this.lanPingIdTextBox.TabIndex = 24;
			// 
			// lanPingDescComboBox
			// 
			this.lanPingDescComboBox.FormattingEnabled = true;
			this.lanPingDescComboBox.Location = new System.Drawing.Point(16, 21);
			this.lanPingDescComboBox.Name = "lanPingDescComboBox";
			this.lanPingDescComboBox.Size = new System.Drawing.Size(139, 21);
			this.lanPingDescComboBox.Sorted = true;
			this.lanPingDescComboBox.TabIndex = 23;
			this.lanPingDescComboBox.SelectedIndexChanged += new System.EventHandler(this.lanPingDescComboBox_SelectedIndexChanged);
			// 
			// clearLanPingServerButton
			// 
			this.clearLanPingServerButton.Location = new System.Drawing.Point(338, 84);
			this.clearLanPingServerButton.Name = "clearLanPingServerButton";
			this.clearLanPingServerButton.Size = new System.Drawing.Size(75, 23);
			this.clearLanPingServerButton.TabIndex = 22;
			this.clearLanPingServerButton.Text = "Clear";
			this.clearLanPingServerButton.UseVisualStyleBackColor = true;
			this.clearLanPingServerButton.Click += new System.EventHandler(this.clearLanPingServerButton_Click);
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(13, 8);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(52, 13);
			this.label12.TabIndex = 21;
			this.label12.Text = "Computer";
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(276, 8);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(26, 13);
			this.label11.TabIndex = 20;
			this.label11.Text = "Port";
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(161, 8);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(58, 13);
			this.label10.TabIndex = 19;
			this.label10.Text = "IP Address";
			// 
			// lanPingServerRemoveButton
			// 
			this.lanPingServerRemoveButton.Location = new System.Drawing.Point(338, 55);
			this.lanPingServerRemoveButton.Name = "lanPingServerRemoveButton";
			this.lanPingServerRemoveButton.Size = new System.Drawing.Size(75, 23);
			this.lanPingServerRemoveButton.TabIndex = 18;
			this.lanPingServerRemoveButton.Text = "&Remove";
			this.lanPingServerRemoveButton.Click += new System.EventHandler(this.lanPingServerRemoveButton_Click);
			// 
			// lanPingServerAddButton
			// 
			this.lanPingServerAddButton.Location = new System.Drawing.Point(338, 19);
			this.lanPingServerAddButton.Name = "lanPingServerAddButton";
			this.lanPingServerAddButton.Size = new System.Drawing.Size(75, 23);
			this.lanPingServerAddButton.TabIndex = 17;
			this.lanPingServerAddButton.Text = "&Add";
			this.lanPingServerAddButton.Click += new System.EventHandler(this.lanPingServerAddButton_Click);
			// 
			// lanPingServersListBox
			// 
			this.lanPingServersListBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.lanPingServersListBox.Location = new System.Drawing.Point(12, 56);
			this.lanPingServersListBox.Name = "lanPingServersListBox";
			this.lanPingServersListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.lanPingServersListBox.Size = new System.Drawing.Size(320, 121);
			this.lanPingServersListBox.TabIndex = 16;
			this.lanPingServersListBox.UseTabStops = false;
			this.lanPingServersListBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lanPingServersListBox_DrawItem);
			this.lanPingServersListBox.SelectedIndexChanged += new System.EventHandler(this.lanPingServersListBox_SelectedIndexChanged);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(216, 183);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 33;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.UseVisualStyleBackColor = true;
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// okButton
			// 
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(135, 182);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 32;
			this.okButton.Text = "Ok";
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// linkLabel1
			// 
			this.linkLabel1.AutoSize = true;
			this.linkLabel1.Location = new System.Drawing.Point(384, 188);
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.Size = new System.Drawing.Size(29, 13);
			this.linkLabel1.TabIndex = 38;
			this.linkLabel1.TabStop = true;
			this.linkLabel1.Text = "Help";
			this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
			// 
			// ConfigureC2SForm
			// 
			this.ClientSize = new System.Drawing.Size(426, 212);
			this.Controls.Add(this.linkLabel1);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.lanPingPortTextBox);
			this.Controls.Add(this.lanPingIdTextBox);
			this.Controls.Add(this.lanPingDescComboBox);
			this.Controls.Add(this.clearLanPingServerButton);
			this.Controls.Add(this.label12);
			this.Controls.Add(this.label11);
			this.Controls.Add(this.label10);
			this.Controls.Add(this.lanPingServerRemoveButton);
			this.Controls.Add(this.lanPingServerAddButton);
			this.Controls.Add(this.lanPingServersListBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ConfigureC2SForm";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Configure - C2S Monitoring...";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// BuildConfig assigns into this same object, so the caller's instance passed to the
		/// constructor is changed when OK is pressed.
		/// </summary>
		public MeldeTo.ProX.Common.Data.ClientConfiguration ClientConfig
		{
			get { return _cfg; }
			set { _cfg = value; }
		}

		private void okButton_Click(object sender, System.EventArgs e)
		{
			// The list box contents are copied into the configuration before the dialog closes;
			// Cancel skips this, leaving LANPingPorts as it was.
			BuildConfig();
			this.Close();
		}

		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void LoadForm()
		{
			LoadComputerComboBox();
			// The foreach casts each element to LanPingEntry, so any other element type in
			// LANPingPorts throws InvalidCastException.
			foreach (LanPingEntry lle in _cfg.LANPingPorts)
			{
				lanPingServersListBox.Items.Add(lle);
			}
		}

		private void BuildConfig()
		{
			// Copies the items into a new ArrayList, so the configuration keeps this snapshot
			// rather than a view of the list box collection.
			_cfg.LANPingPorts = new ArrayList(lanPingServersListBox.Items);
		}

		private void winButton4_Click(object sender, System.EventArgs e)
		{
			HelpViewerForm hvf = HelpViewerForm.GetInstance();
			hvf.ShowHelp(@"help\advcfg_c2s.txt");
		}

		private void lanPingServerAddButton_Click(object sender, System.EventArgs e)
		{
			string id, port, desc;
			id = lanPingIdTextBox.Text;
			port = lanPingPortTextBox.Text;
			desc = lanPingDescComboBox.Text;

			// Fields are checked in order address, port, description; the first blank one shows
			// its message and stops the add.
			if (id == string.Empty)
			{
				ProXiUtil.ErrorDialog(this, "Invalid Entry", "IP Address/Hostname field cannot be blank. Please enter the NAT address to the server from this client.");
				return;
			}
			if (port == string.Empty)
			{
				ProXiUtil.ErrorDialog(this, "Invalid Entry", "Port cannot be blank. Please enter the port the server agent is listening on.");
				return;
			}
			if (desc == string.Empty)
			{
				ProXiUtil.ErrorDialog(this, "Invalid Entry", "Server name cannot be blank. Enter the name of the server that will returned when a latency alarm is detected.");
				return;
			}

			int p = 0;
			try
			{
				// ushort limits the port to 0–65535: "29100" passes, while "70000" or "-1" throws
				// and shows the error below. Duplicate entries are not checked, so adding the same
				// values twice gives two items.
				p = ushort.Parse(port);
			}
			catch (Exception)
			{
				ProXiUtil.ErrorDialog(this, "Invalid Entry", "Port must be a numerical value for the listening port on the server agent.");
				return;
			}

			LanPingEntry lle = new MeldeTo.ProX.Common.Data.LanPingEntry(id, p, desc);
			lanPingServersListBox.Items.Add(lle);
		}

		private void lanPingServerRemoveButton_Click(object sender, System.EventArgs e)
		{
			DialogResult dr = MessageBox.Show(this, "Remove selected LAN ping servers from the list of pinged servers?", "Confirm", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
			// Cancel is the default button, so pressing Enter at the prompt removes nothing.
			if (dr.Equals(DialogResult.Cancel))
				return;

			// SelectedItems is copied first because removing items changes the live selection
			// collection while it is being enumerated.
			ArrayList itemsToRemove = new ArrayList(lanPingServersListBox.SelectedItems);
			foreach (LanPingEntry lpe in itemsToRemove)
			{
				lanPingServersListBox.Items.Remove(lpe);
			}
		}

		private void clearLanPingServerButton_Click(object sender, System.EventArgs e)
		{
			DialogResult dr = MessageBox.Show(this, "Remove ALL LAN ping servers from the list of pinged servers?", "Confirm", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
			if (dr.Equals(DialogResult.Cancel))
				return;

			lanPingServersListBox.Items.Clear();
		}

		private void LoadComputerComboBox()
		{
			string[] columns = { "Customer", "Computer", "Agent IP", MeldeTo.ProX.Common.Db.DbConnector.ClientIdColumn };
			if (UserManager.ViewIsLimited())
				_gridData = _pc.GetGridData(columns, -1, UserManager.LimitFilterBy(), UserManager.LimitFilter(), UserManager.GetCustomerID(), false);
			else
				_gridData = _pc.GetGridData(columns, -1, null, null, UserManager.GetCustomerID(), false);

			int numRows = _gridData.Length;
			for (int i = 0; i < numRows; i++)
			{

				string customer = _gridData[i][CUSTOMER_COL];
				string computer = _gridData[i][COMPUTER_COL];
				string agentIP = _gridData[i][AGENTIP_COL];
				
				// A null customer ID skips every row, leaving the combo empty.
				if (_customerID == null)
					continue;

				// Customers see only rows whose customer column equals their ID exactly
				// (case-sensitive).
				if (_isCustomer && !_customerID.Equals(customer))
					continue;

				// For example, customer "Acme" and computer "web1" give "Acme-web1", which is also
				// the map key.
				string s = customer + "-" + computer;
				lanPingDescComboBox.Items.Add(s);
				_computerToIPAddress[s] = agentIP;
				_gridDataIndex.Add(i);
			}
		}

		private void linkLabel1_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			MeldeTo.ProX.ProXiViewer.Widgets.HelpForm hf = MeldeTo.ProX.ProXiViewer.Widgets.HelpForm.GetInstance();
			hf.ShowHelp(this, "http://www.help-site.example/olhelp/Configuration/c2sinitadv.html");
		}

		private void lanPingDescComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// SelectedIndex is -1 when no item is selected.
			if (lanPingDescComboBox.SelectedIndex < 0)
				return;
			
			string desc = (string)lanPingDescComboBox.Items[lanPingDescComboBox.SelectedIndex];
			if (_computerToIPAddress.ContainsKey(desc))
			{
				lanPingIdTextBox.Text = (string)_computerToIPAddress[desc];
			}
		}

		private void lanPingServersListBox_DrawItem(object sender, DrawItemEventArgs e)
		{
			// Index is -1 when the list has no items, so there is nothing to draw.
			if (e.Index < 0)
				return;

			//Draw the background of the ListBox control for each item.
			e.DrawBackground();
			ListBox.SelectedIndexCollection sic = lanPingServersListBox.SelectedIndices;
			// An item counts as selected if it is in SelectedIndices or its draw state flags
			// include Selected.
			bool selected = sic.Contains(e.Index) || e.State.ToString().IndexOf("Selected") >= 0;
			Brush textBrush = SystemBrushes.ControlText;
			Brush fieldBackground = SystemBrushes.Window;
			if (selected)
			{
				textBrush = SystemBrushes.HighlightText;
				e.Graphics.FillRectangle(SystemBrushes.Highlight, e.Bounds);
				fieldBackground = SystemBrushes.Highlight;
			}
			else
			{
				e.Graphics.FillRectangle(SystemBrushes.Window, e.Bounds);
			}

			try 
			{
				object o = lanPingServersListBox.Items[e.Index];
				if (o is LanPingEntry)
				{
					LanPingEntry lpe = (LanPingEntry)o;
					e.Graphics.DrawString(lpe.Description, BOLDFONT, textBrush, 0,e.Bounds.Y);
					e.Graphics.FillRectangle(fieldBackground, 200, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height);
					e.Graphics.DrawString(lpe.IP + ":" + lpe.Port, REGULARFONT, textBrush, 200, e.Bounds.Y);
				}

			}
			catch (Exception)
			{
				// Any drawing error leaves the item as far as it was drawn and stops there.
				return;
			}
		}

		private void lanPingServersListBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Redraws every item, because the owner-draw highlight depends on the whole selection,
			// and with multi-select the items that became unselected must be repainted too.
			lanPingServersListBox.Refresh();
		}
	}
}

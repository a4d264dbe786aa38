/*
 * Runs a modal dialog where the user picks which columns a named view shows and in what order. On
 * load, the view combo box is filled with three fixed names followed by the connector's stored
 * views. Each change of view reloads both lists: the selected list holds that view's columns in
 * order, and the available list holds every other column plus extension alarm columns. Buttons
 * move items between the lists, and the up/down buttons or a drag within the selected list reorder
 * them. OK writes the selected list back through the connector, and _selectedView is shared by all
 * handlers, with null standing for the default view.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.Common.Db;
using MeldeTo.ProX.ProXiViewer.Widgets;

namespace MeldeTo.ProX.ProXiViewer
{
	public class SelectColumnsForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private Xceed.Editors.WinButton addButton;
		private System.Windows.Forms.ListBox selectedListBox;
		private System.Windows.Forms.ListBox availListBox;
		private Xceed.Editors.WinButton removeButton;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private ProXiConnector _pc;
		private Xceed.Editors.WinButton upButton;
		private Xceed.Editors.WinButton downButton;
		private System.Windows.Forms.Button defaultsButton;
		private Xceed.Editors.WinButton addColWinButton;
		private Xceed.Editors.WinButton removeColWinButton;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox viewComboBox;
		private System.Windows.Forms.Button newViewButton;
		private System.Windows.Forms.Button removeViewButton;
		private System.Windows.Forms.LinkLabel linkLabel1;
		private MainUIForm _main;
		/// <summary>
		/// Null means the default view and is passed to the connector that way; any other value is
		/// a combo box entry.
		/// </summary>
		private string _selectedView = null;
		/// <summary>
		/// Shown in the combo box but mapped back to null in viewComboBox_SelectedIndexChanged, so
		/// the connector never receives this text as a view name.
		/// </summary>
		private static string DEFAULT_VIEW_NAME = "[Default]";
		private static string COMPUTERS_VIEW_NAME = "Computers";
		private static string NETWORK_VIEW_NAME = "Network";

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Index in selectedListBox of the item being dragged, or -1 when no drag started in that
		/// list; DragDrop uses -1 to ignore foreign drops.
		/// </summary>
		private int _dragDropSrcIdx=-1;
		private bool _dragFromAvail = false;
		/// <summary>
		/// Together with _dragDownY, the point where the left button went down; -1/-1 means no
		/// starting point is recorded.
		/// </summary>
		private int _dragDownX = -1;
		private int _dragDownY = -1;
		/// <summary>
		/// Set once DoDragDrop returns and cleared only by cancelDragDrop, so a held button cannot
		/// start a second drag.
		/// </summary>
		private bool _inDrag=false;

		public SelectColumnsForm(ProXiConnector pc, MainUIForm main, string selectedView)
		{
			// Must run before CustomInitialize, which attaches handlers to the list boxes created
			// here.
			InitializeComponent();
			_pc = pc;
			_main = main;
			_selectedView = selectedView;
			CustomInitialize();
			ProXiUtil.ModifyFormTitle(this, pc);
		}

		private void CustomInitialize()
		{
			// Both lists use OwnerDrawFixed, so without this handler their rows would not be
			// painted at all.
			availListBox.DrawItem += new DrawItemEventHandler(DrawListItem);
			selectedListBox.DrawItem += new DrawItemEventHandler(DrawListItem);
		}
		
		/// <summary>
		/// Paints one row: the background is highlighted when selected, keys starting with "!" get
		/// a small alarm marker, and the text comes from GetItemLabel rather than the stored key.
		/// </summary>
		private void DrawListItem(object sender, DrawItemEventArgs e)
		{
			if(e.Index < 0)
				return;
			ListBox lb = (ListBox)sender; 
			// A row counts as selected if the list reports it or if the draw state text contains
			// "Selected", so either source highlights it.
			ListBox.SelectedIndexCollection sic = lb.SelectedIndices;			

			//If selected, draw highligted
			bool selected = ((bool)(sic.Contains(e.Index))) || (((string)e.State.ToString()).IndexOf("Selected")>=0);
			string item = (string)lb.Items[e.Index];
			
			System.Drawing.Graphics g = e.Graphics;
			System.Drawing.Brush b = System.Drawing.SystemBrushes.ControlText;
			if(selected) 
			{
				b = System.Drawing.SystemBrushes.HighlightText;
				g.FillRectangle(System.Drawing.SystemBrushes.Highlight, e.Bounds);
			}
			else
			{
				g.FillRectangle(System.Drawing.SystemBrushes.Window, e.Bounds);
			}

			string label = GetItemLabel(item);
			
			if(item.StartsWith("!"))
			{
				// The marker is an 11x11 green square at x=1 with a red triangle over its
				// lower-left half.
				g.FillRectangle(Brushes.LightGreen, 1, e.Bounds.Y+1, 11, 11);
				g.FillPolygon(System.Drawing.Brushes.Red,
					new Point[] { new Point(1,e.Bounds.Y+1), new Point(12, e.Bounds.Y+12), new Point(1, e.Bounds.Y+12)});
			}

			// Text always starts 15 px in, so labels line up whether or not the row has a marker.
			g.DrawString(label, lb.Font, b, e.Bounds.X+15, e.Bounds.Y);
		}

		/// <summary>
		/// Turns a stored column key into display text; the lists keep the raw keys and only
		/// drawing uses the label, and the first matching prefix branch wins.
		/// </summary>
		public string GetItemLabel(string item)
		{
			string label = item;
			
			if(item.Length > 2 && item.StartsWith("$@"))
			{
				label = item;
				/*** ext cols are in format: $@ext@blockId@db_column@ext_column */
				string[] pieces = item.Split(new char[]{'@'});
				// A "$@" key with any other number of pieces keeps the full key as its label;
				// "$@ext@7@c@Disk" splits into 5 pieces and shows "Disk".
				if(pieces.Length == 5)
				{
					label = pieces[4];
				}
			}
			else
			if (item.Length > 2 && item.StartsWith("!s")) 
			{
				// agregated alarms 
				if (item.Equals(DbConnector.AggregatedSysAlarmIndicatorColumn)) 
				{ // indicates that the overall system is in alarm
					label = "System (Overall)";
				}
				else if (item.Equals(DbConnector.AggregatedNetAlarmIndicatorColumn)) 
				{ // indicates that the overall network is in alarm
					label = "Network (Overall)";
				}
			} else if (item.Length > 2 && item.StartsWith("!@")) {
				// agregated alarms 
				string[] pieces = item.Split(new char[]{'@'});
				// "!@A@B@C" splits into "!", "A", "B", "C" and shows "App: B (Overall)"; the
				// five-piece keys built in LoadColumnListBoxes show their last piece.
				if (pieces.Length == 4) {
					label = "App: " + pieces[2] + " (Overall)";
				} else if (pieces.Length == 5)
				{
					label = pieces[4];
				}
			}
			else
			if(item.Equals(DbConnector.ActiveAlarmIndicatorColumn))
			{ // another coloumn derived from existing ones with slightly different meaning
				label = "!";
			}
			else
			{
				// Any key not caught by a prefix or constant above gets its name from ProXiUtil.
				label = ProXiUtil.GetCommonColumnName(item);
			}

			return label;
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectColumnsForm));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.removeColWinButton = new Xceed.Editors.WinButton();
			this.addColWinButton = new Xceed.Editors.WinButton();
			this.downButton = new Xceed.Editors.WinButton();
			this.upButton = new Xceed.Editors.WinButton();
			this.addButton = new Xceed.Editors.WinButton();
			this.selectedListBox = new System.Windows.Forms.ListBox();
			this.availListBox = new System.Windows.Forms.ListBox();
			this.label2 = new System.Windows.Forms.Label();
			this.removeButton = new Xceed.Editors.WinButton();
			this.label1 = new System.Windows.Forms.Label();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.defaultsButton = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.viewComboBox = new System.Windows.Forms.ComboBox();
			this.newViewButton = new System.Windows.Forms.Button();
			this.removeViewButton = new System.Windows.Forms.Button();
			this.linkLabel1 = new System.Windows.Forms.LinkLabel();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.removeColWinButton);
			this.groupBox1.Controls.Add(this.addColWinButton);
			this.groupBox1.Controls.Add(this.downButton);
			this.groupBox1.Controls.Add(this.upButton);
			this.groupBox1.Controls.Add(this.addButton);
			this.groupBox1.Controls.Add(this.selectedListBox);
			this.groupBox1.Controls.Add(this.availListBox);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.removeButton);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Location = new System.Drawing.Point(8, 35);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(589, 427);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Columns";
			// 
			// removeColWinButton
			// 
			this.removeColWinButton.ButtonType = new Xceed.Editors.ButtonType(Xceed.Editors.ButtonBackgroundImageType.NormalImageCentered, ((Xceed.Editors.ButtonImageType)(25)));
			this.removeColWinButton.Location = new System.Drawing.Point(252, 16);
			this.removeColWinButton.Name = "removeColWinButton";
			this.removeColWinButton.Size = new System.Drawing.Size(24, 16);
			this.removeColWinButton.TabIndex = 36;
			this.removeColWinButton.Click += new System.EventHandler(this.removeColWinButton_Click);
			// 
			// addColWinButton
			// 
			this.addColWinButton.ButtonType = new Xceed.Editors.ButtonType(Xceed.Editors.ButtonBackgroundImageType.NormalImageCentered, ((Xceed.Editors.ButtonImageType)(32)));
			this.addColWinButton.Location = new System.Drawing.Point(227, 16);
			this.addColWinButton.Name = "addColWinButton";
			this.addColWinButton.Size = new System.Drawing.Size(24, 16);
			this.addColWinButton.TabIndex = 35;
			this.addColWinButton.Click += new System.EventHandler(this.addColWinButton_Click);
			// 
			// downButton
			// 
			this.downButton.ButtonType = new Xceed.Editors.ButtonType(Xceed.Editors.ButtonBackgroundImageType.NormalImageCentered, ((Xceed.Editors.ButtonImageType)(41)));
			this.downButton.Location = new System.Drawing.Point(559, 50);
			this.downButton.Name = "downButton";
			this.downButton.Size = new System.Drawing.Size(24, 16);
			this.downButton.TabIndex = 34;
			this.downButton.Click += new System.EventHandler(this.downButton_Click);
			// 
			// upButton
			// 
			this.upButton.ButtonType = new Xceed.Editors.ButtonType(Xceed.Editors.ButtonBackgroundImageType.PressedImageCentered, ((Xceed.Editors.ButtonImageType)(40)));
			this.upButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.upButton.Location = new System.Drawing.Point(558, 34);
			this.upButton.Name = "upButton";
			this.upButton.Size = new System.Drawing.Size(25, 16);
			this.upButton.TabIndex = 33;
			this.upButton.Click += new System.EventHandler(this.upButton_Click);
			// 
			// addButton
			// 
			this.addButton.ButtonType = new Xceed.Editors.ButtonType(Xceed.Editors.ButtonBackgroundImageType.NormalImageCentered, ((Xceed.Editors.ButtonImageType)(38)));
			this.addButton.Location = new System.Drawing.Point(282, 92);
			this.addButton.Name = "addButton";
			this.addButton.Size = new System.Drawing.Size(24, 16);
			this.addButton.TabIndex = 30;
			this.addButton.Click += new System.EventHandler(this.addButton_Click);
			// 
			// selectedListBox
			// 
			this.selectedListBox.AllowDrop = true;
			this.selectedListBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.selectedListBox.Location = new System.Drawing.Point(312, 34);
			this.selectedListBox.Name = "selectedListBox";
			this.selectedListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.selectedListBox.Size = new System.Drawing.Size(241, 381);
			this.selectedListBox.TabIndex = 29;
			this.selectedListBox.DragEnter += new System.Windows.Forms.DragEventHandler(this.selectedListBox_DragEnter);
			this.selectedListBox.DragDrop += new System.Windows.Forms.DragEventHandler(this.selectedListBox_DragDrop);
			this.selectedListBox.SelectedIndexChanged += new System.EventHandler(this.selectedListBox_SelectedIndexChanged);
			this.selectedListBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.selectedListBox_MouseUp);
			this.selectedListBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.selectedListBox_MouseMove);
			this.selectedListBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.selectedListBox_MouseDown);
			// 
			// availListBox
			// 
			this.availListBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.availListBox.Location = new System.Drawing.Point(8, 34);
			this.availListBox.Name = "availListBox";
			this.availListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.availListBox.Size = new System.Drawing.Size(268, 381);
			this.availListBox.Sorted = true;
			this.availListBox.TabIndex = 28;
			this.availListBox.SelectedIndexChanged += new System.EventHandler(this.availListBox_SelectedIndexChanged);
			this.availListBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.availListBox_MouseMove);
			this.availListBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.availListBox_MouseDown);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 16);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(100, 16);
			this.label2.TabIndex = 27;
			this.label2.Text = "Available:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// removeButton
			// 
			this.removeButton.ButtonType = new Xceed.Editors.ButtonType(Xceed.Editors.ButtonBackgroundImageType.NormalImageCentered, ((Xceed.Editors.ButtonImageType)(39)));
			this.removeButton.Location = new System.Drawing.Point(282, 116);
			this.removeButton.Name = "removeButton";
			this.removeButton.Size = new System.Drawing.Size(24, 16);
			this.removeButton.TabIndex = 31;
			this.removeButton.Click += new System.EventHandler(this.removeButton_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(312, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(100, 16);
			this.label1.TabIndex = 32;
			this.label1.Text = "Selected:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// okButton
			// 
			this.okButton.Location = new System.Drawing.Point(226, 468);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 1;
			this.okButton.Text = "&OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.Location = new System.Drawing.Point(307, 468);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 2;
			this.cancelButton.Text = "&Cancel";
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// defaultsButton
			// 
			this.defaultsButton.Location = new System.Drawing.Point(522, 468);
			this.defaultsButton.Name = "defaultsButton";
			this.defaultsButton.Size = new System.Drawing.Size(75, 23);
			this.defaultsButton.TabIndex = 3;
			this.defaultsButton.Text = "&Default";
			this.defaultsButton.Click += new System.EventHandler(this.defaultsButton_Click);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(5, 12);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(33, 13);
			this.label3.TabIndex = 13;
			this.label3.Text = "View:";
			// 
			// viewComboBox
			// 
			this.viewComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.viewComboBox.FormattingEnabled = true;
			this.viewComboBox.Location = new System.Drawing.Point(44, 9);
			this.viewComboBox.Name = "viewComboBox";
			this.viewComboBox.Size = new System.Drawing.Size(232, 21);
			this.viewComboBox.TabIndex = 14;
			this.viewComboBox.SelectedIndexChanged += new System.EventHandler(this.viewComboBox_SelectedIndexChanged);
			// 
			// newViewButton
			// 
			this.newViewButton.Location = new System.Drawing.Point(282, 7);
			this.newViewButton.Name = "newViewButton";
			this.newViewButton.Size = new System.Drawing.Size(75, 23);
			this.newViewButton.TabIndex = 15;
			this.newViewButton.Text = "&Clone...";
			this.newViewButton.UseVisualStyleBackColor = true;
			this.newViewButton.Click += new System.EventHandler(this.newViewButton_Click);
			// 
			// removeViewButton
			// 
			this.removeViewButton.Location = new System.Drawing.Point(363, 7);
			this.removeViewButton.Name = "removeViewButton";
			this.removeViewButton.Size = new System.Drawing.Size(75, 23);
			this.removeViewButton.TabIndex = 16;
			this.removeViewButton.Text = "&Remove";
			this.removeViewButton.UseVisualStyleBackColor = true;
			this.removeViewButton.Click += new System.EventHandler(this.removeViewButton_Click);
			// 
			// linkLabel1
			// 
			this.linkLabel1.AutoSize = true;
			this.linkLabel1.Location = new System.Drawing.Point(562, 12);
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.Size = new System.Drawing.Size(29, 13);
			this.linkLabel1.TabIndex = 38;
			this.linkLabel1.TabStop = true;
			this.linkLabel1.Text = "Help";
			this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
			// 
			// SelectColumnsForm
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(609, 496);
			this.Controls.Add(this.linkLabel1);
			this.Controls.Add(this.removeViewButton);
			this.Controls.Add(this.newViewButton);
			this.Controls.Add(this.viewComboBox);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.defaultsButton);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SelectColumnsForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "ProactiveWatch - Manage Columns...";
			this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.SelectColumnsForm_HelpButtonClicked);
			this.Load += new System.EventHandler(this.SelectColumnsForm_Load);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Setting SelectedIndex or Text on the combo box raises SelectedIndexChanged, and that
		/// handler loads the column lists; the Defaults button also reruns this method.
		/// </summary>
		private void SelectColumnsForm_Load(object sender, System.EventArgs e)
		{
			LoadViewList();
			if(viewComboBox.Items.Count > 0)
			{
				if(_selectedView==null)
					viewComboBox.SelectedIndex = 0;
				else
				{
					viewComboBox.Text = _selectedView;
				}
			}
		}

		private void LoadViewList()
		{
			// The three fixed names always come first, in this order; stored views are appended
			// after them, skipping names already present, so each name appears once.
			viewComboBox.Items.Clear();
			string[] views = _pc.GetViews();
			viewComboBox.Items.Add(DEFAULT_VIEW_NAME);
			viewComboBox.Items.Add(COMPUTERS_VIEW_NAME);
			viewComboBox.Items.Add(NETWORK_VIEW_NAME);
			
			foreach(string viewname in views)
			{
				if(!viewComboBox.Items.Contains(viewname))
					viewComboBox.Items.Add(viewname);
			}
		}

		private void LoadColumnListBoxes()
		{
			// For customers the custom column buttons are disabled; nothing in this form enables
			// them again.
			if(UserManager.IsCustomer())
			{
				addColWinButton.Enabled = false;
				removeColWinButton.Enabled = false;
			}

			selectedListBox.Items.Clear();
			// The order returned here becomes the row order of the selected list.
			string[] sel = _pc.GetSelectedColumns(_selectedView);
			selectedListBox.Items.AddRange(sel);

			string[] potentialcols = _pc.GetAvailableColumnLabels();
			availListBox.Items.Clear();

			string col;
			foreach(string columnLabel in potentialcols)
			{
				col = columnLabel;
					
				if(col==null)
					continue;
				
				// Null labels are skipped, as are labels already selected or already listed;
				// availListBox is Sorted, so it shows them alphabetically.
				if(!selectedListBox.Items.Contains(col) && !availListBox.Items.Contains(col))
					availListBox.Items.Add(col);
			}
			
			/*** now add extension alarm columns, if any */
			MeldeTo.ProX.Common.Data.Extension.BlockData[] ecols = _pc.GetExtensionBlocks();
			// Only alarm columns of extension blocks are offered, keyed as
			// "!@extension@block@subsystem@label", the five-piece form GetItemLabel shows by its
			// label.
			foreach(MeldeTo.ProX.Common.Data.Extension.BlockData eb in ecols)
			{
				col = null;
				MeldeTo.ProX.Common.Data.Extension.ColumnData[] ext_columns = _pc.GetExtensionColumns(eb.ExtensionId, eb.BlockId);
				foreach(MeldeTo.ProX.Common.Data.Extension.ColumnData ec in ext_columns)
				{
					col = null;
					//ext alarm columns are only available
					if(ec.IsAlarm)
						col="!@"+eb.ExtensionId+"@"+eb.BlockId+"@"+ec.Subsystem+"@"+ec.Label; // agregated alarms 
					
					if(col!=null && !selectedListBox.Items.Contains(col))
						availListBox.Items.Add(col);		
				}
			}
			

			if(availListBox.Items.Count > 0)
				availListBox.SelectedIndex  = 0;
		}


		#region UI Response

		private void okButton_Click(object sender, System.EventArgs e)
		{
			// Items are copied in display order, so the selected list's order is the column order
			// that gets saved.
			ArrayList cols = new ArrayList(selectedListBox.Items);
			_pc.SetSelectedColumns(_selectedView, cols);
			// The main form reloads its columns only after the connector holds the new list.
			_main.LoadSelectedColumns();
			_main.refreshAll();

			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}




		/// <summary>
		/// Items are gathered first and removed afterwards, because removing from availListBox
		/// while enumerating its SelectedItems would invalidate the enumerator.
		/// </summary>
		private void addButton_Click(object sender, System.EventArgs e)
		{
			IEnumerator enumerator = availListBox.SelectedItems.GetEnumerator();
			ArrayList removeList = new ArrayList();
			while(enumerator.MoveNext())
			{
				string val = (string)enumerator.Current;
				if(!selectedListBox.Items.Contains(val))
				{
					selectedListBox.Items.Add(val);
					removeList.Add(val);
				}
			}
			foreach(object obj in removeList)
			{
				string val = (string)obj;
				availListBox.Items.Remove(val);
			}
		}

		private void removeButton_Click(object sender, System.EventArgs e)
		{
			IEnumerator enumerator = selectedListBox.SelectedItems.GetEnumerator();
			ArrayList removeList = new ArrayList();
			while(enumerator.MoveNext())
			{
				string val = (string)enumerator.Current;
				if(!availListBox.Items.Contains(val))
				{
					availListBox.Items.Add(val);	
					removeList.Add(val);
				}
			}
			foreach(object obj in removeList)
			{
				string val = (string)obj;
				selectedListBox.Items.Remove(val);
			}
		}

		/// <summary>
		/// Works only with exactly one selected item: it swaps places with the item above and keeps
		/// the selection on it, so index 3 becomes index 2.
		/// </summary>
		private void upButton_Click(object sender, System.EventArgs e)
		{
			if(selectedListBox.SelectedItems.Count==1)
			{
				string val = (string)selectedListBox.SelectedItems[0];
				int index = selectedListBox.Items.IndexOf(val);
				if(index>0)
				{
					string prev = (string)selectedListBox.Items[index-1];
					selectedListBox.Items[index-1] = val;
					selectedListBox.Items[index] = prev;
					selectedListBox.ClearSelected();
					selectedListBox.SelectedIndex = index-1;
				}
			}
		}

		private void downButton_Click(object sender, System.EventArgs e)
		{
			if(selectedListBox.SelectedItems.Count==1)
			{
				string val = (string)selectedListBox.SelectedItems[0];
				int index = selectedListBox.Items.IndexOf(val);
				// The last item has no successor and stays in place.
				if(index<selectedListBox.Items.Count-1)
				{
					string next = (string)selectedListBox.Items[index+1];
					selectedListBox.Items[index+1] = val;
					selectedListBox.Items[index] = next;
					selectedListBox.ClearSelected();
					selectedListBox.SelectedIndex = index+1;
				}
			}
		}

		private void defaultsButton_Click(object sender, System.EventArgs e)
		{
			// The connector resets the view, then the load path rebuilds the view list and the
			// column lists from it.
			_pc.SetSelectedColumnsToDefault(_selectedView);
			SelectColumnsForm_Load(sender, e);
		}

		#endregion

		#region manage proxi columns
		/// <summary>
		/// The entered label is converted to a database column name, registered with the connector,
		/// and appended to the selected list; the view itself changes only on OK.
		/// </summary>
		private void addColWinButton_Click(object sender, System.EventArgs e)
		{
			InputDialog input = new InputDialog("Add Column...", "Column Name: ", "");
			DialogResult result = input.ShowDialog(this);
			if (result == DialogResult.OK) 
			{
				ProXiUtil.Print("New Column: " + input.GetResult());
				string label = input.GetResult();
				string dbcolumn = ProXiUtil.ToDBColumnName(label);
				MetadataMapping map = new MetadataMapping(dbcolumn, label, true);
				_pc.AddCustomColumn(map);
				selectedListBox.Items.Add(label);
			}
		}

		private void removeColWinButton_Click(object sender, System.EventArgs e)
		{
			DialogResult answer = MessageBox.Show(this, "Remove Column?", "Confirm", 
				MessageBoxButtons.OKCancel, 
				MessageBoxIcon.Question, 
				MessageBoxDefaultButton.Button2);

			if(answer.Equals(DialogResult.OK))
			{
				// Each selected available column is removed through the connector one by one;
				// failures are logged and that item stays in the list.
				IEnumerator enumerator = availListBox.SelectedItems.GetEnumerator();
				if (enumerator == null) 
				{
					ProXiUtil.ErrorDialog(this, "Not Selected", "You must select a column in the available list to remove?");
				} 
				else 
				{
					ArrayList removeList = new ArrayList();
					while(enumerator.MoveNext())
					{
						string col = (string)enumerator.Current;
						try 
						{
							_pc.RemoveCustomColumn(col);
							removeList.Add(col);
						}
						catch (Exception ex) {
							ProXiUtil.Print("Unable to remove custom column: " + col + " Exception: " + ex);
						}
					}
					foreach(object obj in removeList)
					{
						string val = (string)obj;
						availListBox.Items.Remove(val);
					}
				}
			}
		}
		#endregion

		#region view selection handling
		
		/// <summary>
		/// Loading the lists for the new view discards any unsaved edits made to the previous one.
		/// </summary>
		private void viewComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			//if the selected index >= 0 then set teh selected view appropriately
			if(viewComboBox.SelectedIndex >= 0)
			{
				_selectedView = (string)viewComboBox.Items[viewComboBox.SelectedIndex];
				if(_selectedView.Equals(SelectColumnsForm.DEFAULT_VIEW_NAME))
					_selectedView = null;
			}
			else
				_selectedView = null;
			LoadColumnListBoxes();
		}

		private void newViewButton_Click(object sender, EventArgs e)
		{
			InputDialog input = new InputDialog("Clone View", "View Name: ", "");
			DialogResult result = input.ShowDialog(this);

			if(result == DialogResult.OK)
			{
				// Surrounding whitespace is trimmed, blank names are refused, and duplicates are
				// checked by exact, case-sensitive match against every combo entry, fixed names
				// included.
				string viewName = input.GetResult().Trim();
				
				if(viewName.Equals(String.Empty))
				{
					ProXiUtil.ErrorDialog(this, "Cannot Clone View", "View names cannot be blank.");
					return;
				}
				bool dup = false;
				foreach(string name in viewComboBox.Items)
				{
					if(viewName.Equals(name))
					{
						dup = true;
						break;
					}
				}
				if(dup)
				{
					ProXiUtil.ErrorDialog(this, "Cannot Clone View", "A view by the same name already exists.");
					return;
				}

				// The clone receives the selected list as shown, unsaved edits included, and is
				// stored at once; selecting it then reloads its lists from the connector.
				ArrayList cols = new ArrayList(selectedListBox.Items);
				_pc.SetSelectedColumns(viewName, cols);
				int newindex = viewComboBox.Items.Add(viewName);
				viewComboBox.SelectedIndex = newindex;
			}
		}

		private void removeViewButton_Click(object sender, EventArgs e)
		{
			// Null here is the default view; the other fixed names are not checked.
			if(_selectedView == null)
			{
				ProXiUtil.ErrorDialog(this, "Warning", "Cannot delete Default view.");
				return;
			}

			DialogResult result = MessageBox.Show(this, "Delete the selected view?", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
			if(result == DialogResult.OK)
			{
				_pc.RemoveView(_selectedView);
				// After removal the view list is rebuilt and selection returns to the first entry,
				// the default view.
				LoadViewList();
				if(viewComboBox.Items.Count > 0)
					viewComboBox.SelectedIndex = 0;
			}
		}
		#endregion


		#region drag/drop
		private void availListBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Repaints the owner-drawn rows so the highlight follows the new selection.
			availListBox.Refresh();
		}

		private void selectedListBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			selectedListBox.Refresh();
		}

		private void selectedListBox_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			_dragDownX = e.X;
			_dragDownY = e.Y;
			_dragFromAvail = false;
		}

		private void selectedListBox_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			cancelDragDrop();
		}
		
		private void cancelDragDrop()
		{
			_dragDownX = -1;
			_dragDownY = -1;
			_inDrag = false;
			_dragFromAvail = false;
		}

		/// <summary>
		/// A drag starts once the left button moves more than half the system drag size from the
		/// mouse-down point, with at most one item selected; the row under the pointer becomes the
		/// dragged item.
		/// </summary>
		private void selectedListBox_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			//If the left button is not pressed; ignore
			if(!(e.Button == MouseButtons.Left))
			{
				cancelDragDrop();
				return;
			}

			//If already in drag state; ignore
			if(_inDrag)
			{
				return;
			}

			//Otherwise, let's see if we have the necessary conditions to initiate a
			//drag/drop
			if(_dragDownX == -1 && _dragDownY == -1)
			{
				cancelDragDrop();
				//ignore all moves without a mouse drag down first
				
				//this is the starting point; record it
				if(e.Button==MouseButtons.Left)
				{
					_dragDownX = e.X;
					_dragDownY = e.Y;
					_dragFromAvail = false;
				}
			}
			else
			{
				//have an initial starting point; see if we have a valid value
				if(selectedListBox.SelectedIndices.Count > 1)
				{
					//multiple values are selected; can't deal with that
					cancelDragDrop();
					return;
				}

				//we are good to go, but we might initiate a false positive drag if the mouse
				//only jittered an insignificant amount
				if((Math.Abs(e.X - _dragDownX) <= SystemInformation.DragSize.Width/2) &&
					(Math.Abs(e.Y - _dragDownY) <= SystemInformation.DragSize.Height/2))
				{
					//the mouse moved too little to consider this a valid drag; the starting point
					//is kept, so the distance counts from where the button went down
					return;
				}
				
				//yikes, haven't canceled yet, so we are right at drag/drop init
				int indx = selectedListBox.IndexFromPoint(e.X, e.Y);
				// Reached only past the threshold: with a 4x4 drag size, a 2 px move in both axes
				// returns early, while 3 px in either axis gets here.
				if(indx >= 0 && indx < selectedListBox.Items.Count)
				{
					//let's initiate the drag
					_dragDropSrcIdx = indx;
					_dragFromAvail = false;
					selectedListBox.ClearSelected();
					selectedListBox.SelectedIndex = indx;

					// DoDragDrop blocks until the drop ends, so DragDrop runs while
					// _dragDropSrcIdx still holds the source index; it is reset right after.
					selectedListBox.DoDragDrop(selectedListBox.Items[indx], DragDropEffects.Copy);
					_dragDropSrcIdx = -1;
					_inDrag = true;
				}
				
			}
		}

		/// <summary>
		/// Only string data is accepted, and as a copy; the move itself is done in DragDrop.
		/// </summary>
		private void selectedListBox_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if(e.Data.GetDataPresent(DataFormats.StringFormat))
				e.Effect = DragDropEffects.Copy;
			else e.Effect = DragDropEffects.None;
		}

		private void selectedListBox_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Drags from availListBox never reach here, since its MouseMove starts nothing.
			if(_dragDropSrcIdx==-1)
				return; //someone else's DnD (from avail)

			// The event gives screen coordinates, so they are converted to list coordinates before
			// hit testing.
			int indx = selectedListBox.IndexFromPoint(
				selectedListBox.PointToClient(new System.Drawing.Point(e.X, e.Y)));
			if(e.Data.GetDataPresent(DataFormats.StringFormat))
			{
				if(indx >= 0 && indx < selectedListBox.Items.Count)
				{
					// The item is inserted before the target and then the original removed; with A
					// B C D E, dragging B (1) onto D (3) gives A C B D E, and dragging D onto B
					// removes index 4, giving A D B C E.
					selectedListBox.Items.Insert(indx, e.Data.GetData(DataFormats.Text));
					selectedListBox.ClearSelected();
					selectedListBox.SelectedIndex = indx;

					//remove original item
					if(_dragDropSrcIdx<indx)
					{
						selectedListBox.Items.RemoveAt(_dragDropSrcIdx);
					}
					else
					{
						selectedListBox.Items.RemoveAt(_dragDropSrcIdx+1);
					}
				}
				else
				{
					// A drop outside any row inserts at Count-1 and then removes the source index.
					selectedListBox.Items.Insert(selectedListBox.Items.Count-1, e.Data.GetData(DataFormats.Text));
					selectedListBox.ClearSelected();
					selectedListBox.SelectedIndex = indx;
					selectedListBox.Items.RemoveAt(_dragDropSrcIdx);
				}
			}
		}

		/// <summary>
		/// Records a start point and source flag only; no drag is ever started from this list.
		/// </summary>
		private void availListBox_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			_dragDownX = e.X;
			_dragDownY = e.Y;
			_dragFromAvail = true;
		}

		private void availListBox_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		}
		#endregion

		private void SelectColumnsForm_HelpButtonClicked(object sender, CancelEventArgs e)
		{
			// Shows the local manage-columns help text through the shared HelpViewerForm instance.
			HelpViewerForm help = HelpViewerForm.GetInstance();
			help.ShowHelp(this, "help\\managecolumns.txt");
		}

		private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Opens the online manage-columns help page through the shared HelpForm instance.
			HelpForm help = HelpForm.GetInstance();
			help.ShowHelp(this, "http://help.example/olhelp/Configuration/managecolumns.html");
		}	
	}
}

/*
 * The wizard swaps two pages inside pagePanel: a SelectAppFlowToEdit list and an EditAppFlow1
 * editor built around one AppFlow instance. New fills _data from a built-in type chosen in a
 * SelectorDialog, and Next fills it from the stored flow; both then call EditFlow. Back rebuilds
 * the list. Finish reads start, end and config from the editor, then adds the flow or updates it
 * through ProXiConnector, closing with OK on success.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.ProXiViewer.Widgets;

namespace MeldeTo.ProX.ProXiViewer.AppFlow
{
	/// <summary>
	/// Wizard for application flow monitoring. The first page lists the department's flows (new,
	/// edit, remove); the second hosts the flow's own editor, and Finish writes the agents'
	/// templates and stores the flow.
	/// </summary>
	public class AppFlowWizard : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel pagePanel;
		private System.Windows.Forms.Button newButton;
		private System.Windows.Forms.Button removeButton;
		private System.Windows.Forms.Button backButton;
		private System.Windows.Forms.Button nextButton;
		private System.Windows.Forms.Button finishButton;
		private System.Windows.Forms.Button cancelButton;
		private System.ComponentModel.IContainer components = null;

		private ProXiConnector _pc;
		/// <summary>
		/// This page is rebuilt on every ShowSelectPage, so the list shows the state after a
		/// removal.
		/// </summary>
		private Wizard.SelectAppFlowToEdit _selectPage;
		private Wizard.EditAppFlow1 _editPage;
		/// <summary>
		/// The flow on the edit page; its Name is null until a new flow is stored.
		/// </summary>
		private AppFlowData _data;

		public AppFlowWizard(ProXiConnector pc)
		{
			InitializeComponent();
			_pc = pc;
			ProXiUtil.ModifyFormTitle(this, pc);
			ShowSelectPage();
		}

		private void ShowSelectPage()
		{
			_selectPage = new Wizard.SelectAppFlowToEdit(_pc);
			ShowPage(_selectPage, false);
		}

		private void ShowPage(Control page, bool editing)
		{
			pagePanel.Controls.Clear();
			page.Dock = DockStyle.Fill;
			pagePanel.Controls.Add(page);
			// Next and Finish sit at the same spot on the form, so only one of them shows at a
			// time. New and Remove belong to the list page and Back to the editor; Cancel always
			// shows.
			newButton.Visible = removeButton.Visible = nextButton.Visible = !editing;
			backButton.Visible = finishButton.Visible = editing;
		}

		/// <summary>
		/// A fresh instance of the built-in flow of that name, so each visit gets its own editor.
		/// </summary>
		private static AppFlow CreateAppFlow(string name)
		{
			foreach (AppFlow flow in AppFlowManager.BUILTIN_APPFLOWS)
			{
				// The name must match exactly, case included, and the copy needs a public
				// parameterless constructor on the flow's type.
				if (flow.Name.Equals(name))
					return (AppFlow)Activator.CreateInstance(flow.GetType());
			}
			// The method returns null when no built-in flow has that name; nextButton_Click
			// reports that case.
			return null;
		}

		private void EditFlow(AppFlow appFlow)
		{
			// _data must be filled before this call, because its Config is handed to the editor.
			_editPage = new Wizard.EditAppFlow1(_pc, appFlow, _data.Config);
			ShowPage(_editPage, true);
		}

		private string GetSelectedFlowName()
		{
			ArrayList sel = _selectPage.GetSelectedFlows();
			if (sel.Count == 0)
			{
				ProXiUtil.ErrorDialog(this, "No Application Flow Selected", "Please select an application flow.");
				return null;
			}
			// When several flows are selected, only the first is used.
			return (string)sel[0];
		}

		private void newButton_Click(object sender, EventArgs e)
		{
			ArrayList names = new ArrayList();
			foreach (AppFlow flow in AppFlowManager.BUILTIN_APPFLOWS)
			{
				names.Add(flow.Name);
			}
			// The first built-in flow's name is the preset choice, and an empty answer counts as
			// cancel.
			SelectorDialog sd = new SelectorDialog("New Application Flow", "Application Flow:", (string)names[0], names, true, false);
			if (sd.ShowDialog(this) != DialogResult.OK || sd.GetResult().Equals(""))
				return;
			AppFlow appFlow = CreateAppFlow(sd.GetResult());
			// Name is left unset, so Finish treats this as a new flow; the label starts out as the
			// type's name.
			_data = new AppFlowData();
			_data.Label = appFlow.Name;
			EditFlow(appFlow);
		}

		private void nextButton_Click(object sender, EventArgs e)
		{
			string name = GetSelectedFlowName();
			if (name == null)
				return;
			ApplicationFlowData flow = _pc.GetApplicationFlow(name);
			if (flow == null)
				return;
			// The stored Type, not the flow's own name, picks the editor class.
			AppFlow appFlow = CreateAppFlow(flow.Type);
			if (appFlow == null)
			{
				ProXiUtil.ErrorDialog(this, "Unknown Application Flow", "The application flow type " + flow.Type + " is not known.");
				return;
			}
			// Copying Name marks the flow as existing, so Finish updates it instead of adding it;
			// CustomerID and Config carry over.
			_data = new AppFlowData();
			_data.Name = flow.Name;
			_data.Label = flow.Label;
			_data.CustomerID = flow.CustomerId;
			_data.Config = flow.Parameters;
			EditFlow(appFlow);
		}

		private void removeButton_Click(object sender, EventArgs e)
		{
			string name = GetSelectedFlowName();
			if (name == null)
				return;
			if (MessageBox.Show(this, "Remove the selected application flow?", "Confirm", MessageBoxButtons.OKCancel) == DialogResult.OK)
			{
				// The select page is rebuilt only after a confirmed removal.
				_pc.RemoveApplicationFlow(name);
				ShowSelectPage();
			}
		}

		private void backButton_Click(object sender, EventArgs e)
		{
			ShowSelectPage();
		}

		private void finishButton_Click(object sender, EventArgs e)
		{
			try
			{
				if (!_editPage.ConfigureAppFlow())
				{
					ProXiUtil.ErrorDialog(this, "Incomplete Application Flow", "Please complete the settings of the application flow.");
					return;
				}
			}
			catch (IndexOutOfRangeException)
			{
				// The editors' GetConfig index their agent lists with -1 while an agent is not chosen.
				ProXiUtil.ErrorDialog(this, "Incomplete Application Flow", "Please complete the settings of the application flow.");
				return;
			}
			catch (Exception ex)
			{
				ProXiUtil.ErrorDialog(this, "Error Configuring Application Flow", ex);
				return;
			}
			_data.FlowStart = _editPage.GetStartPoint();
			_data.FlowEnd = _editPage.GetEndPoint();
			_data.Config = _editPage.GetConfig();
			bool isNew = _data.Name == null;
			if (isNew)
			{
				// Example: a flow type named T gets a name made of T, an underscore, and the 32
				// hex digits of a new Guid written without hyphens.
				_data.Name = _editPage.GetAppFlow().Name + "_" + Guid.NewGuid().ToString("N");
				// Only new flows take their customer from the end point; an edited flow keeps the
				// CustomerID it was loaded with.
				_data.CustomerID = _pc.GetCustomerName(_data.FlowEnd);
			}
			ApplicationFlowData flow = new ApplicationFlowData(_pc.DepartmentId, _data.Name, _editPage.GetAppFlow().Name,
				_data.FlowStart, _data.FlowEnd, _data.CustomerID, _data.Label, _data.Config);
			// If the call returns false, the wizard stays open with the editor still showing.
			if (isNew ? _pc.AddApplicationFlow(flow) : _pc.UpdateApplicationFlow(flow))
			{
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.pagePanel = new System.Windows.Forms.Panel();
			this.newButton = new System.Windows.Forms.Button();
			this.removeButton = new System.Windows.Forms.Button();
			this.backButton = new System.Windows.Forms.Button();
			this.nextButton = new System.Windows.Forms.Button();
			this.finishButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// pagePanel
			// 
			this.pagePanel.Location = new System.Drawing.Point(4, 4);
			this.pagePanel.Name = "pagePanel";
			this.pagePanel.Size = new System.Drawing.Size(450, 350);
			this.pagePanel.TabIndex = 0;
			// 
			// newButton
			// 
			this.newButton.Location = new System.Drawing.Point(10, 362);
			this.newButton.Name = "newButton";
			this.newButton.Size = new System.Drawing.Size(75, 23);
			this.newButton.TabIndex = 1;
			this.newButton.Text = "&New...";
			this.newButton.Click += new System.EventHandler(this.newButton_Click);
			// 
			// removeButton
			// 
			this.removeButton.Location = new System.Drawing.Point(91, 362);
			this.removeButton.Name = "removeButton";
			this.removeButton.Size = new System.Drawing.Size(75, 23);
			this.removeButton.TabIndex = 2;
			this.removeButton.Text = "&Remove";
			this.removeButton.Click += new System.EventHandler(this.removeButton_Click);
			// 
			// backButton
			// 
			this.backButton.Location = new System.Drawing.Point(210, 362);
			this.backButton.Name = "backButton";
			this.backButton.Size = new System.Drawing.Size(75, 23);
			this.backButton.TabIndex = 3;
			this.backButton.Text = "< &Back";
			this.backButton.Click += new System.EventHandler(this.backButton_Click);
			// 
			// nextButton
			// 
			this.nextButton.Location = new System.Drawing.Point(291, 362);
			this.nextButton.Name = "nextButton";
			this.nextButton.Size = new System.Drawing.Size(75, 23);
			this.nextButton.TabIndex = 4;
			this.nextButton.Text = "&Next >";
			this.nextButton.Click += new System.EventHandler(this.nextButton_Click);
			// 
			// finishButton
			// 
			this.finishButton.Location = new System.Drawing.Point(291, 362);
			this.finishButton.Name = "finishButton";
			this.finishButton.Size = new System.Drawing.Size(75, 23);
			this.finishButton.TabIndex = 5;
			this.finishButton.Text = "&Finish";
			this.finishButton.Click += new System.EventHandler(this.finishButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(372, 362);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 6;
			this.cancelButton.Text = "Cancel";
			// 
			// AppFlowWizard
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(458, 394);
			this.Controls.Add(this.pagePanel);
			this.Controls.Add(this.newButton);
			this.Controls.Add(this.removeButton);
			this.Controls.Add(this.backButton);
			this.Controls.Add(this.nextButton);
			this.Controls.Add(this.finishButton);
			this.Controls.Add(this.cancelButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AppFlowWizard";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Configure Application Flow Monitoring";
			this.ResumeLayout(false);
		}
		#endregion
	}
}

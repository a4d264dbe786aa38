/*
 * Edits the settings of the direct Citrix flow and turns them into monitoring. InitializeForm
 * loads the client agents from the connector and puts the same names, in the same order, into both
 * the list and the combo, so a control's index is also the index into _clientIDs; it must run
 * before SetConfig or GetConfig. SetConfig selects the stored IDs, and GetConfig writes the
 * selections back into the same Hashtable. Configure reads such a table and adds one ICA check for
 * each listed client agent.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace MeldeTo.ProX.ProXiViewer.AppFlow.Builtin
{
    /// <summary>
    /// Editor for the direct access flow: the client agents reach the Citrix server over ICA
    /// themselves, so each of them gets the ICA check. Its config uses the web access editor's
    /// key names.
    /// </summary>
    public class CitrixDirectAccessEditor : UserControl, IAppFlowEditor
    {
        private ProXiConnector _pc;

        /// <summary>
        /// Starts empty so GetConfig has a table to fill before any SetConfig; SetConfig replaces
        /// it with the caller's table.
        /// </summary>
        private Hashtable _cfg = new Hashtable();
        private string[] _clientIDs = new string[0];
        private string[] _clientNames = null;

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListBox clientAgentListBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox serverAgentComboBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox serverAgentPortTextBox;
        private System.Windows.Forms.Label label5;
        private System.ComponentModel.IContainer components = null;

        public CitrixDirectAccessEditor()
        {
            InitializeComponent();
        }

        public void InitializeForm(ProXiConnector pc)
        {
            this._pc = pc;
            CitrixWebAccessEditor.LoadClients(pc, out _clientIDs, out _clientNames);
            this.clientAgentListBox.Items.AddRange(_clientNames);
            this.serverAgentComboBox.Items.AddRange(_clientNames);
        }

        public void SetConfig(Hashtable cfg)
        {
            this._cfg = cfg;
            if (this._cfg == null || this._cfg.Count == 0)
            {
                return;
            }
            // Client agents are stored as IDs, each followed by a newline, so "a", "b" gives a
            // then newline, b then newline; splitting yields "a", "b" and an empty piece. The
            // empty piece, like any ID that is no longer loaded, finds index -1 and selects
            // nothing.
            String clientAgentStr = (String)this._cfg[CitrixWebAccessEditor.CLIENTAGENT];
            if (clientAgentStr != null)
            {
                foreach (String clientAgent in clientAgentStr.Split('\n'))
                {
                    int index = Array.IndexOf(_clientIDs, clientAgent);
                    if (index != -1)
                    {
                        clientAgentListBox.SetSelected(index, true);
                    }
                }
            }
            // An unknown or missing server agent gives -1, which leaves the combo with no
            // selection.
            serverAgentComboBox.SelectedIndex = Array.IndexOf(_clientIDs, this._cfg[CitrixWebAccessEditor.SERVERAGENT]);
            // Without a stored port the box keeps its default text 1494.
            if (this._cfg[CitrixWebAccessEditor.SERVERPORT] != null)
            {
                serverAgentPortTextBox.Text = (String)this._cfg[CitrixWebAccessEditor.SERVERPORT];
            }
        }

        public Hashtable GetConfig()
        {
            String clientAgents = "";
            foreach (int index in this.clientAgentListBox.SelectedIndices)
            {
                // With IDs x, y and z and rows 0 and 2 selected, this builds x and z, each
                // followed by a newline, which is the form SetConfig splits.
                clientAgents += _clientIDs[index] + "\n";
            }
            _cfg[CitrixWebAccessEditor.CLIENTAGENT] = clientAgents;
            // Needs a server agent chosen, because its combo index is looked up in _clientIDs.
            _cfg[CitrixWebAccessEditor.SERVERAGENT] = _clientIDs[this.serverAgentComboBox.SelectedIndex];
            _cfg[CitrixWebAccessEditor.SERVERPORT] = this.serverAgentPortTextBox.Text;
            return _cfg;
        }

        /// <summary>
        /// Gives each client agent's flow template the ICA check of the server agent; false when
        /// the config is empty.
        /// </summary>
        public bool Configure(Hashtable cfg)
        {
            if (cfg == null || cfg.Count == 0)
            {
                return false;
            }
            String endServer = (String)cfg[CitrixWebAccessEditor.SERVERAGENT];
            String port = (String)cfg[CitrixWebAccessEditor.SERVERPORT];
            foreach (String clientAgent in ((String)cfg[CitrixWebAccessEditor.CLIENTAGENT]).Split('\n'))
            {
                // Skips blank pieces, such as the empty one after the trailing newline.
                if (clientAgent.Trim().Length > 0)
                {
                    CitrixWebAccessEditor.AddIcaCheck(_pc, clientAgent, CitrixDirectAccess.FLOWNAME, endServer, port);
                }
            }
            return true;
        }

        /// <summary>
        /// Returns the whole newline-joined client list, as last set or gathered into _cfg.
        /// </summary>
        public String GetStartPoint()
        {
            return (String)this._cfg[CitrixWebAccessEditor.CLIENTAGENT];
        }

        public String GetEndPoint()
        {
            return (String)this._cfg[CitrixWebAccessEditor.SERVERAGENT];
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.clientAgentListBox = new System.Windows.Forms.ListBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.serverAgentComboBox = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.serverAgentPortTextBox = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 20);
            this.label1.Name = "label1";
            this.label1.Text = "Citrix Client Agent:";
            // 
            // clientAgentListBox
            // 
            this.clientAgentListBox.Location = new System.Drawing.Point(101, 20);
            this.clientAgentListBox.Name = "clientAgentListBox";
            this.clientAgentListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.clientAgentListBox.Size = new System.Drawing.Size(149, 160);
            this.clientAgentListBox.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(256, 20);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(184, 51);
            this.label2.Text = "Use Shift-/Ctrl- Click to select more than one entry.";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 199);
            this.label3.Name = "label3";
            this.label3.Text = "Citrix Server Agent:";
            // 
            // serverAgentComboBox
            // 
            this.serverAgentComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.serverAgentComboBox.Location = new System.Drawing.Point(101, 196);
            this.serverAgentComboBox.Name = "serverAgentComboBox";
            this.serverAgentComboBox.Size = new System.Drawing.Size(139, 21);
            this.serverAgentComboBox.TabIndex = 2;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(246, 199);
            this.label4.Name = "label4";
            this.label4.Text = "ICA Listening Port:";
            // 
            // serverAgentPortTextBox
            // 
            this.serverAgentPortTextBox.Location = new System.Drawing.Point(346, 196);
            this.serverAgentPortTextBox.Name = "serverAgentPortTextBox";
            this.serverAgentPortTextBox.Size = new System.Drawing.Size(49, 20);
            this.serverAgentPortTextBox.TabIndex = 3;
            this.serverAgentPortTextBox.Text = "1494";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(401, 199);
            this.label5.Name = "label5";
            this.label5.Text = "/TCP";
            // 
            // CitrixDirectAccessEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.clientAgentListBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.serverAgentComboBox);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.serverAgentPortTextBox);
            this.Controls.Add(this.label5);
            this.Name = "CitrixDirectAccessEditor";
            this.Size = new System.Drawing.Size(450, 275);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}

/*
 * A WinForms editor for the Citrix web-access flow: the user picks client agents, an external URL,
 * the agent on the IIS server, the end server agent and its ICA port, and the choices are kept in
 * a Hashtable under the string keys declared below. InitializeForm must run first, because it
 * fills every list from LoadClients so that list index i stands for _clientIDs[i], which SetConfig
 * and GetConfig rely on. Configure turns the stored settings into per-agent templates: each chosen
 * client agent gets a URL check, and the IIS agent's template gets an ICA port check toward the
 * end server.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.Common.Db;

namespace MeldeTo.ProX.ProXiViewer.AppFlow.Builtin
{
    public class CitrixWebAccessEditor : UserControl, IAppFlowEditor
    {
        /// <summary>
        /// Connector set by InitializeForm; Configure uses it to read and save templates.
        /// </summary>
        private ProXiConnector _pc;

        /// <summary>
        /// Current flow settings, keyed by the constants below; SetConfig replaces the whole map,
        /// and GetConfig overwrites its entries from the controls.
        /// </summary>
        private Hashtable _cfg = new Hashtable();
        /// <summary>
        /// Stays null until InitializeForm runs; afterwards it is parallel to _clientNames and to
        /// the items of all three selection controls.
        /// </summary>
        private string[] _clientIDs = null;
        private string[] _clientNames = null;

        /// <summary>
        /// Holds the chosen client agent IDs as one string, each followed by "\n".
        /// </summary>
        public static String CLIENTAGENT = "CLIENTAGENT";
        public static String IISURL = "IISURL";
        public static String IISAGENT = "IISAGENT";
        public static String SERVERAGENT = "SERVERAGENT";
        public static String SERVERPORT = "SERVERPORT";

        /// <summary>
        /// Shown in the port box until a stored port replaces it.
        /// </summary>
        private static string DEFAULT_ICA_PORT = "1494";

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox iisAgentComboBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox urlTextBox;
        private System.Windows.Forms.ComboBox serverAgentComboBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox serverAgentPortTextBox;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ListBox clientAgentListBox;
        private System.Windows.Forms.Label label7;
        private System.ComponentModel.IContainer components = null;
        public CitrixWebAccessEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Call this before SetConfig or GetConfig. Names are added to all three controls in the
        /// same sorted order, so an index chosen in any of them maps to the same entry of
        /// _clientIDs.
        /// </summary>
        public void InitializeForm(ProXiConnector pc)
        {
            this._pc = pc;

            serverAgentPortTextBox.Text = DEFAULT_ICA_PORT;

            LoadClients(pc, out _clientIDs, out _clientNames);

            for (int cx = 0; cx < _clientNames.Length; cx++)
            {
                String clientName = _clientNames[cx];

                this.clientAgentListBox.Items.Add(clientName);
                this.iisAgentComboBox.Items.Add(clientName);
                this.serverAgentComboBox.Items.Add(clientName);
            }

            // Starts with nothing selected, so only SetConfig or the user picks agents.
            this.clientAgentListBox.SelectedIndex = -1;
            this.iisAgentComboBox.SelectedIndex = -1;
            this.serverAgentComboBox.SelectedIndex = -1;
        }

        /// <summary>
        /// The clients the user may see, sorted by name, with their IDs in the same order, so item
        /// i of a list filled from the names is client i.
        /// </summary>
        internal static void LoadClients(ProXiConnector pc, out String[] clientIDs, out String[] clientNames)
        {
            // A null filter lets every client through; otherwise only IDs contained in the filter
            // are kept.
            ArrayList filterList = UserManager.GetAllowedSystemsList();
           
            Hashtable h = pc.GetClientIdtoClientNameLookup();
            ArrayList ids = new ArrayList();
            ArrayList names = new ArrayList();

            foreach (Object key in h.Keys)
            {
                String clientID = (String)key;

                if (filterList != null && !filterList.Contains(clientID))
                {
                    continue;
                }
                ids.Add(clientID);
                names.Add(h[clientID]);
            }
            clientIDs = (String[])ids.ToArray(typeof(String));
            clientNames = (String[])names.ToArray(typeof(String));
            // Sorting names as keys reorders the IDs with them; for example, names ["b","a"] with
            // IDs ["2","1"] become ["a","b"] and ["1","2"].
            Array.Sort(clientNames, clientIDs);
        }

        /// <summary>
        /// A null or empty map is stored as is and leaves the controls as InitializeForm set them.
        /// </summary>
        public void SetConfig(Hashtable cfg)
        {
            this._cfg = cfg;
            if (this._cfg == null || this._cfg.Count == 0)
            {
                return;
            }

            String clientAgentStr = (String)this._cfg[CLIENTAGENT];
            String iisUrl = (String)this._cfg[IISURL];
            String iisClient = (String)this._cfg[IISAGENT];
            String endServer = (String)this._cfg[SERVERAGENT];
            String port = (String)this._cfg[SERVERPORT];

            if (clientAgentStr != null)
            {
                // The string GetConfig builds ends in "\n", so the split yields a trailing empty
                // entry; it matches no ID and is passed over by the IndexOf test.
                String[] clientAgents = clientAgentStr.Split('\n');
                foreach (String clientAgent in clientAgents)
                {

                    if (clientAgent == null)
                    {
                        continue;
                    }

                    // IDs missing from the current client list, such as filtered-out agents,
                    // select nothing.
                    int index = Array.IndexOf(_clientIDs, clientAgent);
                    if (index != -1)
                    {
                        clientAgentListBox.SelectedIndex = index;
                    }
                }
            }

            if (iisUrl != null)
            {
                this.urlTextBox.Text = iisUrl;
            }

            if (iisClient != null)
            {
                // An ID no longer in the list leaves the combo box with no selection.
                int index = Array.IndexOf(_clientIDs, iisClient);
                if (index != -1)
                {
                    iisAgentComboBox.SelectedIndex = index;
                }
            }

            if (endServer != null)
            {
                int index = Array.IndexOf(_clientIDs, endServer);
                if (index != -1)
                {
                    serverAgentComboBox.SelectedIndex = index;
                }
            }

            if (port != null)
            {
                this.serverAgentPortTextBox.Text = port;
            }
        }

        /// <summary>
        /// Writes the control state back into the current map and returns that same map. For
        /// example, selecting agents "7" and "9" stores "7\n9\n". Both combo boxes need a
        /// selection, because an index of -1 cannot be used to look up _clientIDs.
        /// </summary>
        public Hashtable GetConfig()
        {
            _cfg[CLIENTAGENT] = "";
            foreach (int index in this.clientAgentListBox.SelectedIndices)
            {
                _cfg[CLIENTAGENT] += _clientIDs[index] + "\n";
            }
            _cfg[IISURL] = this.urlTextBox.Text;
            _cfg[IISAGENT] = _clientIDs[this.iisAgentComboBox.SelectedIndex];
            _cfg[SERVERAGENT] = _clientIDs[this.serverAgentComboBox.SelectedIndex];
            _cfg[SERVERPORT] = this.serverAgentPortTextBox.Text;

            return _cfg;
        }

        /// <summary>
        /// Works from the settings stored in _cfg and returns false when there are none. Otherwise
        /// it returns true after saving the URL template of each client agent and the ICA template
        /// of the IIS agent.
        /// </summary>
        public bool Configure(Hashtable cfg)
        {
            if (this._cfg == null || this._cfg.Count == 0)
            {
                return false;
            }

            String clientAgentStr = (String)this._cfg[CLIENTAGENT];
            String iisUrl = (String)this._cfg[IISURL];
            String iisClient = (String)this._cfg[IISAGENT];
            String endServer = (String)this._cfg[SERVERAGENT];
            String port = (String)this._cfg[SERVERPORT];

            String[] clientAgents = new string[0];
            if (clientAgentStr != null)
            {
                clientAgents = clientAgentStr.Split('\n');
            }

            foreach (String clientAgent in clientAgents)
            {
                // Skips blank entries, such as the one after the final "\n".
                if (clientAgent.Trim().Equals(String.Empty))
                {
                    continue;
                }

                String agentWebTemplateName = AppFlowManager.GetTemplateName(clientAgent, CitrixWebAccess.FLOWNAME);
                // Each agent's template for this flow is fetched, or created empty, before URL
                // alarms are switched on.
                ClientConfiguration agentClientConfiguration = AppFlowManager.GetCreateClientConfiguration(this._pc, clientAgent, agentWebTemplateName);
                agentClientConfiguration.IsUrlAlarmsEnabled = true;

                ArrayList urlEntries = agentClientConfiguration.Urls;
                bool found = false;
                // The external URL is added only when it is absent, so running Configure again
                // does not duplicate the entry.
                foreach (UrlEntry entry in urlEntries)
                {
                    if (entry.Url.Equals(iisUrl))
                    {
                        found = true;
                        break;
                    }
                }

                if (!found)
                {
                    UrlEntry urlEntry = new UrlEntry(iisUrl, iisUrl, 300, 10, 2000, "", false, "", false);
                    urlEntries.Add(urlEntry);
                }

                agentClientConfiguration.Urls = urlEntries;
                this._pc.SaveConfigurationGroup(agentWebTemplateName, clientAgent, agentClientConfiguration, false);
            }

            // Setup ICA checks
            AddIcaCheck(this._pc, iisClient, CitrixWebAccess.FLOWNAME, endServer, port);

            return true;
        }

        /// <summary>
        /// Has the agent's template for the flow check the ICA port of the end server agent.
        /// </summary>
        internal static void AddIcaCheck(ProXiConnector pc, String agentID, String flowName, String endServer, String port)
        {
            String clientIisTemplateName = AppFlowManager.GetTemplateName(agentID, flowName);
            ClientConfiguration iisConfig = AppFlowManager.GetCreateClientConfiguration(pc, agentID, clientIisTemplateName);
            iisConfig.IsIcaAlarmsEnabled = true;

            String endServerStr = "xxx.xxx.xxx.xxx";
            ArrayList agentIPs = new ArrayList();
            agentIPs.Add(endServer);
            // Looks up the end server agent's IP in the agent metadata. An empty result or a blank
            // value falls back to the agent's client name as the host.
            String[] realIPs = pc.GetMetadataColumnValues(DbConnector.AgentIPColumn, agentIPs);
            if (realIPs.Length == 0 || realIPs[0].Trim().Equals(String.Empty))
            {
                endServerStr = pc.GetClientName(endServer);
            }
            else
            {
                endServerStr = realIPs[0];
            }

            int intPort = 1494;
            // An unparsable port keeps the default ICA port.
            if (!Int32.TryParse(port, out intPort)) intPort = 1494;

            ArrayList icaPorts = iisConfig.IcaPorts;
            bool foundICAEntry = false;
            // An entry counts as present only when both host and port match, so the same host
            // checked on port 2598 and on port 1494 keeps two entries.
            foreach (Object icaPortObj in icaPorts)
            {
                IcaPortEntry entry = (IcaPortEntry)icaPortObj;
                if (entry.Host.Equals(endServerStr) && entry.Port == intPort)
                {
                    foundICAEntry = true;
                    break;
                }
            }

            if (!foundICAEntry)
            {
                IcaPortEntry icaPortEntry = new IcaPortEntry(endServerStr, intPort, 300, 100, 2000);
                icaPorts.Add(icaPortEntry);
            }

            // Assigns the list back before saving, so the template holds the added entry.
            iisConfig.IcaPorts = icaPorts;
            pc.SaveConfigurationGroup(clientIisTemplateName, agentID, iisConfig, false);
        }

        /// <summary>
        /// Returns the whole newline-separated agent string, including the trailing "\n", not a
        /// single ID.
        /// </summary>
        public String GetStartPoint()
        {
            return (String)this._cfg[CLIENTAGENT];
        }

        /// <summary>
        /// Returns the end server agent's ID, or null when the settings lack it.
        /// </summary>
        public String GetEndPoint()
        {
            return (String)this._cfg[SERVERAGENT];
        }

        /// <summary>
        /// Disposes the designer's component container together with the control.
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
        /// The client agent list allows multiple selection, and both combo boxes use DropDownList
        /// so that only listed agents can be chosen.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.iisAgentComboBox = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.urlTextBox = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.serverAgentComboBox = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.serverAgentPortTextBox = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.clientAgentListBox = new System.Windows.Forms.ListBox();
            this.label7 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(92, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Citrix Client Agent:";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.iisAgentComboBox);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.urlTextBox);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Location = new System.Drawing.Point(6, 113);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(434, 112);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "IIS Server/Citrix Access Gateway";
            // 
            // iisAgentComboBox
            // 
            this.iisAgentComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.iisAgentComboBox.FormattingEnabled = true;
            this.iisAgentComboBox.Location = new System.Drawing.Point(12, 76);
            this.iisAgentComboBox.Name = "iisAgentComboBox";
            this.iisAgentComboBox.Size = new System.Drawing.Size(139, 21);
            this.iisAgentComboBox.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(9, 60);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(408, 23);
            this.label3.TabIndex = 2;
            this.label3.Text = "Agent on IIS Server (Install a Server Agent if one was not previous installed.)";
            // 
            // urlTextBox
            // 
            this.urlTextBox.Location = new System.Drawing.Point(13, 37);
            this.urlTextBox.Name = "urlTextBox";
            this.urlTextBox.Size = new System.Drawing.Size(415, 20);
            this.urlTextBox.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(10, 21);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(190, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "External URL (https://citrix.myco.com):";
            // 
            // serverAgentComboBox
            // 
            this.serverAgentComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.serverAgentComboBox.FormattingEnabled = true;
            this.serverAgentComboBox.Location = new System.Drawing.Point(101, 236);
            this.serverAgentComboBox.Name = "serverAgentComboBox";
            this.serverAgentComboBox.Size = new System.Drawing.Size(139, 21);
            this.serverAgentComboBox.TabIndex = 4;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(3, 239);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(97, 13);
            this.label4.TabIndex = 3;
            this.label4.Text = "Citrix Server Agent:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(246, 239);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(94, 13);
            this.label5.TabIndex = 5;
            this.label5.Text = "ICA Listening Port:";
            // 
            // serverAgentPortTextBox
            // 
            this.serverAgentPortTextBox.Location = new System.Drawing.Point(346, 236);
            this.serverAgentPortTextBox.Name = "serverAgentPortTextBox";
            this.serverAgentPortTextBox.Size = new System.Drawing.Size(49, 20);
            this.serverAgentPortTextBox.TabIndex = 6;
            this.serverAgentPortTextBox.Text = "1494";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(401, 239);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(33, 13);
            this.label6.TabIndex = 7;
            this.label6.Text = "/TCP";
            // 
            // clientAgentListBox
            // 
            this.clientAgentListBox.FormattingEnabled = true;
            this.clientAgentListBox.Location = new System.Drawing.Point(101, 20);
            this.clientAgentListBox.Name = "clientAgentListBox";
            this.clientAgentListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.clientAgentListBox.Size = new System.Drawing.Size(149, 82);
            this.clientAgentListBox.TabIndex = 8;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(256, 20);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(184, 51);
            this.label7.TabIndex = 9;
            this.label7.Text = "Use Shift-/Ctrl- Click to select more than one entry.";
            // 
            // CitrixWebAccessEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.serverAgentPortTextBox);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.serverAgentComboBox);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.clientAgentListBox);
            this.Name = "CitrixWebAccessEditor";
            this.Size = new System.Drawing.Size(450, 275);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}

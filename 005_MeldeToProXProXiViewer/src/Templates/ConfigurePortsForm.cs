/*
 * Edits the port-monitoring part of a ClientConfiguration through three list boxes of "port/TYPE"
 * strings: desired listening ports, banned ports and allowed ports. The constructor stores the
 * configuration and LoadForm turns its entries into those strings. The Add, Remove and Clear
 * handlers then edit only the list boxes. Only the Ok button calls BuildConfig, which parses the
 * strings back into PortEntry and AllowedPortEntry lists and writes them, with the checkbox state,
 * into the same configuration object. Cancel closes without writing anything.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using MeldeTo.ProX.ProXiViewer.Widgets;
using MeldeTo.ProX.Common.Data;


namespace MeldeTo.ProX.ProXiViewer.Templates
{
    public partial class ConfigurePortsForm : System.Windows.Forms.Form
    {
        private ClientConfiguration _cfg;

        public ClientConfiguration ClientConfig
        {
            get { return _cfg; }
            set { _cfg = value; }
        }

        /// <summary>
        /// Receives the configuration it reads and later writes; a null cfg makes LoadForm throw
        /// while the form is being built.
        /// </summary>
        public ConfigurePortsForm(ClientConfiguration cfg)
        {
            // Must run before LoadForm, which fills the list boxes created here.
            InitializeComponent();
            
            _cfg = cfg;

            LoadForm();
        }

        #region ButtonHandlers

        private void cancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // Writes the edited lists into _cfg before closing; this is the only path that changes
            // the configuration.
            BuildConfig();

            Close();
        }

        /// <summary>
        /// Turns each entry into "port/" plus "TCP" or "UDP", for example 1494 with TCP becoming
        /// "1494/TCP". A type that is neither leaves a bare "1494/", which the getters later read
        /// back as TCP.
        /// </summary>
        private void LoadForm()
        {

            String data;

            // load the monitored ports
            foreach (PortEntry entry in _cfg.MonitoredPorts)
            {
                data = entry.Port + "/";
                if (entry.Type == PortType.TCP)
                    data += "TCP";

                if (entry.Type == PortType.UDP)
                    data += "UDP";

                // AlarmWithPortDown decides which list an entry belongs to, and getMonitoredPorts
                // restores the flag from that list: true for desired listening, false for banned.
                if (entry.AlarmWithPortDown)
                {
                    listeningPortListBox.Items.Add(data);
                }
                else
                {
                    notListeningPortListBox.Items.Add(data);
                }


            }

            detectNotAllowedListeningPortsCheckBox.Checked = _cfg.IsAllowedPortAlarmsEnabled;
            // load allowed ports
            foreach (AllowedPortEntry entry in _cfg.AllowedPorts)
            {   
                data = entry.Port + "/";
                if (entry.Type == PortType.TCP)
                    data += "TCP";

                if (entry.Type == PortType.UDP)
                    data += "UDP";

                allowedListeningListBox.Items.Add(data);

            }
        }

        private void winButton2_Click(object sender, EventArgs e)
        {
            HelpViewerForm viewer = HelpViewerForm.GetInstance();
            viewer.ShowHelp("help\\advcfg_port.txt");
        }

        private void addListeningPortButton_Click(object sender, EventArgs e)
        {
            // The dialog text is parsed on OK. For example " 1494/tcp " is trimmed, split into
            // "1494" and "tcp", and stored as "1494/TCP". "0080/udp" is stored as "80/UDP" because
            // the number is re-printed after parsing.
            InputDialog dialog = new InputDialog("Add Listening Port...", "Port (i.e., '1494/TCP' or '55/UDP'): ", "");

            DialogResult result = dialog.ShowDialog(this);
            if (result == DialogResult.OK)
            {
                string portString = dialog.GetResult();

                try
                {
                    String s = portString.Trim();
                    String[] split = s.Split('/');

                    // Input without a '/' has no split[1], so the index error lands in the catch
                    // below, as do a bad number and the explicit throw. Text after a second '/' is
                    // dropped, so "55/UDP/x" becomes "55/UDP".
                    if (split[1].ToUpper().Equals("TCP") || split[1].ToUpper().Equals("UDP"))
                    {
                        int port = Int32.Parse(split[0]);

                        portString = port + "/" + split[1].ToUpper();

                        // Duplicates are not checked here, so the same port can appear twice in
                        // this list.
                        listeningPortListBox.Items.Add(portString);
                       
                        // add to allowed ports also if not there.
                        if (allowedListeningListBox.Items.Contains(portString) == false)
                            allowedListeningListBox.Items.Add(portString);
                    }
                    else
                        throw new Exception();
                }
                catch (Exception)
                {

                    ProXiUtil.ErrorDialog(this, "Invalid Format", "Format for ports should be <port>/<type>. For example, '1492/TCP' or '33/UDP'.");
                }
                
               
            }
        }

        private void removeListeningPortButton_Click(object sender, EventArgs e)
        {
            // Button2 (Cancel) is the default, so pressing Enter keeps the list unchanged.
            DialogResult r = MessageBox.Show(this,
                 "Remove selected ports from the list of monitored listening ports?",
                "Confirm",
                MessageBoxButtons.OKCancel,
                MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button2);

            if (r.Equals(DialogResult.Cancel))
                return;


            // Copies the selection first, because removing items from the list box changes
            // SelectedItems while it would still be enumerated.
            ArrayList removeList = new ArrayList(this.listeningPortListBox.SelectedItems);

            foreach (String item in removeList)
            {
                // Removes the first equal string, so with duplicates only one copy goes per
                // selected item.
                listeningPortListBox.Items.Remove(item);
            }
        }

        private void clerListeningPortButton_Click(object sender, EventArgs e)
        {
            DialogResult r = DialogResult.Cancel;

            r = MessageBox.Show(this,
                 "Remove ALL ports from the list of monitored listening ports?",
                "Confirm",
                MessageBoxButtons.OKCancel,
                MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button2);

            if (r.Equals(DialogResult.Cancel))
                return;


            listeningPortListBox.Items.Clear();

        }

        /// <summary>
        /// Same parsing and normalization as the listening-port add, but the result goes only to
        /// the banned list, and nothing is mirrored into the allowed list.
        /// </summary>
        private void addNotListeningPortButton_Click(object sender, EventArgs e)
        {
            InputDialog dialog = new InputDialog("Add Banned Port...", "Port (i.e., '1492/TCP' or '55/UDP'): ", "");

            DialogResult result = dialog.ShowDialog(this);
            if (result == DialogResult.OK)
            {
                string portString = dialog.GetResult();

                try
                {
                    String s = portString.Trim();
                    String[] split = s.Split('/');

                    if (split[1].ToUpper().Equals("TCP") || split[1].ToUpper().Equals("UDP"))
                    {
                        int port = Int32.Parse(split[0]);

                        portString = port + "/" + split[1].ToUpper();

                        notListeningPortListBox.Items.Add(portString);

                    }
                    else
                        throw new Exception();
                }
                catch (Exception)
                {

                    ProXiUtil.ErrorDialog(this, "Invalid Format", "Format for ports should be <port>/<type>. For example, '1492/TCP' or '33/UDP'.");
                }


            }
        }

        private void removeNotListeningPortButton_Click(object sender, EventArgs e)
        {
            DialogResult r = MessageBox.Show(this,
                 "Remove selected ports from the list of monitored banned ports?",
                "Confirm",
                MessageBoxButtons.OKCancel,
                MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button2);

            if (r.Equals(DialogResult.Cancel))
                return;


            ArrayList removeList = new ArrayList(this.notListeningPortListBox.SelectedItems);

            foreach (String item in removeList)
            {
                notListeningPortListBox.Items.Remove(item);
            }
        }

        private void clearNotListeningPortButton_Click(object sender, EventArgs e)
        {

            DialogResult r = MessageBox.Show(this,
                 "Remove ALL ports from the list of monitored banned ports?",
                "Confirm",
                MessageBoxButtons.OKCancel,
                MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button2);

            if (r.Equals(DialogResult.Cancel))
                return;


            notListeningPortListBox.Items.Clear();
        }

        private void addAllowedListeningPortButton_Click(object sender, EventArgs e)
        {
            InputDialog dialog = new InputDialog("Add Allowed Port...", "Port (i.e., '1492/TCP' or '55/UDP'): ", "");

            DialogResult result = dialog.ShowDialog(this);
            if (result == DialogResult.OK)
            {
                string portString = dialog.GetResult();

                try
                {
                    String s = portString.Trim();
                    String[] split = s.Split('/');

                    if (split[1].ToUpper().Equals("TCP") || split[1].ToUpper().Equals("UDP"))
                    {
                        int port = Int32.Parse(split[0]);

                        portString = port + "/" + split[1].ToUpper();

                        // No duplicate check is made. Adding any allowed port also ticks the
                        // detection checkbox, which turns on the allowed-port alarm when the
                        // dialog is accepted.
                        allowedListeningListBox.Items.Add(portString);

                        detectNotAllowedListeningPortsCheckBox.Checked = true;
                    }
                    else
                        throw new Exception();
                }
                catch (Exception)
                {

                    ProXiUtil.ErrorDialog(this, "Invalid Format", "Format for ports should be <port>/<type>. For example, '1492/TCP' or '33/UDP'.");
                }


            }
        }

        private void removeAllowedListeningPortButton_Click(object sender, EventArgs e)
        {
           DialogResult r = MessageBox.Show(this,
                "Remove selected ports from the list of allowed ports?",
               "Confirm",
               MessageBoxButtons.OKCancel,
               MessageBoxIcon.Question,
               MessageBoxDefaultButton.Button2);

            if (r.Equals(DialogResult.Cancel))
                return;


            ArrayList removeList = new ArrayList(this.allowedListeningListBox.SelectedItems);

            foreach (String item in removeList)
            {
                // A port that is no longer allowed is also dropped from the desired listening
                // list, keeping every desired port inside the allowed list. Banned ports are left
                // as they are.
                allowedListeningListBox.Items.Remove(item);
                // also remove from desired
                if(listeningPortListBox.Items.Contains(item))
                    listeningPortListBox.Items.Remove(item);
            }

        }

        private void clearAllowedListeningPortButton_Click(object sender, EventArgs e)
        {


            DialogResult r = MessageBox.Show(this,
                 "Remove ALL ports from the list of allowed ports?",
                "Confirm",
                MessageBoxButtons.OKCancel,
                MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button2);

            if (r.Equals(DialogResult.Cancel))
                return;


            // Only the allowed list is emptied; desired listening ports stay even though their
            // allowed entries are gone.
            allowedListeningListBox.Items.Clear();

        }




        #endregion

        #region Public Functions

        /// <summary>
        /// Builds the monitored list with desired listening entries first (alarm flag true), then
        /// banned entries (flag false). Any string that fails to split or parse is skipped
        /// silently, so the result can be shorter than the two lists together.
        /// </summary>
        public ArrayList getMonitoredPorts()
        {
            ArrayList arr = new ArrayList();

            string s;
            PortType type;
            int port;
            String[] split;
            PortEntry entry;

            foreach (Object obj in listeningPortListBox.Items)
            {
                s = (string)obj;
                type = PortType.TCP;
                port = 0;

                try
                {
                    String x = s.Trim();
                    split = x.Split('/');
                    // The comparison is exact and case-sensitive. Strings added through the
                    // dialogs are already upper-cased, and any other suffix keeps the TCP default
                    // set above.
                    if (split[1].Equals("TCP"))
                        type = PortType.TCP;
                    else if (split[1].Equals("UDP"))
                        type = PortType.UDP;
                    // For example "80/UDP" yields port 80 with UDP, while a leftover "x/TCP"
                    // throws here and the entry is dropped.
                    port = Int32.Parse(split[0]);

                    entry = new PortEntry(port, type, true);


                    arr.Add(entry);
                }
                catch (Exception)
                {
                    //ignore...
                }

            }

            foreach (Object obj in notListeningPortListBox.Items)
            {
                s = (string)obj;
                type = PortType.TCP;
                port = 0;

                try
                {
                    String x = s.Trim();
                    split = x.Split('/');
                    if (split[1].Equals("TCP"))
                        type = PortType.TCP;
                    else if (split[1].Equals("UDP"))
                        type = PortType.UDP;
                    port = Int32.Parse(split[0]);

                    entry = new PortEntry(port, type, false);


                    arr.Add(entry);
                }
                catch (Exception)
                {
                    //ignore...
                }

            }

            return arr;
        }

        /// <summary>
        /// Reads the checkbox live, so it reflects unsaved changes even after Cancel.
        /// </summary>
        public bool getIsAllowedPortAlarmsEnabled()
        {
            return detectNotAllowedListeningPortsCheckBox.Checked;
        }

        /// <summary>
        /// Parses allowed strings the same way as getMonitoredPorts, skipping unparseable ones. The
        /// items are typed as string in the foreach, so each list item must be a string.
        /// </summary>
        public ArrayList getAllowedPorts()
        {
            ArrayList arr = new ArrayList();

           
            PortType type;
            int port;
            String[] split;
            AllowedPortEntry entry;

            foreach (string s in allowedListeningListBox.Items)
            {

                type = PortType.TCP;
                port = 0;

                try
                {
                    String x = s.Trim();
                    split = x.Split('/');
                    if (split[1].Equals("TCP"))
                        type = PortType.TCP;
                    else if (split[1].Equals("UDP"))
                        type = PortType.UDP;
                    port = Int32.Parse(split[0]);

                    entry = new AllowedPortEntry(port, type);


                    arr.Add(entry);
                }
                catch (Exception)
                {
                    //ignore...
                }

            }

           
            return arr;



        }

        #endregion

        
        #region Private Functions

        /// <summary>
        /// Replaces both lists wholesale rather than merging, so entries removed in the form
        /// disappear from the configuration. Callers see the result on the object passed to the
        /// constructor or through ClientConfig.
        /// </summary>
        private void BuildConfig()
        {
            _cfg.MonitoredPorts = getMonitoredPorts();
            _cfg.AllowedPorts = getAllowedPorts();
            _cfg.IsAllowedPortAlarmsEnabled = detectNotAllowedListeningPortsCheckBox.Checked;

        }

        #endregion

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Uses a shared viewer instance from GetInstance, with this form passed as the owner
            // to ShowHelp.
            HelpForm viewer = HelpForm.GetInstance();

            viewer.ShowHelp(this, "http://www.helpsite.example/olhelp/Configuration/portadv.html");
        }



    }
}

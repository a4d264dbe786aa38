using System;
using System.Collections;
using System.Windows.Forms;
using MeldeTo.ProX.Common.Communication;
using MeldeTo.ProX.Common.Db;
using MeldeTo.Util.SyslogClient;

namespace MeldeTo.ProX.ProXiViewer
{
	/// <summary>
	/// The viewer's connection to the server. It logs in as a GUI user through a
	/// RepositoryConnector, keeps the credentials for ReConnect, reports errors and data
	/// transfers to the main window, and keeps the grid views and their columns in the local
	/// configuration.
	/// </summary>
	public class ProXiConnector : DbConnector
	{
		public static readonly string DEFAULT_COMPUTERS_VIEW_NAME = "Computers";
		public static readonly string DEFAULT_NETWORK_VIEW_NAME = "Network";

		/// <summary>Seconds between heartbeats on the connection.</summary>
		private const int HEARTBEAT_RATE = 30;
		/// <summary>The default ("All") view has no name; its columns are kept under this key.</summary>
		private const string DEFAULT_VIEW_KEY = "SelectedColumns";

		private MainUIForm _form;
		private ProXiViewerConfiguration _configuration;
		private string _host = null;
		private int _port;
		private string _user;
		private string _department;
		private string _password;
		private bool _autoReconnect = false;

		public ProXiConnector(MainUIForm form) : this(form, new ProXiViewerConfiguration())
		{
		}

		public ProXiConnector(MainUIForm form, ProXiViewerConfiguration configuration)
		{
			_form = form;
			_configuration = configuration;
		}

		public ProXiViewerConfiguration Configuration
		{
			get { return _configuration; }
		}

		/// <summary>
		/// True after a good login until Disconnect is called: a lost connection is then logged in
		/// again by ReConnect.
		/// </summary>
		public bool AutoReconnect
		{
			get { return _autoReconnect; }
		}

		#region Connection
		/// <summary>
		/// Logs in; a refused login or an unreachable server throws and leaves the connector as it
		/// was. After a good login the credentials are kept for ReConnect, the server and user are
		/// remembered in the configuration, and the main window's user is set and its interface
		/// loaded.
		/// </summary>
		public void Connect(string host, int port, string user, string department, string password)
		{
			Connect(new RepositoryConnector(this, ClientType.UserGUI, host, port, user, department, password, null, HEARTBEAT_RATE));
			_host = host;
			_port = port;
			_user = user;
			_department = department;
			_password = password;
			_autoReconnect = true;

			_configuration.SetValue(ProXiViewerConfiguration.ConnectionSection, "Host", host);
			_configuration.SetValue(ProXiViewerConfiguration.ConnectionSection, "Port", "" + port);
			_configuration.SetValue(ProXiViewerConfiguration.ConnectionSection, "User", user);
			_configuration.SetValue(ProXiViewerConfiguration.ConnectionSection, "Department", department);
			try
			{
				_configuration.Write();
			}
			catch (Exception e)
			{
				LocalSyslog.Log(e);
			}

			// The window's interface loads on its own timer, which may run before the window has
			// set the user, so the user the interface filters by is set here first.
			if (_form != null)
			{
				UserManager.SetUser(this);
				_form.InitializeInterface();
			}
		}

		/// <summary>
		/// Logs in again with the credentials of the last good login. A failure is logged and the
		/// connector stays disconnected, so the next attempt can follow.
		/// </summary>
		public new void ReConnect()
		{
			if (_host == null)
				return;
			try
			{
				Connect(_host, _port, _user, _department, _password);
			}
			catch (Exception e)
			{
				LocalSyslog.Log("Reconnect to " + _host + ":" + _port + " failed: " + e.Message);
			}
		}

		public override void Disconnect()
		{
			_autoReconnect = false;
			base.Disconnect();
		}

		/// <summary>
		/// Whether the server keeps the department's file repository (files stored and read
		/// through PutFile/GetFile): every server this viewer logs in to does, while connected.
		/// </summary>
		public bool OnFileRepositoryServer()
		{
			return Connected;
		}

		public override void ShowError(string msg, Exception e)
		{
			LocalSyslog.Log(msg + (e == null ? "" : ": " + e));
			// The window owns the dialog only on its own thread; alarm readers report from others.
			IWin32Window owner = (_form != null && !_form.InvokeRequired) ? _form : null;
			if (e == null)
				ProXiUtil.ErrorDialog(owner, "Error", msg);
			else
				ProXiUtil.ErrorDialog(owner, msg, e);
		}

		public override void BeginDataTransfer()
		{
			if (_form != null)
				_form.BeginDataTransfer();
		}

		public override void EndDataTransfer()
		{
			if (_form != null)
				_form.EndDataTransfer();
		}
		#endregion

		public string[] GetConfigurationGroupNames(string agentType, string customerId, bool hideUpdateRequest)
		{
			return GetConfigurationGroupNames(agentType, customerId, hideUpdateRequest, null);
		}

		#region Views
		/// <summary>
		/// The names of the views kept in the configuration, in the order they were made.
		/// </summary>
		public string[] GetViews()
		{
			return _configuration.GetValueNames(ProXiViewerConfiguration.ViewsSection);
		}

		/// <summary>
		/// The columns of a view (null is the default "All" view); a view whose columns were never
		/// set gets its defaults.
		/// </summary>
		public string[] GetSelectedColumns(string view)
		{
			string columns = GetViewValue(view);
			if (columns == null || columns.Length == 0)
				return (string[])GetDefaultColumns(view).Clone();
			return columns.Split('\t');
		}

		public void SetSelectedColumns(string view, ArrayList columns)
		{
			SetViewValue(view, String.Join("\t", (string[])columns.ToArray(typeof(string))));
		}

		public void SetSelectedColumnsToDefault(string view)
		{
			SetSelectedColumns(view, new ArrayList(GetDefaultColumns(view)));
		}

		public void RemoveView(string view)
		{
			SetViewValue(view, null);
		}

		private string[] GetDefaultColumns(string view)
		{
			if (DEFAULT_COMPUTERS_VIEW_NAME.Equals(view))
				return DefaultComputersColumns;
			if (DEFAULT_NETWORK_VIEW_NAME.Equals(view))
				return DefaultNetworkColumns;
			return DefaultColumns;
		}

		private string GetViewValue(string view)
		{
			if (view == null)
				return _configuration.GetValue("ExplorerPref", DEFAULT_VIEW_KEY, null);
			return _configuration.GetValue(ProXiViewerConfiguration.ViewsSection, view, null);
		}

		private void SetViewValue(string view, string columns)
		{
			if (view == null)
				_configuration.SetValue("ExplorerPref", DEFAULT_VIEW_KEY, columns);
			else
				_configuration.SetValue(ProXiViewerConfiguration.ViewsSection, view, columns);
			_configuration.Write();
		}
		#endregion
	}
}

using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using MeldeTo.ProX.ProXiViewer;
using Tests.Server;
using Xunit;

namespace Tests.Viewer
{
	[CollectionDefinition("Viewer")]
	public class ViewerCollection : ICollectionFixture<ViewerFixture>
	{
	}

	/// <summary>
	/// The server stand-in (ServerFixture) and the viewer's main window on its own UI thread,
	/// logged in as admin/D1 through the window's own ProXiConnector as after the login dialog:
	/// Connect, then the window shown and OnConnect run. The startup login dialog of Load is
	/// skipped. Every modal dialog opened on the UI thread is closed from a timer (after an
	/// optional answer), and its title and text are returned to the caller.
	/// </summary>
	public class ViewerFixture : ServerFixture
	{
		public MainUIForm Main;
		public ProXiConnector Pc;

		private Thread _ui;
		private Exception _startError;
		private System.Windows.Forms.Timer _dialogTimer;
		private Action<Form> _answer;
		private Exception _answerError;
		private ArrayList _dialogs = new ArrayList();
		private Hashtable _handled = new Hashtable();

		public ViewerFixture()
		{
			// The window's connector keeps its configuration in %APPDATA%/ProXiViewer.ini.
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Dir);
			ManualResetEvent ready = new ManualResetEvent(false);
			_ui = new Thread(delegate()
			{
				try
				{
					Start();
				}
				catch (Exception e)
				{
					_startError = e;
				}
				ready.Set();
				if (_startError == null)
					Application.Run();
			});
			_ui.SetApartmentState(ApartmentState.STA);
			_ui.IsBackground = true;
			_ui.Start();
			if (!ready.WaitOne(60000))
				throw new TimeoutException("main window did not start");
			if (_startError != null)
				throw new Exception("main window did not start", _startError);
		}

		private void Start()
		{
			_dialogTimer = new System.Windows.Forms.Timer();
			_dialogTimer.Interval = 100;
			_dialogTimer.Tick += delegate { CloseDialogs(); };
			_dialogTimer.Start();

			Main = new MainUIForm();
			Pc = Get<ProXiConnector>(Main, "_pc");
			// What the startup login loop leaves: no further login dialog, a good login, the
			// window shown and OnConnect run.
			Set(Main, "_startup", false);
			Pc.Connect("127.0.0.1", Port, "admin", "D1", "secret");
			Main.Show();
			Call(Main, "OnConnect");
			Call(Main, "interfaceInitializeTimer_Tick", Main, EventArgs.Empty);
			Pump(300);
		}

		/// <summary>
		/// Runs action on the UI thread (bounded); modal dialogs opened meanwhile are closed with
		/// Cancel. Returns "title: text" of each of them. Exceptions of action are rethrown.
		/// </summary>
		public ArrayList Ui(Action action)
		{
			return Ui(action, null);
		}

		/// <summary>
		/// As Ui(action), but each modal dialog is first given to answer (fill it in, click its
		/// button or set its DialogResult); one still open afterwards is closed with Cancel.
		/// </summary>
		public ArrayList Ui(Action action, Action<Form> answer)
		{
			Exception error = null;
			ArrayList dialogs = null;
			IAsyncResult r = Main.BeginInvoke((MethodInvoker)delegate
			{
				_answer = answer;
				_answerError = null;
				_dialogs = new ArrayList();
				try
				{
					action();
				}
				catch (Exception e)
				{
					error = e;
				}
				_answer = null;
				if (error == null)
					error = _answerError;
				dialogs = _dialogs;
			});
			if (!r.AsyncWaitHandle.WaitOne(30000))
				throw new TimeoutException("UI action did not end");
			Main.EndInvoke(r);
			if (error != null)
			{
				foreach (string dialog in dialogs)
					Console.WriteLine("dialog before the failure: " + dialog);
				ExceptionDispatchInfo.Capture(error).Throw();
			}
			return dialogs;
		}

		private void CloseDialogs()
		{
			foreach (Form f in new ArrayList(Application.OpenForms))
			{
				if (!f.Modal || !f.Visible || _handled.ContainsKey(f))
					continue;
				_handled[f] = true;
				_dialogs.Add(DialogText(f));
				// Answered from the message queue, not inside the tick: the timer does not tick
				// again while its handler runs, and an answer may open further dialogs.
				f.BeginInvoke(new Action<Form>(Answer), f);
			}
			foreach (Form f in new ArrayList(_handled.Keys))
				if (!f.Visible)
					_handled.Remove(f);
		}

		private void Answer(Form f)
		{
			try
			{
				if (_answer != null)
					_answer(f);
			}
			catch (Exception e)
			{
				if (_answerError == null)
					_answerError = e;
			}
			finally
			{
				if (f.Visible && f.Modal && f.DialogResult == DialogResult.None)
					f.DialogResult = DialogResult.Cancel;
			}
		}

		/// <summary>
		/// "title: text" of a dialog: a message box's message, else the text of its labels.
		/// </summary>
		public static string DialogText(Form f)
		{
			FieldInfo message = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
			if (message != null)
				return f.Text + ": " + message.GetValue(f);
			string text = f.Text + ":";
			foreach (Control c in f.Controls)
				if (c is Label)
					text += " " + c.Text;
			return text;
		}

		/// <summary>
		/// Waits (up to 20 s) while the window's own timers run, until done holds on the UI thread.
		/// </summary>
		public void WaitFor(Func<bool> done)
		{
			bool held = false;
			for (DateTime end = DateTime.Now.AddSeconds(20); !held && DateTime.Now < end; Thread.Sleep(250))
				Ui(delegate { held = done(); });
			Assert.True(held);
		}

		/// <summary>
		/// Feeds agent records (as in a --load file) and drops the connector's caches so the next
		/// read sees them (under its lock, as the program does, so no grid refresh runs meanwhile).
		/// </summary>
		public void LoadAgents(params string[] records)
		{
			foreach (string record in records)
				Load(record);
			Pc.FlushCaches();
		}

		/// <summary>
		/// Calls a (private) method by name; missing trailing arguments are passed as null.
		/// </summary>
		public static object Call(object target, string method, params object[] args)
		{
			MethodInfo m = null;
			for (Type t = target.GetType(); m == null && t != null; t = t.BaseType)
				foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly))
					if (candidate.Name == method && candidate.GetParameters().Length >= args.Length)
						m = candidate;
			if (m == null)
				throw new MissingMethodException(target.GetType().Name, method);
			object[] all = new object[m.GetParameters().Length];
			Array.Copy(args, all, args.Length);
			try
			{
				return m.Invoke(target, all);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}

		private static FieldInfo Field(object o, string name)
		{
			for (Type t = o.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				if (f != null)
					return f;
			}
			throw new MissingFieldException(o.GetType().Name, name);
		}

		public static T Get<T>(object o, string field)
		{
			return (T)Field(o, field).GetValue(o);
		}

		public static void Set(object o, string field, object value)
		{
			Field(o, field).SetValue(o, value);
		}

		/// <summary>
		/// Clicks the button (any control with PerformClick) kept in a field.
		/// </summary>
		public static void Click(object o, string buttonField)
		{
			Call(Get<object>(o, buttonField), "PerformClick");
		}

		/// <summary>
		/// Processes window messages for ms milliseconds (on the UI thread).
		/// </summary>
		public static void Pump(int ms)
		{
			DateTime end = DateTime.Now.AddMilliseconds(ms);
			while (DateTime.Now < end)
			{
				Application.DoEvents();
				Thread.Sleep(10);
			}
		}

		public override void Dispose()
		{
			try
			{
				Ui(delegate
				{
					_dialogTimer.Stop();
					Pc.Disconnect();
					Main.Dispose();
					Application.ExitThread();
				});
			}
			catch (Exception)
			{
			}
			base.Dispose();
		}
	}
}

// Stand-in for the robot web service (the SOAP service behind melbetoService.Service1, namespace
// "melbeto"). It answers insertCommandWithCredentials for any robot id with what a robot would
// report of its machine, read from this machine: processes (System.Diagnostics and /proc),
// performance (/proc), logged-in users (utmp) and the init.d services. A kill acts only on the
// process id it is given; service start/stop/restart only change the state reported next.
// The login sent with each command is not checked. Served at /robot by HttpHost.
using System;
using System.Collections;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;

namespace ProXServer
{
	public class RobotService : IHttpService
	{
		const string Ns = "melbeto";
		const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";
		const int HistoryLength = 30;

		readonly object _lock = new object();
		Hashtable _serviceStates = new Hashtable();	// service name -> state set by a command
		Hashtable _rcSessions = new Hashtable();	// remote control session id -> reflector "ip:port"
		Hashtable _procCpu = new Hashtable();		// pid -> processor time (ms) at _procSampled
		DateTime _procSampled;
		double[] _system;							// last system sample (see SampleSystem)
		DateTime _systemSampled;
		ArrayList _cpuHistory = new ArrayList();
		ArrayList _memHistory = new ArrayList();
		int _commandId;

		public string Path
		{
			get { return "/robot"; }
		}

		public void Handle(HttpListenerContext context)
		{
			string request;
			using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
				request = reader.ReadToEnd();
			string response;
			context.Response.StatusCode = Answer(request, out response) ? 200 : 500;
			context.Response.ContentType = "text/xml; charset=utf-8";
			byte[] bytes = Encoding.UTF8.GetBytes(response);
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
		}

		/// <summary>
		/// Answers one SOAP request body: a SOAP response, or a SOAP fault (and false) for an
		/// operation it does not serve or a body it cannot read.
		/// </summary>
		public bool Answer(string request, out string response)
		{
			XmlElement call;
			try
			{
				XmlDocument doc = new XmlDocument();
				doc.XmlResolver = null;
				doc.LoadXml(request);
				call = (XmlElement)doc.GetElementsByTagName("insertCommandWithCredentials", Ns)[0];
			}
			catch (XmlException e)
			{
				response = Fault("Bad request: " + e.Message);
				return false;
			}
			if (call == null)
			{
				response = Fault("Unknown operation.");
				return false;
			}
			string robotId = Child(call, "robotId");
			XmlElement c = call["c", Ns];
			string opcode = c == null ? null : Child(c, "Opcode");
			Hashtable parameters = new Hashtable();
			if (c != null && c["Parameters", Ns] != null)
			{
				foreach (XmlElement nv in c["Parameters", Ns].GetElementsByTagName("NV", Ns))
					parameters[Child(nv, "N")] = Child(nv, "V");
			}
			string error = null;
			string text = null;
			int commandId;
			lock (_lock)
			{
				try
				{
					text = Execute(opcode, parameters);
				}
				catch (Exception e)
				{
					error = e.Message;
					text = e.Message;
				}
				commandId = ++_commandId;
			}
			StringBuilder sb = new StringBuilder();
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.OmitXmlDeclaration = true;
			using (XmlWriter w = XmlWriter.Create(sb, settings))
			{
				w.WriteStartElement("soap", "Envelope", SoapNs);
				w.WriteStartElement("soap", "Body", SoapNs);
				w.WriteStartElement("insertCommandWithCredentialsResponse", Ns);
				w.WriteStartElement("insertCommandWithCredentialsResult", Ns);
				if (error != null) w.WriteElementString("Error", Ns, error);
				w.WriteElementString("Status", Ns, error == null ? "OK" : "Error");
				w.WriteElementString("CommandId", Ns, commandId.ToString());
				w.WriteElementString("RobotId", Ns, robotId);
				w.WriteElementString("ResultString", Ns, text);
				w.WriteEndDocument();
			}
			response = sb.ToString();
			return true;
		}

		static string Child(XmlElement e, string name)
		{
			XmlElement child = e[name, Ns];
			return child == null ? null : child.InnerText;
		}

		static string Fault(string message)
		{
			return "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"" + SoapNs + "\"><soap:Body><soap:Fault>" +
				"<faultcode>soap:Client</faultcode><faultstring>" + System.Security.SecurityElement.Escape(message) +
				"</faultstring></soap:Fault></soap:Body></soap:Envelope>";
		}

		/// <summary>
		/// The reply text of one command. Lists come between "iPhone X|Begin" and "iPhone X|End"
		/// lines, one '|' separated row per line, as the viewer reads them.
		/// </summary>
		string Execute(string opcode, Hashtable parameters)
		{
			switch (opcode)
			{
				case "iphone_procs": return Block("Procs", Processes());
				case "iphone_users": return Block("Users", Users());
				case "iphone_services": return Block("Services", Services());
				case "iphone_task_manager": return Block("Perf", Performance());
				case "Process Kill PID":
					Process.GetProcessById(IntParameter(parameters, "PID")).Kill();
					return "Process killed.";
				case "Terminal Server Reset Session":
					int session = IntParameter(parameters, "Session ID");
					if (!("\n" + Users()).Contains("\n" + session + "|")) throw new ArgumentException("No session " + session + ".");
					Process.GetProcessById(session).Kill();
					return "Session reset.";
				case "Service Start":
				case "Service Stop":
				case "Service Restart":
					string service = (string)parameters["Service"];
					if (service == null || ServiceNames().IndexOf(service) < 0) throw new ArgumentException("No service " + service + ".");
					_serviceStates[service] = opcode == "Service Stop" ? "1" : "4";
					return opcode.Substring(8) + " done.";
				case "rc-start":
					_rcSessions[Parameter(parameters, "SID")] = parameters["SVRIP"] + ":" + parameters["SVRPORT"];
					return "Remote control started.";
				case "rc-stop":
				case "rc-reset":
					if (!_rcSessions.ContainsKey(Parameter(parameters, "SID"))) throw new ArgumentException("No remote control session " + parameters["SID"] + ".");
					_rcSessions.Remove(parameters["SID"]);
					return "Remote control stopped.";
			}
			throw new ArgumentException("Unknown command: " + opcode);
		}

		static string Parameter(Hashtable parameters, string name)
		{
			string value = (string)parameters[name];
			if (value == null || value.Length == 0) throw new ArgumentException("Missing parameter " + name + ".");
			return value;
		}

		static int IntParameter(Hashtable parameters, string name)
		{
			int value;
			if (!int.TryParse(Parameter(parameters, name), out value)) throw new ArgumentException("Bad parameter " + name + ".");
			return value;
		}

		static string Block(string name, string rows)
		{
			return "iPhone " + name + "|Begin\n" + rows + "iPhone " + name + "|End\n";
		}

		static string Clean(string s)
		{
			return s.Replace('|', ' ').Replace('\n', ' ').Replace('\r', ' ');
		}

		static string Number(double d)
		{
			return Math.Round(d, 2).ToString(CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// NAME|PID|OWNER|CPU|MEM rows: CPU is the percent of all processors used since the last
		/// listing (or over a quarter second for the first), MEM the working set in KB.
		/// </summary>
		string Processes()
		{
			Hashtable before = _procCpu;
			double seconds = (DateTime.Now - _procSampled).TotalSeconds;
			if (before.Count == 0)
			{
				before = ProcessorTimes();
				seconds = 0.25;
				Thread.Sleep(250);
			}
			_procCpu = ProcessorTimes();
			_procSampled = DateTime.Now;
			Hashtable users = UserNames();
			StringBuilder sb = new StringBuilder();
			foreach (Process p in Process.GetProcesses())
			{
				try
				{
					if (!_procCpu.ContainsKey(p.Id)) continue;
					double used = (double)_procCpu[p.Id] - (before.ContainsKey(p.Id) ? (double)before[p.Id] : 0);
					double cpu = Math.Min(100, used / 10 / seconds / Environment.ProcessorCount);
					sb.Append(Clean(p.ProcessName)).Append('|').Append(p.Id).Append('|').Append(Clean(Owner(p.Id, users))).Append('|')
						.Append(Number(cpu)).Append('|').Append(p.WorkingSet64 / 1024).Append('\n');
				}
				catch (Exception)
				{
					// the process ended while it was listed
				}
			}
			return sb.ToString();
		}

		static Hashtable ProcessorTimes()
		{
			Hashtable times = new Hashtable();
			foreach (Process p in Process.GetProcesses())
			{
				try { times[p.Id] = p.TotalProcessorTime.TotalMilliseconds; }
				catch (Exception) {}
			}
			return times;
		}

		static Hashtable UserNames()
		{
			Hashtable names = new Hashtable();
			foreach (string line in File.ReadAllLines("/etc/passwd"))
			{
				string[] f = line.Split(':');
				if (f.Length > 2) names[f[2]] = f[0];
			}
			return names;
		}

		static string Owner(int pid, Hashtable users)
		{
			foreach (string line in File.ReadAllLines("/proc/" + pid + "/status"))
			{
				if (!line.StartsWith("Uid:")) continue;
				string uid = line.Substring(4).Trim().Split('\t', ' ')[0];
				return users.ContainsKey(uid) ? (string)users[uid] : uid;
			}
			return "";
		}

		/// <summary>
		/// SESSION|USER|STATUS rows, one per login in utmp; the session id is the login process.
		/// </summary>
		static string Users()
		{
			StringBuilder sb = new StringBuilder();
			string path = File.Exists("/run/utmp") ? "/run/utmp" : "/var/run/utmp";
			if (!File.Exists(path)) return "";
			byte[] b = File.ReadAllBytes(path);
			for (int off = 0; off + 384 <= b.Length; off += 384)
			{
				// struct utmp: ut_type at 0, ut_pid at 4, ut_user[32] at 44; USER_PROCESS is 7
				if (BitConverter.ToInt32(b, off) != 7) continue;
				string user = Encoding.ASCII.GetString(b, off + 44, 32).TrimEnd('\0');
				sb.Append(BitConverter.ToInt32(b, off + 4)).Append('|').Append(Clean(user)).Append("|Active\n");
			}
			return sb.ToString();
		}

		/// <summary>
		/// The init.d services of this machine, in name order.
		/// </summary>
		static ArrayList ServiceNames()
		{
			ArrayList names = new ArrayList();
			if (!Directory.Exists("/etc/init.d")) return names;
			foreach (string file in Directory.GetFiles("/etc/init.d"))
			{
				string name = System.IO.Path.GetFileName(file);
				if (!name.StartsWith(".") && name != "README" && name != "skeleton" && name != "rc" && name != "rcS")
					names.Add(name);
			}
			names.Sort();
			return names;
		}

		/// <summary>
		/// NAME|STATE|STARTUPTYPE rows. State 4 (running) when a process of that name runs, else 1
		/// (stopped), unless a command set it; startup type 3 (automatic) with a start link in a
		/// multi-user runlevel, 1 (disabled) with only stop links, else 2 (manual).
		/// </summary>
		string Services()
		{
			ArrayList processes = new ArrayList();
			foreach (Process p in Process.GetProcesses())
			{
				try { processes.Add(p.ProcessName.ToLower()); }
				catch (Exception) {}
			}
			StringBuilder sb = new StringBuilder();
			foreach (string name in ServiceNames())
			{
				string state = (string)_serviceStates[name];
				if (state == null)
				{
					string bare = name.EndsWith(".sh") ? name.Substring(0, name.Length - 3) : name;
					state = "1";
					foreach (string p in processes)
					{
						if (p.StartsWith(bare) || (p.Length >= 4 && bare.StartsWith(p))) state = "4";
					}
				}
				string startup = "2";
				for (int level = 2; level <= 5; level++)
				{
					string dir = "/etc/rc" + level + ".d";
					if (!Directory.Exists(dir)) continue;
					if (Directory.GetFiles(dir, "S??" + name).Length > 0) startup = "3";
					else if (startup == "2" && Directory.GetFiles(dir, "K??" + name).Length > 0) startup = "1";
				}
				sb.Append(Clean(name)).Append('|').Append(state).Append('|').Append(startup).Append('\n');
			}
			return sb.ToString();
		}

		/// <summary>
		/// NAME|VALUE rows of the task manager view. Rates and percentages are taken over the
		/// time since the last call (a quarter second for the first); PVC and PVM repeat for the
		/// CPU and memory history, oldest first.
		/// </summary>
		string Performance()
		{
			double[] before = _system;
			double seconds = (DateTime.Now - _systemSampled).TotalSeconds;
			if (before == null)
			{
				before = SampleSystem();
				seconds = 0.25;
				Thread.Sleep(250);
			}
			double[] now = SampleSystem();
			_system = now;
			_systemSampled = DateTime.Now;
			Hashtable mem = MemInfo();
			double cpu = now[1] - before[1] == 0 ? 0 : 100.0 * (1 - (now[0] - before[0]) / (now[1] - before[1]));
			double memory = 100.0 * ((double)mem["MemTotal"] - (double)mem["MemAvailable"]) / (double)mem["MemTotal"];
			AddSample(_cpuHistory, Number(cpu));
			AddSample(_memHistory, Number(memory));
			string users = Users();
			int sessions = users.Length == 0 ? 0 : users.Split('\n').Length - 1;
			StringBuilder sb = new StringBuilder();
			Row(sb, "HAN", File.ReadAllText("/proc/sys/fs/file-nr").Split('\t')[0]);
			Row(sb, "THR", File.ReadAllText("/proc/loadavg").Split(' ')[3].Split('/')[1]);
			Row(sb, "PRO", "" + Process.GetProcesses().Length);
			Row(sb, "VM", "" + mem["Committed_AS"]);
			Row(sb, "CON", Number((now[2] - before[2]) / seconds));
			Row(sb, "PAG", Number((now[3] - before[3]) / seconds));
			Row(sb, "ASS", "" + sessions);
			Row(sb, "ISS", "0");
			Row(sb, "TSS", "" + sessions);
			Row(sb, "IOR", Number((now[4] - before[4]) * 512 / seconds));
			Row(sb, "IOW", Number((now[5] - before[5]) * 512 / seconds));
			Row(sb, "DIS", Number(Math.Min(100, (now[6] - before[6]) / 10 / seconds)));
			Row(sb, "CPU", Number(cpu));
			Row(sb, "MEM", Number(memory));
			foreach (string s in _cpuHistory) Row(sb, "PVC", s);
			foreach (string s in _memHistory) Row(sb, "PVM", s);
			return sb.ToString();
		}

		static void Row(StringBuilder sb, string name, string value)
		{
			sb.Append(name).Append('|').Append(value.Trim()).Append('\n');
		}

		static void AddSample(ArrayList history, string value)
		{
			history.Add(value);
			if (history.Count > HistoryLength) history.RemoveAt(0);
		}

		/// <summary>
		/// idle jiffies, all jiffies, context switches, major faults + pages swapped out, sectors
		/// read, sectors written and the disks' I/O milliseconds, all since boot.
		/// </summary>
		static double[] SampleSystem()
		{
			double[] s = new double[7];
			foreach (string line in File.ReadAllLines("/proc/stat"))
			{
				string[] f = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				if (f[0] == "cpu")
				{
					for (int i = 1; i < f.Length; i++) s[1] += double.Parse(f[i]);
					s[0] = double.Parse(f[4]) + double.Parse(f[5]);
				}
				else if (f[0] == "ctxt") s[2] = double.Parse(f[1]);
			}
			foreach (string line in File.ReadAllLines("/proc/vmstat"))
			{
				string[] f = line.Split(' ');
				if (f[0] == "pgmajfault" || f[0] == "pswpout") s[3] += double.Parse(f[1]);
			}
			foreach (string line in File.ReadAllLines("/proc/diskstats"))
			{
				string[] f = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				// whole physical disks only: partitions, loop and RAM devices have no device link
				if (f.Length < 13 || !Directory.Exists("/sys/block/" + f[2] + "/device")) continue;
				s[4] += double.Parse(f[5]);
				s[5] += double.Parse(f[9]);
				s[6] += double.Parse(f[12]);
			}
			return s;
		}

		static Hashtable MemInfo()
		{
			Hashtable values = new Hashtable();
			foreach (string line in File.ReadAllLines("/proc/meminfo"))
			{
				string[] f = line.Split(new char[] { ' ', ':' }, StringSplitOptions.RemoveEmptyEntries);
				values[f[0]] = double.Parse(f[1]);
			}
			return values;
		}
	}
}

/*
 * Holds one monitoring packet as a client ID, a department ID and an array of SubsystemData
 * records, and answers typed lookups against them. Input is a flat string array: entry 0 is the
 * client ID, entry 1 the department ID, and from entry 2 GetSubsystemsFromString reads repeating
 * groups of type token, name token and field tokens closed by an empty token, then replaces _sub.
 * AddSubsystem appends one record, while Merge serialises both packets and parses the joined text.
 * Most getters go through the three GetData overloads, which copy field tables out of _sub and
 * return an empty table or string.Empty instead of null.
 */
using System;
using System.Text;
using System.Collections;
using MeldeTo.ProX.Common.Communication;
using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Data
{
	/// <summary>
	/// Base for concrete packet kinds. Derived classes build it through the protected constructors
	/// and may override the virtual ParseSubsystems overloads, for example to supply a table that
	/// maps multi-character type tokens to SubsystemType values.
	/// </summary>
	[Serializable]
	public abstract class PacketData
	{
		/// <summary>
		/// Prefix that marks a custom field token. The key follows the '?' and the value sits in
		/// the next token, instead of both being packed into one token as in the standard form.
		/// </summary>
		public static readonly char CustomField = '?';
		public static readonly int FieldSize = 4000;
		protected string _clientId;
		protected string _departmentId;
		/// <summary>
		/// The parsed subsystems of this packet. Every constructor in this class gives it a
		/// non-null array, and the loops below rely on that. After a parse the order follows
		/// Hashtable enumeration, not the order on the wire.
		/// </summary>
		protected SubsystemData[] _sub;
		
		public string ClientId
		{
			get { return _clientId; }
		}

		public string DepartmentId
		{
			get { return _departmentId; }
		}

		/// <summary>
		/// Returns the live array, not a copy. Callers can change its entries in place. An array
		/// fetched before AddSubsystem or Merge won't show their results, because both install a
		/// new array.
		/// </summary>
		public SubsystemData[] SubsystemData
		{
			get { return _sub; }
		}

		/// <summary>
		/// Reachable only from derived classes. Leaves both IDs null and _sub as an empty array, so
		/// the array loops work before anything is parsed or added.
		/// </summary>
		protected PacketData()
		{
			_clientId = null;
			_departmentId = null;
			_sub = new SubsystemData[0];
		}

		/// <summary>
		/// Initializes a new blank instance with the specified IDs
		/// </summary>
		/// <param name="clientId"></param>
		/// <param name="departmentId"></param>
		public PacketData(string clientId, string departmentId)
		{
			// Subsystems for an instance built this way come later through AddSubsystem, Merge or
			// a derived class's own parsing.
			_clientId = clientId;
			_departmentId = departmentId;
			_sub = new SubsystemData[0];
		}

        /// <summary>
        /// Copy constructor. The ID strings are shared, which is harmless because strings are
        /// immutable. Each subsystem is rebuilt through SubsystemData(this, other._sub[i]), with
        /// the new instance handed in, so the copy holds its own SubsystemData objects rather than
        /// those of other.
        /// </summary>
        protected PacketData(PacketData other)
        {
            _clientId = other._clientId;
            _departmentId = other._departmentId;
            _sub = new SubsystemData[other._sub.Length];

            // Keeps the records in the same order as in other, unlike a parse, which returns them
            // in Hashtable order.
            for (int i = 0; i < _sub.Length; i++){
                _sub[i] = new SubsystemData(this, other._sub[i]);

            }
        }

		/// <summary>
		/// Takes its strings from the packet via GetStrings and hands them to the string-array
		/// constructor.
		/// </summary>
		protected PacketData(Packet pkt) : this(pkt.GetStrings())
		{
		}

		/// <summary>
		/// Needs at least two entries: the client ID and the department ID. Subsystem groups start
		/// at index 2. ParseSubsystems is virtual and is called here, so a derived override runs
		/// before the derived constructor body and must not depend on fields that body sets.
		/// </summary>
		protected PacketData(string[] pktStrings)
		{
			_clientId = pktStrings[0];
			_departmentId = pktStrings[1];
			ParseSubsystems(pktStrings, 2);
		}

		/// <summary>
		/// Accepts only a record whose PacketData is this instance, and throws ArgumentException
		/// for any other. Unlike the parser, it makes no duplicate check on (type, name). After a
		/// duplicate is added, GetSubsystem returns the earlier entry, while GetData's name table
		/// ends up holding the later entry's fields.
		/// </summary>
		public void AddSubsystem(SubsystemData sub)
		{
			if (sub.PacketData != this)
				throw new ArgumentException("Subsystem cannot be added to this instance, PacketData field does not match this.");

			// Grows by copying into a new array one slot longer. Adding n subsystems one at a time
			// therefore costs O(n²) element copies in total.
			SubsystemData[] subs = new SubsystemData[_sub.Length + 1];
			_sub.CopyTo(subs, 0);
			subs[_sub.Length] = sub;
			_sub = subs;
		}

		/// <summary>
		/// Debug text: a "Client ID: &lt;client&gt; - &lt;department&gt;" line, then one line per
		/// subsystem in _sub order.
		/// </summary>
		public override string ToString()
		{
			StringBuilder str = new StringBuilder();
			// StringBuilder.Append writes nothing for a null string, so a blank instance prints
			// "Client ID:  - ".
			str.Append("Client ID: ").Append(ClientId).Append(" - ").Append(DepartmentId).Append("\n");
			foreach(SubsystemData sub in _sub)
			{
				str.Append(sub.ToString()).Append("\n");
			}
			return str.ToString();
		}

		/// <summary>
		/// Concatenates each subsystem's ToPacketString output with no separator between them.
		/// Merge splits the result on NUL, so each piece must carry its own delimiters in the
		/// layout GetSubsystemsFromString reads.
		/// </summary>
		public string SubsystemsPacketString()
		{
			StringBuilder str = new StringBuilder();
			for (int i = 0; i < _sub.Length; i++)
				str.Append(_sub[i].ToPacketString());
			return str.ToString();
		}

		/// <summary>
		/// Takes all the Subsystems from <c>other</c> and adds them to the current object. 
		/// </summary>
		/// <remarks>The data of <c>other</c> are not altered.</remarks>
		/// <param name="other"></param>
		public void Merge(PacketData other)
		{
			// The other packet's subsystems are serialised first and this packet's second. A
			// (type, name) pair present in both is therefore kept as the record parsed from other,
			// and MergeFields is called on it with this packet's fields.
			StringBuilder buf = new StringBuilder(other.SubsystemsPacketString());
			buf.Append(SubsystemsPacketString());
			// new char[1] is an array holding the single character NUL, so the joined text is
			// split on NUL and parsed from index 0, with no ID entries. The parse goes through the
			// virtual two-argument ParseSubsystems, which passes this as owner, replaces _sub and
			// only reads other. With the base version no mapping table is given, so
			// multi-character type tokens come back as Unknown and are dropped.
			ParseSubsystems(buf.ToString().Split(new char[1]), 0);
		}
		
		/// <summary>
		/// Default entry point. It parses with no mapping table, so only one-character type tokens
		/// can yield known types.
		/// </summary>
		protected virtual void ParseSubsystems(string[] pktStrings, int beginIndex)
		{
			ParseSubsystems(pktStrings, beginIndex, null);
		}
		
		/// <summary>
		/// Override point for derived classes that hold a mapping table. The base version always
		/// replaces _sub wholesale with the freshly parsed records, each created with this as
		/// owner.
		/// </summary>
		protected virtual void ParseSubsystems(string[] pktStrings, int beginIndex, Hashtable mappings)
		{
			_sub = GetSubsystemsFromString(this, pktStrings, beginIndex, mappings);
		}

		/// <summary>
		/// Parses an array of subsystem data into an array of SubsystemData objects.
		/// </summary>
		/// <param name="data">A chunk of packet/subsystem data as a string.</param>
		/// <returns>An array of subsystems.</returns>
		public static SubsystemData[] ParseSubsystems(string data)
		{
			// Static variant for a raw chunk of subsystem text. It splits on NUL, starts at index
			// 0, and passes a null owner and no mappings to the shared parser.
			return GetSubsystemsFromString(null, data.Split(new char[1]), 0, null);
		}

		/// <summary>
		/// Reads subsystem groups from pktStrings starting at beginIndex: a type token, a name
		/// token, then field tokens up to an empty token. Groups with the same type and name are
		/// folded into one record via MergeFields. Groups of Unknown type are read but thrown away.
		/// The distinct records come back in Hashtable order. Throws MalformedPacketException when
		/// an encoded name is longer than 255.
		/// </summary>
		private static SubsystemData[] GetSubsystemsFromString(PacketData packet, string[] pktStrings, int beginIndex, Hashtable mappings)
		{
			// Keyed by type and name, so repeats inside one parse collapse into a single record.
			Hashtable subs = new Hashtable();
            
			// beginIndex advances in place through every token, so each group is consumed exactly
			// once, including groups that are then discarded. This keeps the next group aligned.
			while (beginIndex < pktStrings.Length)
			{
				// Get subsystem type.
				string typeString = pktStrings[beginIndex++];

				// An empty type token ends the list. It also stops on the trailing empty element
				// that Split yields when the text ends with a NUL.
				if (typeString.Length == 0)
					break;
				
				SubsystemType type;
				// A one-character token is cast straight to the enum through its character code:
				// 'A' becomes value 65. Nothing checks that the value is a defined member.
				if (typeString.Length == 1) // Length 1 means that it's a char type. Old method.
					type = (SubsystemType)typeString[0];
				else
				{
					// A multi-character token needs the mappings table. With no table, or no entry
					// for the token, the type becomes Unknown and the group is skipped further
					// down.
					object map = mappings == null ? null : mappings[typeString];
					type = map == null ? SubsystemType.Unknown : (SubsystemType)map;
				}

				// Get subsystem name.
				string name = pktStrings[beginIndex++].Trim();
				// The length checked is that of DbUtil.Encode applied to the trimmed name, not the
				// raw token. A name over the limit aborts the whole parse with
				// MalformedPacketException.
				if (DbUtil.Encode(name).Length > 255)
					throw new MalformedPacketException("Subsystem name too long: " + name);

				// Get subsystem fields.
				Hashtable fields = new Hashtable();
				// Field tokens run until an empty token. The input must contain that terminator,
				// because the loop indexes without a bounds check and would otherwise run past the
				// end of the array.
				while (pktStrings[beginIndex].Length > 0)
				{
					string key = pktStrings[beginIndex++];
					string value;
					// The custom form takes two tokens: "?cpu" followed by "42" gives key "cpu"
					// and value "42". A bare "?" yields an empty key. The whitespace rule below
					// leaves it empty, since its length is zero.
					if (key[0] == CustomField)
					{
						key = key.Substring(1);
						// The value token is consumed as well, so a custom field occupies two
						// positions in the array.
						value = pktStrings[beginIndex++];
					}
					else
					{
						// The standard form packs key and value into one token: the first
						// character is the key and the rest is the value. "T85" gives key "T" and
						// value "85", and a lone "T" gives an empty value.
						if (key.Length == 1)
							value = string.Empty;
						else
						{
							value = key.Substring(1);
							key = key.Substring(0, 1);
						}
					}
					// A whitespace key is replaced by the same number of underscores, so a key of
					// " " is stored as "_".
					if (key.Trim().Equals(string.Empty))
						key = new String('_', key.Length);
					// Indexer assignment rather than Add, so a key repeated within one group keeps
					// its last value instead of throwing.
					fields[key] = value;
				}
				// Steps over the empty terminator, so the next group starts at its type token.
				beginIndex++;

				// Add subsystem.
				if (type != SubsystemType.Unknown)
				{
					// Joins the enum's string form and the name with a NUL between them. Records
					// with the same name under different types never collide.
					string uniq = type + "\0" + name;
					SubsystemData dupe = (SubsystemData)subs[uniq];
					// A repeat of an earlier (type, name) pair passes its fields to the first
					// record through MergeFields instead of creating a second record.
					if (dupe != null)
						dupe.MergeFields(fields);
					else
						subs[uniq] = new SubsystemData(packet, type, name, fields);
				}
			}
			// The result size is the number of distinct (type, name) pairs of known type. Unknown
			// groups and duplicates add nothing.
			SubsystemData[] result = new SubsystemData[subs.Count];
			subs.Values.CopyTo(result, 0);
			return result;
		}
		
		/// <summary>
		/// Scans _sub in order and returns the stored SubsystemData objects whose Type equals the
		/// argument. Returns an empty array when none match.
		/// </summary>
		public SubsystemData[] GetSubsystems(SubsystemType type)
		{
			ArrayList tmp = new ArrayList(_sub.Length);
			for (int i = 0; i < _sub.Length; i++)
			{
				if (_sub[i].Type.Equals(type))
					tmp.Add(_sub[i]);
			}
			return (SubsystemData[])tmp.ToArray(typeof(SubsystemData));
		}

		/// <summary>
		/// Linear search by type and exact, case-sensitive name. Returns the first match or null.
		/// Unlike GetData, it hands back the stored object itself, not a copy.
		/// </summary>
		public SubsystemData GetSubsystem(SubsystemType type, string name)
		{
			for (int i = 0; i < _sub.Length; i++)
			{
				if (_sub[i].Type == type && _sub[i].Name.Equals(name))
					return _sub[i];
			}
			return null;
		}
		
		/// <summary>
		/// Central lookup. Maps each subsystem name of the given type to its field table. If two
		/// records share a name, the later one in _sub overwrites the earlier.
		/// </summary>
		public Hashtable GetData(SubsystemType type)
		{
			Hashtable hash = new Hashtable();
			for (int i = 0; i < _sub.Length; i++)
			{
				if (_sub[i].Type.Equals(type))
					hash[_sub[i].Name] = new Hashtable(_sub[i].Fields);
			}
			return hash;
		}
		
		/// <summary>
		/// Builds the whole per-type table and then picks one name from it, so every call copies
		/// all field tables of that type. A missing name yields a new empty Hashtable, never null.
		/// </summary>
		public Hashtable GetData(SubsystemType type, string name)
		{
			Hashtable data = (Hashtable)GetData(type)[name];
			if (data == null)
				return new Hashtable();
			return data;
		}
		
		/// <summary>
		/// A missing subsystem and a missing field both come back as string.Empty. Every getter
		/// built on this overload returns a non-null string and cannot tell an absent value from an
		/// empty one.
		/// </summary>
		public string GetData(SubsystemType type, string name, string field)
		{
			string data = (string)GetData(type, name)[field];
			if (data == null)
				return string.Empty;
			return data;
		}

		#region Custom subsystems

		/// <summary>
		/// True as soon as any subsystem's numeric type value exceeds 1000. CustomSubsystems uses
		/// the same cut-off, so the two agree.
		/// </summary>
		public bool HasCustomSubsystems
		{
			get
			{
				for (int i = 0; i < _sub.Length; i++)
				{
					if ((int)_sub[i].Type > 1000)
					{
						return true;
					}
                }
				return false;
			}
		}
		
		/// <summary>
		/// Same greater-than-1000 filter as HasCustomSubsystems. Returns the stored records in _sub
		/// order.
		/// </summary>
		public SubsystemData[] CustomSubsystems
		{
			get
			{
				ArrayList tmp = new ArrayList(_sub.Length);
				for (int i = 0; i < _sub.Length; i++)
				{
					if ((int) _sub[i].Type > 1000)
						tmp.Add(_sub[i]);
				}
				return (SubsystemData[])tmp.ToArray(typeof(SubsystemData));
			}
		}

		/// <summary>
		/// The GetCustom getters read one named field of any subsystem given by type and name. The
		/// statistic fields come back raw, while the three message getters pass their text through
		/// DecodeCustomMessage.
		/// </summary>
		public string GetCustomMin(SubsystemType type, string name)
		{
			return GetData(type, name, SubsystemField.CustomMin);
		}
		
		public string GetCustomMax(SubsystemType type, string name)
		{
			return GetData(type, name, SubsystemField.CustomMax);
		}
		
		public string GetCustomAverage(SubsystemType type, string name)
		{
			return GetData(type, name, SubsystemField.CustomAverage);
		}
		
		public string GetCustomStdDev(SubsystemType type, string name)
		{
			return GetData(type, name, SubsystemField.CustomStdDev);
		}
		
		public string GetCustomCount(SubsystemType type, string name)
		{
			return GetData(type, name, SubsystemField.CustomCount);
		}
		
		public string GetCustomMessage(SubsystemType type, string name)
		{
			return DecodeCustomMessage(GetData(type, name, SubsystemField.CustomMessage));
		}
		
		public string GetCustomAlarmMessage(SubsystemType type, string name)
		{
			return DecodeCustomMessage(GetData(type, name, SubsystemField.CustomAlarmMessage));
		}

		public string GetCustomDiagnosticMessage(SubsystemType type, string name)
		{
			return DecodeCustomMessage(GetData(type, name, SubsystemField.CustomAlarmDiag));
		}

		/// <summary>
		/// Undoes backslash escapes in three passes. First, escaped backslashes are parked as 'ÿ',
		/// so their second backslash cannot start a match for backslash-n or backslash-t. Next,
		/// those two escapes become a newline and a tab. Finally, the placeholder turns back into
		/// one backslash. Trace: a, backslash, backslash, n, b becomes "aÿnb", is untouched by the
		/// middle passes, and ends as a, backslash, n, b rather than a newline.
		/// </summary>
		private static string DecodeCustomMessage(string msg)
		{
			msg = msg.Replace("\\\\", "ÿ");
			msg = msg.Replace("\\n", "\n");
			msg = msg.Replace("\\t", "\t");
			return msg.Replace("ÿ", "\\");
		}

		#endregion
		
		#region Memory Convenience Methods
		
		/// <summary>
		/// Lists the names of Memory subsystems that begin with '[' and leaves out all other Memory
		/// names. The order follows Hashtable enumeration.
		/// </summary>
		public IEnumerable GetMemoryProcesses()
		{
			ArrayList procs = new ArrayList();
			foreach (string name in GetData(SubsystemType.Memory).Keys)
			{
				if (name.StartsWith("["))
					procs.Add(name);
			}
			return procs;
		}

		/// <summary>
		/// The Physical, Virtual and Swap variants fix the subsystem name to the matching
		/// SubsystemName constant. The string-argument variants take any Memory subsystem name. All
		/// of them return string.Empty when the record or field is missing.
		/// </summary>
		public string GetPhysicalMemoryTotal()
		{
			return GetData(SubsystemType.Memory, SubsystemName.PhysicalMemory, SubsystemField.MemoryTotal);
		}

		public string GetVirtualMemoryTotal()
		{
			return GetData(SubsystemType.Memory, SubsystemName.VirtualMemory, SubsystemField.MemoryTotal);
		}

		public string GetSwapMemoryTotal()
		{
			return GetData(SubsystemType.Memory, SubsystemName.SwapMemory, SubsystemField.MemoryTotal);
		}

		public string GetMemoryTotal(string subName)
		{
			return GetData(SubsystemType.Memory, subName, SubsystemField.MemoryTotal);
		}

		public string GetPhysicalMemoryPercent()
		{
			return GetData(SubsystemType.Memory, SubsystemName.PhysicalMemory, SubsystemField.MemoryPercent);
		}

		public string GetVirtualMemoryPercent()
		{
			return GetData(SubsystemType.Memory, SubsystemName.VirtualMemory, SubsystemField.MemoryPercent);
		}
		
		public string GetSwapMemoryPercent()
		{
			return GetData(SubsystemType.Memory, SubsystemName.SwapMemory, SubsystemField.MemoryPercent);
		}
		
		public string GetMemoryPercent(string subName)
		{
			return GetData(SubsystemType.Memory, subName, SubsystemField.MemoryPercent);
		}

		public string GetMemoryMB(string subName)
		{
			return GetData(SubsystemType.Memory, subName, SubsystemField.MemoryPercent);
		}

		/// <summary>
		/// The Min, Max, Average, StdDev, Count and Threshold families follow the same pattern,
		/// each reading the Memory field named by its suffix.
		/// </summary>
		public string GetPhysicalMemoryPercentMin()
		{
			return GetData(SubsystemType.Memory, SubsystemName.PhysicalMemory, SubsystemField.MemoryPercentMin);
		}
		
		public string GetVirtualMemoryPercentMin()
		{
			return GetData(SubsystemType.Memory, SubsystemName.VirtualMemory, SubsystemField.MemoryPercentMin);
		}
		
		public string GetSwapMemoryPercentMin()
		{
			return GetData(SubsystemType.Memory, SubsystemName.SwapMemory, SubsystemField.MemoryPercentMin);
		}
		
		public string GetMemoryPercentMin(string subName)
		{
			return GetData(SubsystemType.Memory, subName, SubsystemField.MemoryPercentMin);
		}

		public string GetPhysicalMemoryPercentMax()
		{
			return GetData(SubsystemType.Memory, SubsystemName.PhysicalMemory, SubsystemField.MemoryPercentMax);
		}

		public string GetVirtualMemoryPercentMax()
		{
			return GetData(SubsystemType.Memory, SubsystemName.VirtualMemory, SubsystemField.MemoryPercentMax);
		}

		public string GetSwapMemoryPercentMax()
		{
			return GetData(SubsystemType.Memory, SubsystemName.SwapMemory, SubsystemField.MemoryPercentMax);
		}

		public string GetMemoryPercentMax(string subName)
		{
			return GetData(SubsystemType.Memory, subName, SubsystemField.MemoryPercentMax);
		}

		public string GetPhysicalMemoryPercentAverage()
		{
			return GetData(SubsystemType.Memory, SubsystemName.PhysicalMemory, SubsystemField.MemoryPercentAverage);
		}
		
		public string GetVirtualMemoryPercentAverage()
		{
			return GetData(SubsystemType.Memory, SubsystemName.VirtualMemory, SubsystemField.MemoryPercentAverage);
		}
		
		public string GetSwapMemoryPercentAverage()
		{
			return GetData(SubsystemType.Memory, SubsystemName.SwapMemory, SubsystemField.MemoryPercentAverage);
		}
		
		public string GetMemoryPercentAverage(string subName)
		{
			return GetData(SubsystemType.Memory, subName, SubsystemField.MemoryPercentAverage);
		}
		
		public string GetPhysicalMemoryPercentStdDev()
		{
			return GetData(SubsystemType.Memory, SubsystemName.PhysicalMemory, SubsystemField.MemoryPercentStdDev);
		}
		
		public string GetVirtualMemoryPercentStdDev()
		{
			return GetData(SubsystemType.Memory, SubsystemName.VirtualMemory, SubsystemField.MemoryPercentStdDev);
		}
		
		public string GetSwapMemoryPercentStdDev()
		{
			return GetData(SubsystemType.Memory, SubsystemName.SwapMemory, SubsystemField.MemoryPercentStdDev);
		}
		
		public string GetMemoryPercentStdDev(string subName)
		{
			return GetData(SubsystemType.Memory, subName, SubsystemField.MemoryPercentStdDev);
		}

		public string GetPhysicalMemoryPercentCount()
		{
			return GetData(SubsystemType.Memory, SubsystemName.PhysicalMemory, SubsystemField.MemoryPercentCount);
		}

		public string GetVirtualMemoryPercentCount()
		{
			return GetData(SubsystemType.Memory, SubsystemName.VirtualMemory, SubsystemField.MemoryPercentCount);
		}

		public string GetSwapMemoryPercentCount()
		{
			return GetData(SubsystemType.Memory, SubsystemName.SwapMemory, SubsystemField.MemoryPercentCount);
		}

		public string GetMemoryPercentCount(string subName)
		{
			return GetData(SubsystemType.Memory, subName, SubsystemField.MemoryPercentCount);
		}

		public string GetPhysicalMemoryPercentThreshold()
		{
			return GetData(SubsystemType.Memory, SubsystemName.PhysicalMemory, SubsystemField.MemoryPercentThreshold);
		}

		public string GetVirtualMemoryPercentThreshold()
		{
			return GetData(SubsystemType.Memory, SubsystemName.VirtualMemory, SubsystemField.MemoryPercentThreshold);
		}
		
		public string GetSwapMemoryPercentThreshold()
		{
			return GetData(SubsystemType.Memory, SubsystemName.SwapMemory, SubsystemField.MemoryPercentThreshold);
		}
		
		public string GetMemoryPercentThreshold(string subName)
		{
			return GetData(SubsystemType.Memory, subName, SubsystemField.MemoryPercentThreshold);
		}

		public string GetMemoryMBThreshold(string subName)
		{
			return GetData(SubsystemType.Memory, subName, SubsystemField.MemoryPercentThreshold);
		}

		#endregion
		
		#region Trace Route Convenience Methods
		/// <summary>
		/// Names of the TraceRoute records. The keys come from a freshly built Hashtable, so later
		/// changes to _sub do not show up in an enumeration already obtained.
		/// </summary>
		public IEnumerable GetTraceRouteIPs()
		{
			return GetData(SubsystemType.TraceRoute).Keys;
		}

		/// <summary>
		/// Builds one TraceRoute per TraceRoute record name by calling GetTraceRoute, which repeats
		/// the full per-type lookup for each entry. The order follows the Hashtable keys.
		/// </summary>
		public TraceRoute[] GetTraceRoutes()
		{
			ArrayList list = new ArrayList();
			foreach (string trip in GetTraceRouteIPs())
				list.Add(GetTraceRoute(trip));
			
			TraceRoute[] result = new TraceRoute[list.Count];
			list.CopyTo(result);
			return result;
		}

		/// <summary>
		/// An empty TraceRouteData field, whether missing or blank, yields TraceRoute(ip).
		/// Otherwise a default TraceRoute is filled by Decode from the field text, and ip is not
		/// passed on in that branch.
		/// </summary>
		public TraceRoute GetTraceRoute(string ip)
		{
			string trip = GetData(SubsystemType.TraceRoute, ip, SubsystemField.TraceRouteData);
			if (trip.Equals(string.Empty))
				return new TraceRoute(ip);

			TraceRoute route = new TraceRoute();
			route.Decode(trip);
			return route;
		}
		
		#endregion
		

		#region NIC Convenience Methods
		
		/// <summary>
		/// NIC records are named per interface as listed here. Each NIC getter reads one KBps field
		/// of the record named by nic.
		/// </summary>
		public IEnumerable GetNICs()
		{
			return GetData(SubsystemType.NIC).Keys;
		}
		
		public string GetNICKBps(string nic)
		{
			return GetData(SubsystemType.NIC, nic, SubsystemField.KBps);
		}

		public string GetNICKBpsMin(string nic)
		{
			return GetData(SubsystemType.NIC, nic, SubsystemField.KBpsMin);
		}

		public string GetNICKBpsMax(string nic)
		{
			return GetData(SubsystemType.NIC, nic, SubsystemField.KBpsMax);
		}

		public string GetNICKBpsStdDev(string nic)
		{
			return GetData(SubsystemType.NIC, nic, SubsystemField.KBpsStdDev);
		}

		public string GetNICKBpsCount(string nic)
		{
			return GetData(SubsystemType.NIC, nic, SubsystemField.KBpsCount);
		}

		public string GetNICKBpsAverage(string nic)
		{
			return GetData(SubsystemType.NIC, nic, SubsystemField.KBpsAverage);
		}

		#endregion
		
		#region Crashes Convenience Methods
		
		/// <summary>
		/// Crash records are named by application ID. GetCrashData returns a copy of that record's
		/// full field table, empty when there is none.
		/// </summary>
		public IEnumerable GetCrashes()
		{
			return GetData(SubsystemType.ApplicationCrash).Keys;
		}
		
		public Hashtable GetCrashData(string applicationId)
		{
			return GetData(SubsystemType.ApplicationCrash, applicationId);
		}
		
		#endregion Crashes Convenience Methods
		
		#region MonitoredService Convenience Methods
		
		public IEnumerable GetServices()
		{
			return GetData(SubsystemType.MonitoredService).Keys;
		}
		
		/// <summary>
		/// Presence test. Returns true whenever the AddedService entry has a non-null value, even
		/// an empty one, because it reads the raw table entry instead of using the
		/// string-defaulting overload.
		/// </summary>
		public bool IsServiceAdded(string service)
		{
			string data = (string)GetData(SubsystemType.MonitoredService, service)[SubsystemField.AddedService];
			return !(data == null);
		}
		
		/// <summary>
		/// Same presence rule for the RemovedService field. A record holding both fields reports
		/// itself as both added and removed.
		/// </summary>
		public bool IsServiceRemoved(string service)
		{
			string data = (string)GetData(SubsystemType.MonitoredService, service)[SubsystemField.RemovedService];
			return !(data == null);
		}
		
		/// <summary>
		/// The service state getters return string.Empty when the service or the field is absent.
		/// </summary>
		public string GetServiceNewState(string service)
		{
			return GetData(SubsystemType.MonitoredService, service, SubsystemField.NewServiceState);
		}
		
		public string GetServiceOldState(string service)
		{
			return GetData(SubsystemType.MonitoredService, service, SubsystemField.OldServiceState);
		}
		
		#endregion MonitoredService Convenience Methods
		
		#region Disk Convenience Methods
		
		/// <summary>
		/// Disk records are named by mount point. Each getter below reads one Disk field of that
		/// record.
		/// </summary>
		public IEnumerable GetDisks()
		{
			return GetData(SubsystemType.Disk).Keys;
		}
		
		public string GetDiskSize(string mountpoint)
		{
			return GetData(SubsystemType.Disk, mountpoint, SubsystemField.DiskSize);
		}
		
		public string GetDiskPercent(string mountpoint)
		{
			return GetData(SubsystemType.Disk, mountpoint, SubsystemField.DiskPercent);
		}

		public string GetDiskMB(string mountpoint)
		{
			return GetData(SubsystemType.Disk, mountpoint, SubsystemField.DiskPercent);
		}
		
		
		public string GetDiskPercentMin(string mountpoint)
		{
			return GetData(SubsystemType.Disk, mountpoint, SubsystemField.DiskPercentMin);
		}
		
		public string GetDiskPercentMax(string mountpoint)
		{
			return GetData(SubsystemType.Disk, mountpoint, SubsystemField.DiskPercentMax);
		}
		
		public string GetDiskPercentAverage(string mountpoint)
		{
			return GetData(SubsystemType.Disk, mountpoint, SubsystemField.DiskPercentAverage);
		}
		
		public string GetDiskPercentStdDev(string mountpoint)
		{
			return GetData(SubsystemType.Disk, mountpoint, SubsystemField.DiskPercentStdDev);
		}
		
		public string GetDiskPercentCount(string mountpoint)
		{
			return GetData(SubsystemType.Disk, mountpoint, SubsystemField.DiskPercentCount);
		}
		
		public string GetDiskPercentThreshold(string mountpoint)
		{
			return GetData(SubsystemType.Disk, mountpoint, SubsystemField.DiskPercentThreshold);
		}

		public string GetDiskMBThreshold(string mountpoint)
		{
			return GetData(SubsystemType.Disk, mountpoint, SubsystemField.DiskPercentThreshold);
		}
		
		/// <summary>
		/// These two read the Disk record named by subName. The DiskTimePercent getters further
		/// down instead read a separate DiskTimePercent subsystem whose name is empty.
		/// </summary>
		public string GetDiskTimeAlarm(string subName)
		{
			return GetData(SubsystemType.Disk, subName, SubsystemField.DiskTimePercent);
		}
		
		public string GetDiskTimeAlarmThreshold(string subName)
		{
			return GetData(SubsystemType.Disk, subName, SubsystemField.DiskTimePercentThreshold);
		}

		#endregion
		
		#region Temperature Convenience Methods
		
		/// <summary>
		/// The Temperature, IO, WAN, LAN and system activity getters all look up a record whose
		/// name is the empty string. After trimming during the parse, that is a record whose name
		/// token was empty or whitespace.
		/// </summary>
		public string GetTemperature()
		{
			return GetData(SubsystemType.Temperature, string.Empty, SubsystemField.Temperature);
		}
		
		public string GetTemperatureMin()
		{
			return GetData(SubsystemType.Temperature, string.Empty, SubsystemField.TemperatureMin);
		}
		
		public string GetTemperatureMax()
		{
			return GetData(SubsystemType.Temperature, string.Empty, SubsystemField.TemperatureMax);
		}
		
		public string GetTemperatureAverage()
		{
			return GetData(SubsystemType.Temperature, string.Empty, SubsystemField.TemperatureAverage);
		}
		
		public string GetTemperatureStdDev()
		{
			return GetData(SubsystemType.Temperature, string.Empty, SubsystemField.TemperatureStdDev);
		}
		
		public string GetTemperatureCount()
		{
			return GetData(SubsystemType.Temperature, string.Empty, SubsystemField.TemperatureCount);
		}
		
		public string GetTemperatureThreshold()
		{
			return GetData(SubsystemType.Temperature, string.Empty, SubsystemField.TemperatureThreshold);
		}
		
		#endregion
		
		#region Log Convenience Methods
		
		public IEnumerable GetLogs()
		{
			return GetData(SubsystemType.Log).Keys;
		}
		
		/// <summary>
		/// Uses GetSubsystem rather than GetData, so LogEntry.GetLogEntries receives the stored
		/// record itself. An unknown log name yields an empty array.
		/// </summary>
		public LogEntry[] GetLogEntries(string logName)
		{
			SubsystemData log = GetSubsystem(SubsystemType.Log, logName);
			if (log == null)
				return new LogEntry[0];
			return LogEntry.GetLogEntries(log);
		}
		
		#endregion
		
		#region Process Convenience Methods
		
		/// <summary>
		/// Each Process getter returns a copy of the field table of the Process record with the
		/// matching SubsystemName, or an empty table when that record is absent.
		/// </summary>
		public Hashtable GetTopCpu()
		{
			return GetData(SubsystemType.Process, SubsystemName.TopCpu);
		}
		
		public Hashtable GetTopMemory()
		{
			return GetData(SubsystemType.Process, SubsystemName.TopMemory);
		}
		
		public Hashtable GetTopIO()
		{
			return GetData(SubsystemType.Process, SubsystemName.TopIO);
		}
		
		public Hashtable GetTopSnmpIn()
		{
			return GetData(SubsystemType.Process, SubsystemName.TopSnmpIn);
		}
		
		public Hashtable GetTopSnmpOut()
		{
			return GetData(SubsystemType.Process, SubsystemName.TopSnmpOut);
		}
		
		public Hashtable GetTopHandles()
		{
			return GetData(SubsystemType.Process, SubsystemName.TopHandles);
		}
		
		public Hashtable GetTopThreads()
		{
			return GetData(SubsystemType.Process, SubsystemName.TopThreads);
		}
		
		#endregion Process Convenience Methods
		
		#region System Methods
		
		/// <summary>
		/// Field table of the System record with an empty name, copied and empty when absent.
		/// </summary>
		public Hashtable GetSysInfo()
		{
			return GetData(SubsystemType.System, String.Empty);
		}
		
		#endregion System Methods
		
		#region Application Methods
		
		/// <summary>
		/// Gets all installed applications.
		/// </summary>
		/// <returns></returns>
		public Hashtable GetApplications()
		{
			// Maps each Application record name to a copy of its field table. The filters below
			// each call this again and work on their own fresh copy.
			return GetData(SubsystemType.Application);
		}

		public IEnumerable GetApplicationNames()
		{
			return GetData(SubsystemType.Application).Keys;
		}

		public string GetApplicationVersion(string application)
		{
			return GetData(SubsystemType.Application, application, SubsystemField.ApplicationCurrentVersion);
		}

		/// <summary>
		/// Keeps applications whose table holds a non-null CustomAlarmMessage value. Parsed values
		/// are strings, so an empty message still counts.
		/// </summary>
		public Hashtable GetCustomApplications()
		{
			Hashtable apps = GetApplications();
			Hashtable custom = new Hashtable(apps.Count);
			Hashtable fields;
			foreach (string appName in apps.Keys)
			{
				fields = (Hashtable)apps[appName];
				if (fields[SubsystemField.CustomAlarmMessage] != null)
					custom.Add(appName, fields);
			}
			return custom;
		}

		/// <summary>
		/// Gets all installed applications that have been added since the last run
		/// </summary>
		/// <returns></returns>
		public Hashtable GetAddedApplications()
		{
			// Selected when an ApplicationAddedVersion entry exists. The returned per-application
			// tables are the copies from GetApplications, not the stored fields.
			Hashtable apps = GetApplications();
			Hashtable added = new Hashtable(apps.Count);
			Hashtable fields;
			foreach (string appName in apps.Keys)
			{
				fields = (Hashtable)apps[appName];
				if (fields[SubsystemField.ApplicationAddedVersion] != null)
					added.Add(appName, fields);
			}
			return added;
		}

		public string GetAddedApplicationVersion(string application)
		{
			return GetData(SubsystemType.Application, application, SubsystemField.ApplicationAddedVersion);
		}

		/// <summary>
		/// Gets all installed applications that have been removed since the last run
		/// </summary>
		/// <returns></returns>
		public Hashtable GetRemovedApplications()
		{
			// Selected when an ApplicationRemovedVersion entry exists. An application carrying
			// both the added and removed fields appears in both results.
			Hashtable apps = GetApplications();
			Hashtable removed = new Hashtable(apps.Count);
			Hashtable fields;
			foreach (string appName in apps.Keys)
			{
				fields = (Hashtable)apps[appName];
				if (fields[SubsystemField.ApplicationRemovedVersion] != null)
					removed.Add(appName, fields);
			}
			return removed;
		}

		public string GetRemovedApplicationVersion(string application)
		{
			return GetData(SubsystemType.Application, application, SubsystemField.ApplicationRemovedVersion);
		}
		#endregion Application Methods

		#region Citrix Methods

		/// <summary>
		/// Gets all installed Citrix applications.
		/// </summary>
		/// <returns></returns>
		public Hashtable GetCitrixApplications()
		{
			// The Citrix getters mirror the Application ones but read the CitrixApplication type
			// and the Citrix version fields. The custom filter still uses the shared
			// CustomAlarmMessage field.
			return GetData(SubsystemType.CitrixApplication);
		}

		public IEnumerable GetCitrixApplicationNames()
		{
			return GetData(SubsystemType.CitrixApplication).Keys;
		}

		public string GetCitrixApplicationVersion(string application)
		{
			return GetData(SubsystemType.CitrixApplication, application, SubsystemField.CitrixApplicationCurrentVersion);
		}

		public Hashtable GetCitrixCustomApplications()
		{
			Hashtable apps = GetCitrixApplications();
			Hashtable custom = new Hashtable(apps.Count);
			Hashtable fields;
			foreach (string appName in apps.Keys)
			{
				fields = (Hashtable)apps[appName];
				if (fields[SubsystemField.CustomAlarmMessage] != null)
					custom.Add(appName, fields);
			}
			return custom;
		}

		/// <summary>
		/// Gets all installed Citrix applications that have been added since the last run
		/// </summary>
		/// <returns></returns>
		public Hashtable GetCitrixAddedApplications()
		{
			Hashtable apps = GetCitrixApplications();
			Hashtable added = new Hashtable(apps.Count);
			Hashtable fields;
			foreach (string appName in apps.Keys)
			{
				fields = (Hashtable)apps[appName];
				if (fields[SubsystemField.CitrixApplicationAddedVersion] != null)
					added.Add(appName, fields);
			}
			return added;
		}

		public string GetAddedCitrixApplicationVersion(string application)
		{
			return GetData(SubsystemType.CitrixApplication, application, SubsystemField.CitrixApplicationAddedVersion);
		}

		/// <summary>
		/// Gets all installed Citrix applications that have been removed since the last run
		/// </summary>
		/// <returns></returns>
		public Hashtable GetRemovedCitrixApplications()
		{
			Hashtable apps = GetCitrixApplications();
			Hashtable removed = new Hashtable(apps.Count);
			Hashtable fields;
			foreach (string appName in apps.Keys)
			{
				fields = (Hashtable)apps[appName];
				if (fields[SubsystemField.CitrixApplicationRemovedVersion] != null)
					removed.Add(appName, fields);
			}
			return removed;
		}

		public string GetRemovedCitrixApplicationVersion(string application)
		{
			return GetData(SubsystemType.CitrixApplication, application, SubsystemField.CitrixApplicationRemovedVersion);
		}
		#endregion Citrix Methods

		#region Profile Methods

		/// <summary>
		/// Profile change items are keyed by name. Custom items are those with a non-null
		/// CustomAlarmMessage, the same filter GetProfileCustomItems applies.
		/// </summary>
		public Hashtable GetCustomProfileItems()
		{
			Hashtable allData = GetData(SubsystemType.ProfileChange);
			Hashtable customData = new Hashtable(allData.Count);
			Hashtable fields;

			foreach (string itemName in allData.Keys) 
			{
				fields = (Hashtable)allData[itemName];
				if (fields[SubsystemField.CustomAlarmMessage] != null)
					customData.Add(itemName, fields);
			}
			return customData;
		}

		public Hashtable GetProfileCustomItems()
		{
			Hashtable allData = GetData(SubsystemType.ProfileChange);
			Hashtable customData = new Hashtable(allData.Count);
			Hashtable fields;

			foreach (string itemName in allData.Keys) 
			{
				fields = (Hashtable)allData[itemName];
				if (fields[SubsystemField.CustomAlarmMessage] != null)
					customData.Add(itemName, fields);
			}
			return customData;
		}

		/// <summary>
		/// Added, removed and changed profile items are selected by the presence of
		/// ProfileAddedItem, ProfileRemovedItem and ProfileChangedItemOld respectively.
		/// </summary>
		public Hashtable GetProfileAddedItems()
		{
			Hashtable allProfile = GetData(SubsystemType.ProfileChange);
			Hashtable addedItems = new Hashtable(allProfile.Count);
			Hashtable fields;

			foreach (string path in allProfile.Keys) 
			{
				fields = (Hashtable)allProfile[path];
				if (fields[SubsystemField.ProfileAddedItem] != null)
					addedItems.Add(path, fields);
			}
			return addedItems;
		}

		public string GetProfileAddedItem(string itemName)
		{
			return GetData(SubsystemType.ProfileChange, itemName, SubsystemField.ProfileAddedItem);
		}

		public Hashtable GetProfileRemovedItems()
		{
			Hashtable allProfile = GetData(SubsystemType.ProfileChange);
			Hashtable removedItems = new Hashtable(allProfile.Count);
			Hashtable fields;

			foreach (string path in allProfile.Keys) 
			{
				fields = (Hashtable)allProfile[path];
				if (fields[SubsystemField.ProfileRemovedItem] != null)
					removedItems.Add(path, fields);
			}
			return removedItems;
		}

		public string GetProfileRemovedItem(string itemName)
		{
			return GetData(SubsystemType.ProfileChange, itemName, SubsystemField.ProfileRemovedItem);
		}

		/// <summary>
		/// An item counts as changed when ProfileChangedItemOld is present. The matching new value
		/// is read separately through GetProfileChangedItemNew.
		/// </summary>
		public Hashtable GetProfileChangedItems()
		{
			Hashtable allProfile = GetData(SubsystemType.ProfileChange);
			Hashtable changedItems = new Hashtable(allProfile.Count);
			Hashtable fields;

			foreach (string path in allProfile.Keys) 
			{
				fields = (Hashtable)allProfile[path];
				if (fields[SubsystemField.ProfileChangedItemOld] != null)
					changedItems.Add(path, fields);
			}
			return changedItems;
		}

		public string GetProfileChangedItemOld(string itemName)
		{
			return GetData(SubsystemType.ProfileChange, itemName, SubsystemField.ProfileChangedItemOld);
		}

		public string GetProfileChangedItemNew(string itemName)
		{
			return GetData(SubsystemType.ProfileChange, itemName, SubsystemField.ProfileChangedItemNew);
		}

		#endregion Profile Method

		#region CPU Convenience Methods
		
		/// <summary>
		/// CPU records are keyed by name. The parameterless getters fix that name to
		/// SubsystemName.OverallCpu and forward to the named overloads.
		/// </summary>
		public IEnumerable GetCpus()
		{
			return GetData(SubsystemType.CPU).Keys;
		}

		public string GetCpuUtilization()
		{
			return GetCpuUtilization(SubsystemName.OverallCpu);
		}

		public string GetCpuUtilizationMin()
		{
			return GetCpuUtilizationMin(SubsystemName.OverallCpu);
		}

		public string GetCpuUtilizationMax()
		{
			return GetCpuUtilizationMax(SubsystemName.OverallCpu);
		}

		public string GetCpuUtilizationAverage()
		{
			return GetCpuUtilizationAverage(SubsystemName.OverallCpu);
		}

		public string GetCpuUtilizationStdDev()
		{
			return GetCpuUtilizationStdDev(SubsystemName.OverallCpu);
		}

		public string GetCpuUtilizationCount()
		{
			return GetCpuUtilizationCount(SubsystemName.OverallCpu);
		}

		public string GetCpuUtilizationThreshold()
		{
			return GetCpuUtilizationThreshold(SubsystemName.OverallCpu);
		}

		public string GetCpuUtilization(string cpu)
		{
			return GetData(SubsystemType.CPU, cpu, SubsystemField.CpuUtilization);
		}
		
		public string GetCpuUtilizationMin(string cpu)
		{
			return GetData(SubsystemType.CPU, cpu, SubsystemField.CpuUtilizationMin);
		}
		
		public string GetCpuUtilizationMax(string cpu)
		{
			return GetData(SubsystemType.CPU, cpu, SubsystemField.CpuUtilizationMax);
		}

		public string GetCpuUtilizationAverage(string cpu)
		{
			return GetData(SubsystemType.CPU, cpu, SubsystemField.CpuUtilizationAverage);
		}
		
		public string GetCpuUtilizationStdDev(string cpu)
		{
			return GetData(SubsystemType.CPU, cpu, SubsystemField.CpuUtilizationStdDev);
		}
		
		public string GetCpuUtilizationCount(string cpu)
		{
			return GetData(SubsystemType.CPU, cpu, SubsystemField.CpuUtilizationCount);
		}
		
		public string GetCpuUtilizationThreshold(string cpu)
		{
			return GetData(SubsystemType.CPU, cpu, SubsystemField.CpuUtilizationThreshold);
		}
		
		#endregion CPU Convenience Methods
		
		#region Ports Convenience Methods
		
		public IEnumerable GetPorts()
		{
			return GetData(SubsystemType.Port).Keys;
		}
		
		/// <summary>
		/// Runs Enum.Parse on the PortType field. A missing field gives string.Empty, for which
		/// Enum.Parse throws ArgumentException, as it does for any text that is neither a member
		/// name nor a number. Matching is case-sensitive.
		/// </summary>
		public PortType GetPortType(string port)
		{
			return (PortType)Enum.Parse(typeof(PortType), GetData(SubsystemType.Port, port, SubsystemField.PortType));
		}
		
		/// <summary>
		/// The raw IsPortUp text, empty when missing, is passed to DbUtil.ParseBool for conversion.
		/// </summary>
		public bool IsPortUp(string port)
		{
			return DbUtil.ParseBool(GetData(SubsystemType.Port, port, SubsystemField.IsPortUp));
		}

		#endregion Ports Convenience Methods

		#region Watch Point Convenience Methods

		/// <summary>
		/// Without an argument, reads the Network record named
		/// SubsystemName.AgentConnectionFailure. The two-string overloads first combine type and
		/// instance through SubsystemName.GetCompositeName, then read the same field under that
		/// name.
		/// </summary>
		public string GetConnectionLossTime()
		{
			return GetData(SubsystemType.Network, SubsystemName.AgentConnectionFailure, SubsystemField.ConnectionLossTime);
		}

		public string GetConnectionLossTime(string device)
		{
			return GetData(SubsystemType.Network, device, SubsystemField.ConnectionLossTime);
		}

		public string GetConnectionLossTime(string type, string instance)
		{
			return GetData(SubsystemType.Network, SubsystemName.GetCompositeName(type, instance), SubsystemField.ConnectionLossTime);
		}

		public string GetConnectionLossRetries(string type, string instance)
		{
			return GetConnectionLossRetries(SubsystemName.GetCompositeName(type, instance));
		}

		public string GetConnectionLossRetries(string device)
		{
			return GetData(SubsystemType.Network, device, SubsystemField.ConnectionLossRetries);
		}

		public string GetConnectionLossSnmpPort(string device)
		{
			return GetData(SubsystemType.Network, device, SubsystemField.ConnectionLossSnmpPort);
		}

		public string GetConnectionLossPingVerificationIP()
		{
			return GetData(SubsystemType.Network, SubsystemName.AgentConnectionFailure, SubsystemField.ConnectionLossPingVerificationIP);
		}

		public string GetConnectionLossThreshold()
		{
			return GetData(SubsystemType.Network, SubsystemName.AgentConnectionFailure, SubsystemField.ConnectionLossThreshold);
		}

		#endregion

		#region Configuration Convenience Methods

		/// <summary>
		/// Agent-to-GW settings are stored on Server records named by device, and GW-to-NS settings
		/// on Site records. Each getter returns string.Empty when the device record lacks the
		/// field.
		/// </summary>
		public string GetAgentToGWConnectionLossTime(string device)
		{
			return GetData(SubsystemType.Server, device, SubsystemField.AgentToGWConnectionLossTime);
		}

		public string GetAgentToGWConnectionLossThreshold(string device)
		{
			return GetData(SubsystemType.Server, device, SubsystemField.AgentToGWConnectionLossThreshold);
		}

		public string GetAgentToGWTimeout(string device)
		{
			return GetData(SubsystemType.Server, device, SubsystemField.AgentToGWTimeout);
		}

		public string GetAgentToGWRetries(string device)
		{
			return GetData(SubsystemType.Server, device, SubsystemField.AgentToGWRetries);
		}

		public string GetAgentToGWPingVerificationIP(string device)
		{
			return GetData(SubsystemType.Server, device, SubsystemField.AgentToGWPingVerificationIP);
		}

		public string GetGWToNSConnectionLossTime(string device)
		{
			return GetData(SubsystemType.Site, device, SubsystemField.GWToNSConnectionLossTime);
		}

		public string GetGWToNSConnectionLossThreshold(string device)
		{
			return GetData(SubsystemType.Site, device, SubsystemField.GWToNSConnectionLossThreshold);
		}

		public string GetGWToNSRetries(string device)
		{
			return GetData(SubsystemType.Site, device, SubsystemField.GWToNSRetries);
		}

		public string GetGWToNSPingVerificationIP(string device)
		{
			return GetData(SubsystemType.Site, device, SubsystemField.GWToNSPingVerificationIP);
		}
		#endregion

		#region IO Convenience Methods
		/// <summary>
		/// IORead and IOWrite each read the single record of their type with an empty name, picking
		/// the Bps field named by the suffix.
		/// </summary>
		public string GetIOReadBps()
		{
			return GetData(SubsystemType.IORead, string.Empty, SubsystemField.Bps);
		}
		public string GetIOReadBpsMin()
		{
			return GetData(SubsystemType.IORead, string.Empty, SubsystemField.BpsMin);
		}
		public string GetIOReadBpsMax()
		{
			return GetData(SubsystemType.IORead, string.Empty, SubsystemField.BpsMax);
		}
		public string GetIOReadBpsAverage()
		{
			return GetData(SubsystemType.IORead, string.Empty, SubsystemField.BpsAverage);
		}
		public string GetIOReadBpsStdDev()
		{
			return GetData(SubsystemType.IORead, string.Empty, SubsystemField.BpsStdDev);
		}
		public string GetIOReadBpsCount()
		{
			return GetData(SubsystemType.IORead, string.Empty, SubsystemField.BpsCount);
		}

		public string GetIOWrite()
		{
			return GetData(SubsystemType.IOWrite, string.Empty, SubsystemField.Bps);
		}
		public string GetIOWriteMin()
		{
			return GetData(SubsystemType.IOWrite, string.Empty, SubsystemField.BpsMin);
		}
		public string GetIOWriteMax()
		{
			return GetData(SubsystemType.IOWrite, string.Empty, SubsystemField.BpsMax);
		}
		public string GetIOWriteAverage()
		{
			return GetData(SubsystemType.IOWrite, string.Empty, SubsystemField.BpsAverage);
		}
		public string GetIOWriteStdDev()
		{
			return GetData(SubsystemType.IOWrite, string.Empty, SubsystemField.BpsStdDev);
		}
		public string GetIOWriteCount()
		{
			return GetData(SubsystemType.IOWrite, string.Empty, SubsystemField.BpsCount);
		}
		#endregion IO Convenience Methods
	
		#region WAN or LAN Convenience Methods
		/// <summary>
		/// The WAN and LAN round-trip getters share the RoundTrip field names and differ only in
		/// the subsystem type searched.
		/// </summary>
		public string GetWanRoundTrip()
		{
			return GetData(SubsystemType.WAN, string.Empty, SubsystemField.RoundTrip);
		}
		public string GetWanRoundTripMax()
		{
			return GetData(SubsystemType.WAN, string.Empty, SubsystemField.RoundTripMax);
		}
		public string GetWanRoundTripMin()
		{
			return GetData(SubsystemType.WAN, string.Empty, SubsystemField.RoundTripMin);
		}
		public string GetWanRoundTripAverage()
		{
			return GetData(SubsystemType.WAN, string.Empty, SubsystemField.RoundTripAverage);
		}
		public string GetWanRoundTripStdDev()
		{
			return GetData(SubsystemType.WAN, string.Empty, SubsystemField.RoundTripStdDev);
		}
		public string GetWanRoundTripCount()
		{
			return GetData(SubsystemType.WAN, string.Empty, SubsystemField.RoundTripCount);
		}
		public string GetWanRoundTripThreshold()
		{
			return GetData(SubsystemType.WAN, string.Empty, SubsystemField.RoundTripThreshold);
		}

		public string GetLanRoundTrip()
		{
			return GetData(SubsystemType.LAN, string.Empty, SubsystemField.RoundTrip);
		}
		public string GetLanRoundTripMax()
		{
			return GetData(SubsystemType.LAN, string.Empty, SubsystemField.RoundTripMax);
		}
		public string GetLanRoundTripMin()
		{
			return GetData(SubsystemType.LAN, string.Empty, SubsystemField.RoundTripMin);
		}
		public string GetLanRoundTripAverage()
		{
			return GetData(SubsystemType.LAN, string.Empty, SubsystemField.RoundTripAverage);
		}
		public string GetLanRoundTripStdDev()
		{
			return GetData(SubsystemType.LAN, string.Empty, SubsystemField.RoundTripStdDev);
		}
		public string GetLanRoundTripCount()
		{
			return GetData(SubsystemType.LAN, string.Empty, SubsystemField.RoundTripCount);
		}
		public string GetLanRoundTripThreshold()
		{
			return GetData(SubsystemType.LAN, string.Empty, SubsystemField.RoundTripThreshold);
		}
		#endregion WAN or LAN Convenience Methods
		
		#region Sessions Convenience Methods
		/// <summary>
		/// The type string is used as the subsystem name within the Sessions type, not as a
		/// SubsystemType.
		/// </summary>
		public string GetSessions(string type)
		{
			return GetData(SubsystemType.Sessions, type, SubsystemField.Sessions);
		}
		public string GetSessionsMax(string type)
		{
			return GetData(SubsystemType.Sessions, type, SubsystemField.SessionsMax);
		}
		public string GetSessionsMin(string type)
		{
			return GetData(SubsystemType.Sessions, type, SubsystemField.SessionsMin);
		}
		public string GetSessionsAverage(string type)
		{
			return GetData(SubsystemType.Sessions, type, SubsystemField.SessionsAverage);
		}
		public string GetSessionsStdDev(string type)
		{
			return GetData(SubsystemType.Sessions, type, SubsystemField.SessionsStdDev);
		}
		public string GetSessionsCount(string type)
		{
			return GetData(SubsystemType.Sessions, type, SubsystemField.SessionsCount);
		}
		#endregion WANSessions Convenience Methods
		
		#region System Activity Convenience Methods
		/// <summary>
		/// Each system-activity group pairs a SubsystemType with the field of the same name plus
		/// its Max, Min, Average, StdDev and Count variants.
		/// </summary>
		public string GetProcessesCount()
		{
			return GetData(SubsystemType.ProcessesCount, string.Empty, SubsystemField.ProcessesCount);
		}
		public string GetProcessesCountMax()
		{
			return GetData(SubsystemType.ProcessesCount, string.Empty, SubsystemField.ProcessesCountMax);
		}
		public string GetProcessesCountMin()
		{
			return GetData(SubsystemType.ProcessesCount, string.Empty, SubsystemField.ProcessesCountMin);
		}
		public string GetProcessesCountAverage()
		{
			return GetData(SubsystemType.ProcessesCount, string.Empty, SubsystemField.ProcessesCountAverage);
		}
		public string GetProcessesCountStdDev()
		{
			return GetData(SubsystemType.ProcessesCount, string.Empty, SubsystemField.ProcessesCountStdDev);
		}
		public string GetProcessesCountCount()
		{
			return GetData(SubsystemType.ProcessesCount, string.Empty, SubsystemField.ProcessesCountCount);
		}
		public string GetPageFault()
		{
			return GetData(SubsystemType.PageFault, string.Empty, SubsystemField.PageFault);
		}
		public string GetPageFaultMax()
		{
			return GetData(SubsystemType.PageFault, string.Empty, SubsystemField.PageFaultMax);
		}
		public string GetPageFaultMin()
		{
			return GetData(SubsystemType.PageFault, string.Empty, SubsystemField.PageFaultMin);
		}
		public string GetPageFaultAverage()
		{
			return GetData(SubsystemType.PageFault, string.Empty, SubsystemField.PageFaultAverage);
		}
		public string GetPageFaultStdDev()
		{
			return GetData(SubsystemType.PageFault, string.Empty, SubsystemField.PageFaultStdDev);
		}
		public string GetPageFaultCount()
		{
			return GetData(SubsystemType.PageFault, string.Empty, SubsystemField.PageFaultCount);
		}
		public string GetDiskTimePercent()
		{
			return GetData(SubsystemType.DiskTimePercent, string.Empty, SubsystemField.DiskTimePercent);
		}
		public string GetDiskTimePercentMax()
		{
			return GetData(SubsystemType.DiskTimePercent, string.Empty, SubsystemField.DiskTimePercentMax);
		}
		public string GetDiskTimePercentMin()
		{
			return GetData(SubsystemType.DiskTimePercent, string.Empty, SubsystemField.DiskTimePercentMin);
		}
		public string GetDiskTimePercentAverage()
		{
			return GetData(SubsystemType.DiskTimePercent, string.Empty, SubsystemField.DiskTimePercentAverage);
		}
		public string GetDiskTimePercentStdDev()
		{
			return GetData(SubsystemType.DiskTimePercent, string.Empty, SubsystemField.DiskTimePercentStdDev);
		}
		public string GetDiskTimePercentCount()
		{
			return GetData(SubsystemType.DiskTimePercent, string.Empty, SubsystemField.DiskTimePercentCount);
		}
		public string GetContextSwitches()
		{
			return GetData(SubsystemType.ContextSwitches, string.Empty, SubsystemField.ContextSwitches);
		}
		public string GetContextSwitchesMax()
		{
			return GetData(SubsystemType.ContextSwitches, string.Empty, SubsystemField.ContextSwitchesMax);
		}
		public string GetContextSwitchesMin()
		{
			return GetData(SubsystemType.ContextSwitches, string.Empty, SubsystemField.ContextSwitchesMin);
		}
		public string GetContextSwitchesAverage()
		{
			return GetData(SubsystemType.ContextSwitches, string.Empty, SubsystemField.ContextSwitchesAverage);
		}
		public string GetContextSwitchesStdDev()
		{
			return GetData(SubsystemType.ContextSwitches, string.Empty, SubsystemField.ContextSwitchesStdDev);
		}
		public string GetContextSwitchesCount()
		{
			return GetData(SubsystemType.ContextSwitches, string.Empty, SubsystemField.ContextSwitchesCount);
		}
		#endregion System Activity Convenience Methods

		#region LAN Summary Convenience Methods
		/// <summary>
		/// Gateways are the names of LANPing records. Each LANPing getter reads one field of the
		/// record named by gateway.
		/// </summary>
		public IEnumerable GetGateways()
		{
			return GetData(SubsystemType.LANPing).Keys;
		}

		public string GetLANPing(string gateway)
		{
			return GetData(SubsystemType.LANPing, gateway, SubsystemField.LANPing);
		}

		public string GetLANPingMax(string gateway)
		{
			return GetData(SubsystemType.LANPing, gateway, SubsystemField.LANPingMax);
		}

		public string GetLANPingMin(string gateway)
		{
			return GetData(SubsystemType.LANPing, gateway, SubsystemField.LANPingMin);
		}

		public string GetLANPingAverage(string gateway)
		{
			return GetData(SubsystemType.LANPing, gateway, SubsystemField.LANPingAverage);
		}

		public string GetLANPingStdDev(string gateway)
		{
			return GetData(SubsystemType.LANPing, gateway, SubsystemField.LANPingStdDev);
		}

		public string GetLANPingCount(string gateway)
		{
			return GetData(SubsystemType.LANPing, gateway, SubsystemField.LANPingCount);
		}

		public string GetLANPingThreshold(string gateway)
		{
			return GetData(SubsystemType.LANPing, gateway, SubsystemField.LANPingThreshold);
		}
		#endregion LAN Summary Convenience Methods

		#region GetUtilization Overview Methods
		/// <summary>
		/// Takes the CPU count from the Summary record with an empty name, parsed with invariant
		/// number formatting. A missing field arrives as string.Empty, which int.Parse rejects, so
		/// the catch returns 1. The same happens for text such as "4.0" or an out-of-range value.
		/// </summary>
		public int GetCpuCount()
		{
			string data = GetData(SubsystemType.Summary, String.Empty, SubsystemField.CpuCount);
			
			if (data == null)
				return 1;
			try
			{
				return int.Parse(data, System.Globalization.NumberFormatInfo.InvariantInfo);
			}
			catch (Exception)
			{
				return 1;
			}
		}
		
		/// <summary>
		/// Mount points are packed into one tab-separated field. A missing field arrives as
		/// string.Empty, and splitting that gives a one-element array holding an empty string, so
		/// callers see one blank name rather than none.
		/// </summary>
		public string[] GetDiskNames()
		{
			string data = GetData(SubsystemType.Summary, String.Empty, SubsystemField.MountPoints);
			return data == null ? new string[0] : data.Split('\t');
		}
		
		/// <summary>
		/// Same tab-separated layout and empty-field result as GetDiskNames.
		/// </summary>
		public string[] GetNICNames()
		{
			string data = GetData(SubsystemType.Summary, String.Empty, SubsystemField.NICs);
			return data == null ? new string[0] : data.Split('\t');
		}

		public string[] GetGatewayNames()
		{
			string data = GetData(SubsystemType.Summary, String.Empty, SubsystemField.Gateways);
			return data == null ? new string[0] : data.Split('\t');
		}
		#endregion

		#region Registry Methods
		/// <summary>
		/// Registry change items use the same presence filters as the profile ones:
		/// CustomAlarmMessage for custom, the Added and Removed fields, and RegistryChangedItemOld
		/// for changed items.
		/// </summary>
		public Hashtable GetRegistryCustomItems()
		{
			Hashtable allData = GetData(SubsystemType.RegistryChange);
			Hashtable customData = new Hashtable(allData.Count);
			Hashtable fields;

			foreach (string key in allData.Keys) 
			{
				fields = (Hashtable)allData[key];
				if (fields[SubsystemField.CustomAlarmMessage] != null)
					customData.Add(key, fields);
			}
			return customData;
		}

		public Hashtable GetRegistryAddedItems()
		{
			Hashtable allData = GetData(SubsystemType.RegistryChange);
			Hashtable addedItems = new Hashtable(allData.Count);
			Hashtable fields;

			foreach (string key in allData.Keys) 
			{
				fields = (Hashtable)allData[key];
				if (fields[SubsystemField.RegistryAddedItem] != null)
					addedItems.Add(key, fields);
			}
			return addedItems;
		}

		public string GetRegistryAddedItem(string itemName)
		{
			return GetData(SubsystemType.RegistryChange, itemName, SubsystemField.RegistryAddedItem);
		}

		public Hashtable GetRegistryRemovedItems()
		{
			Hashtable allData = GetData(SubsystemType.RegistryChange);
			Hashtable removedItems = new Hashtable(allData.Count);
			Hashtable fields;

			foreach (string key in allData.Keys) 
			{
				fields = (Hashtable)allData[key];
				if (fields[SubsystemField.RegistryRemovedItem] != null)
					removedItems.Add(key, fields);
			}
			return removedItems;
		}

		public string GetRegistryRemovedItem(string itemName)
		{
			return GetData(SubsystemType.RegistryChange, itemName, SubsystemField.RegistryRemovedItem);
		}

		public Hashtable GetRegistryChangedItems()
		{
			Hashtable allData = GetData(SubsystemType.RegistryChange);
			Hashtable changedItems = new Hashtable(allData.Count);
			Hashtable fields;

			foreach (string key in allData.Keys) 
			{
				fields = (Hashtable)allData[key];
				if (fields[SubsystemField.RegistryChangedItemOld] != null)
					changedItems.Add(key, fields);
			}
			return changedItems;
		}

		public string GetRegistryChangedItemOld(string itemName)
		{
			return GetData(SubsystemType.RegistryChange, itemName, SubsystemField.RegistryChangedItemOld);
		}

		public string GetRegistryChangedItemNew(string itemName)
		{
			return GetData(SubsystemType.RegistryChange, itemName, SubsystemField.RegistryChangedItemNew);
		}
		#endregion Registry Methods

		#region Threads Methods

		/// <summary>
		/// Thread records are named per process. The parameterless getters fix the name to
		/// SubsystemName.OverallThreadUtilization and forward to the named overloads.
		/// </summary>
		public IEnumerable GetThreadProcesses()
		{
			return GetData(SubsystemType.Thread).Keys;
		}

		public string GetThreadUtilization()
		{
			return GetThreadUtilization(SubsystemName.OverallThreadUtilization);
		}
		
		public string GetThreadUtilization(string subName)
		{
			return GetData(SubsystemType.Thread, subName, SubsystemField.ThreadUtilization);
		}

		public string GetThreadUtilizationMin()
		{
			return GetThreadUtilizationMin(SubsystemName.OverallThreadUtilization);
		}
		
		public string GetThreadUtilizationMin(string subName)
		{
			return GetData(SubsystemType.Thread, subName, SubsystemField.ThreadUtilizationMin);
		}
		
		public string GetThreadUtilizationMax()
		{
			return GetThreadUtilizationMax(SubsystemName.OverallThreadUtilization);
		}
		
		public string GetThreadUtilizationMax(string subName)
		{
			return GetData(SubsystemType.Thread, subName, SubsystemField.ThreadUtilizationMax);
		}

		public string GetThreadUtilizationAverage()
		{
			return GetThreadUtilizationAverage(SubsystemName.OverallThreadUtilization);
		}
		
		public string GetThreadUtilizationAverage(string subName)
		{
			return GetData(SubsystemType.Thread, subName, SubsystemField.ThreadUtilizationAverage);
		}
		
		public string GetThreadUtilizationStdDev()
		{
			return GetThreadUtilizationStdDev(SubsystemName.OverallThreadUtilization);
		}
		
		public string GetThreadUtilizationStdDev(string subName)
		{
			return GetData(SubsystemType.Thread, subName, SubsystemField.ThreadUtilizationStdDev);
		}
		
		public string GetThreadUtilizationCount()
		{
			return GetThreadUtilizationCount(SubsystemName.OverallThreadUtilization);
		}
		
		public string GetThreadUtilizationCount(string subName)
		{
			return GetData(SubsystemType.Thread, subName, SubsystemField.ThreadUtilizationCount);
		}

		public string GetThreadUtilizationThreshold()
		{
			return GetThreadUtilizationThreshold(SubsystemName.OverallThreadUtilization);
		}
		
		public string GetThreadUtilizationThreshold(string subName)
		{
			return GetData(SubsystemType.Thread, subName, SubsystemField.ThreadUtilizationThreshold);
		}

		#endregion

		#region Handles Methods

		/// <summary>
		/// Handle records follow the thread pattern, with SubsystemName.OverallHandleUtilization as
		/// the fixed name for the parameterless getters.
		/// </summary>
		public IEnumerable GetHandleProcesses()
		{
			return GetData(SubsystemType.Handle).Keys;
		}
		
		public string GetHandleUtilization()
		{
			return GetHandleUtilization(SubsystemName.OverallHandleUtilization);
		}
		
		public string GetHandleUtilization(string subName)
		{
			return GetData(SubsystemType.Handle, subName, SubsystemField.HandleUtilization);
		}

		public string GetHandleUtilizationMin()
		{
			return GetHandleUtilizationMin(SubsystemName.OverallHandleUtilization);
		}
		
		public string GetHandleUtilizationMin(string subName)
		{
			return GetData(SubsystemType.Handle, subName, SubsystemField.HandleUtilizationMin);
		}
		
		public string GetHandleUtilizationMax()
		{
			return GetHandleUtilizationMax(SubsystemName.OverallHandleUtilization);
		}
		
		public string GetHandleUtilizationMax(string subName)
		{
			return GetData(SubsystemType.Handle, subName, SubsystemField.HandleUtilizationMax);
		}

		public string GetHandleUtilizationAverage()
		{
			return GetHandleUtilizationAverage(SubsystemName.OverallHandleUtilization);
		}
		
		public string GetHandleUtilizationAverage(string subName)
		{
			return GetData(SubsystemType.Handle, subName, SubsystemField.HandleUtilizationAverage);
		}
		
		public string GetHandleUtilizationStdDev()
		{
			return GetHandleUtilizationStdDev(SubsystemName.OverallHandleUtilization);
		}
		
		public string GetHandleUtilizationStdDev(string subName)
		{
			return GetData(SubsystemType.Handle, subName, SubsystemField.HandleUtilizationStdDev);
		}
		
		public string GetHandleUtilizationCount()
		{
			return GetHandleUtilizationCount(SubsystemName.OverallHandleUtilization);
		}
		
		public string GetHandleUtilizationCount(string subName)
		{
			return GetData(SubsystemType.Handle, subName, SubsystemField.HandleUtilizationCount);
		}

		public string GetHandleUtilizationThreshold()
		{
			return GetHandleUtilizationThreshold(SubsystemName.OverallHandleUtilization);
		}
		
		public string GetHandleUtilizationThreshold(string subName)
		{
			return GetData(SubsystemType.Handle, subName, SubsystemField.HandleUtilizationThreshold);
		}
		#endregion
		#region Icmp Extentions
		
		/// <summary>
		/// The Icmp getters come in pairs. One form reads the record named sub; the other first
		/// builds the name with SubsystemName.GetCompositeName(type, sub). GetIcmpDataRetries has
		/// only the single-name form.
		/// </summary>
		public IEnumerable GetIcmpSubsystems()
		{
			return GetData(SubsystemType.Icmp).Keys;
		}
		
		public string GetIcmpData(string sub)
		{
			return GetData(SubsystemType.Icmp, sub, SubsystemField.Icmp);
		}

		public string GetIcmpData(string type, string sub)
		{
			return GetData(SubsystemType.Icmp, SubsystemName.GetCompositeName(type, sub), SubsystemField.Icmp);
		}

		public string GetIcmpDataMax(string sub)
		{
			return GetData(SubsystemType.Icmp, sub, SubsystemField.IcmpMax);
		}
		public string GetIcmpDataMax(string type, string sub)
		{
			return GetData(SubsystemType.Icmp, SubsystemName.GetCompositeName(type, sub), SubsystemField.IcmpMax);
		}
		public string GetIcmpDataMin(string sub)
		{
			return GetData(SubsystemType.Icmp, sub, SubsystemField.IcmpMin);
		}
		public string GetIcmpDataMin(string type, string sub)
		{
			return GetData(SubsystemType.Icmp, SubsystemName.GetCompositeName(type, sub), SubsystemField.IcmpMin);
		}
		public string GetIcmpDataAverage(string sub)
		{
			return GetData(SubsystemType.Icmp, sub, SubsystemField.IcmpAverage);
		}
		public string GetIcmpDataAverage(string type, string sub)
		{
			return GetData(SubsystemType.Icmp, SubsystemName.GetCompositeName(type, sub), SubsystemField.IcmpAverage);
		}
		public string GetIcmpDataStdDev (string sub)
		{
			return GetData(SubsystemType.Icmp, sub, SubsystemField.IcmpStdDev);
		}
		public string GetIcmpDataStdDev (string type, string sub)
		{
			return GetData(SubsystemType.Icmp, SubsystemName.GetCompositeName(type, sub), SubsystemField.IcmpStdDev);
		}
		public string GetIcmpDataCount (string sub)
		{
			return GetData(SubsystemType.Icmp, sub, SubsystemField.IcmpCount);
		}
		public string GetIcmpDataCount (string type, string sub)
		{
			return GetData(SubsystemType.Icmp, SubsystemName.GetCompositeName(type, sub), SubsystemField.IcmpCount);
		}
		public string GetIcmpDataThreshold (string sub)
		{
			return GetData(SubsystemType.Icmp, sub, SubsystemField.IcmpThreshold);
		}
		public string GetIcmpDataThreshold (string type, string sub)
		{
			return GetData(SubsystemType.Icmp, SubsystemName.GetCompositeName(type, sub), SubsystemField.IcmpThreshold);
		}
		public string GetIcmpDataRetries(string sub)
		{
			return GetData(SubsystemType.Icmp, sub, SubsystemField.IcmpRetries);
		}
		#endregion

		#region Snmp Data Gathering
		public IEnumerable GetSnmpSubsystems()
		{
			return GetData(SubsystemType.Snmp).Keys;
		}
		
		/// <summary>
		/// SNMP packet values are read by port name, either directly or via GetCompositeName(type,
		/// port).
		/// </summary>
		public string GetSnmpPackets(string port)
		{
			return GetData(SubsystemType.Snmp, port, SubsystemField.Snmp);
		}
		public string GetSnmpPackets(string type, string port)
		{
			return GetData(SubsystemType.Snmp, SubsystemName.GetCompositeName(type, port), SubsystemField.Snmp);
		}

		public string GetSnmpPacketsThreshold(string port)
		{
			return GetData(SubsystemType.Snmp, port, SubsystemField.SnmpThreshold);
		}
		public string GetSnmpPacketsThreshold(string type, string port)
		{
			return GetData(SubsystemType.Snmp, SubsystemName.GetCompositeName(type, port), SubsystemField.SnmpThreshold);
		}

		/// <summary>
		/// These take a SubsystemType, so they can read SNMP settings stored on any kind of record,
		/// not only Snmp ones.
		/// </summary>
		public string GetSnmpTimeout(SubsystemType type, string name)
		{
			return GetData(type, name, SubsystemField.SnmpTimeout);
		}
		public string GetSnmpRetries(SubsystemType type, string name)
		{
			return GetData(type, name, SubsystemField.SnmpRetries);
		}
		public string GetSnmpPort(SubsystemType type, string name)
		{
			return GetData(type, name, SubsystemField.SnmpPort);
		}
		public string GetSnmpMode(SubsystemType type, string name)
		{
			return GetData(type, name, SubsystemField.SnmpMode);
		}
		public string GetSnmpIp(SubsystemType type, string name)
		{
			return GetData(type, name, SubsystemField.SnmpIp);
		}

		/// <summary>
		/// Returns the names of SnmpDevices records that contain a SnmpAddedDevice key at all.
		/// ContainsKey counts the key even when its value is empty. The order follows Hashtable
		/// enumeration.
		/// </summary>
		public string[] GetAddedSnmpDevices ()
		{
			Hashtable allDevices = GetData(SubsystemType.SnmpDevices);
			ArrayList addedDevices = new ArrayList(allDevices.Count);
			Hashtable devices;
			foreach (string deviceIp in allDevices.Keys)
			{
				devices = (Hashtable)allDevices[deviceIp];
				if (devices.ContainsKey(SubsystemField.SnmpAddedDevice))
					addedDevices.Add(deviceIp);
			}
			return (string[])addedDevices.ToArray(typeof(string));
		}
		
		/// <summary>
		/// Same rule as GetAddedSnmpDevices, keyed on SnmpRemovedDevice.
		/// </summary>
		public string[] GetRemovedSnmpDevices ()
		{
			Hashtable allDevices = GetData(SubsystemType.SnmpDevices);
			ArrayList removedDevices = new ArrayList(allDevices.Count);
			Hashtable devices;
			foreach (string deviceIp in allDevices.Keys)
			{
				devices = (Hashtable)allDevices[deviceIp];
				if (devices.ContainsKey(SubsystemField.SnmpRemovedDevice))
					removedDevices.Add(deviceIp);
			}
			return (string[])removedDevices.ToArray(typeof(string));
		}
		
		/// <summary>
		/// Same rule, keyed on CustomAlarmMessage.
		/// </summary>
		public string[] GetCustomSnmpDevices ()
		{
			Hashtable allDevices = GetData(SubsystemType.SnmpDevices);
			ArrayList customDevices = new ArrayList(allDevices.Count);
			Hashtable devices;
			foreach (string deviceIp in allDevices.Keys)
			{
				devices = (Hashtable)allDevices[deviceIp];
				if (devices.ContainsKey(SubsystemField.CustomAlarmMessage))
					customDevices.Add(deviceIp);
			}
			return (string[])customDevices.ToArray(typeof(string));
		}
		#endregion
		
		#region Ica Data Gathering
		/// <summary>
		/// The Ica getters follow the Icmp pattern of single-name and composite-name overloads.
		/// </summary>
		public IEnumerable GetIcaSubsystems()
		{
			return GetData(SubsystemType.Ica).Keys;
		}

		public string GetIcaData(string sub)
		{
			return GetData(SubsystemType.Ica, sub, SubsystemField.Ica);
		}

		public string GetIcaData(string type, string sub)
		{
			return GetData(SubsystemType.Ica, SubsystemName.GetCompositeName(type, sub), SubsystemField.Ica);
		}

		public string GetIcaDataMax(string sub)
		{
			return GetData(SubsystemType.Ica, sub, SubsystemField.IcaMax);
		}
		public string GetIcaDataMax(string type, string sub)
		{
			return GetData(SubsystemType.Ica, SubsystemName.GetCompositeName(type, sub), SubsystemField.IcaMax);
		}
		public string GetIcaDataMin(string sub)
		{
			return GetData(SubsystemType.Ica, sub, SubsystemField.IcaMin);
		}
		public string GetIcaDataMin(string type, string sub)
		{
			return GetData(SubsystemType.Ica, SubsystemName.GetCompositeName(type, sub), SubsystemField.IcaMin);
		}
		public string GetIcaDataAverage(string sub)
		{
			return GetData(SubsystemType.Ica, sub, SubsystemField.IcaAverage);
		}
		public string GetIcaDataAverage(string type, string sub)
		{
			return GetData(SubsystemType.Ica, SubsystemName.GetCompositeName(type, sub), SubsystemField.IcaAverage);
		}
		public string GetIcaDataStdDev (string sub)
		{
			return GetData(SubsystemType.Ica, sub, SubsystemField.IcaStdDev);
		}
		public string GetIcaDataStdDev (string type, string sub)
		{
			return GetData(SubsystemType.Ica, SubsystemName.GetCompositeName(type, sub), SubsystemField.IcaStdDev);
		}
		public string GetIcaDataCount (string sub)
		{
			return GetData(SubsystemType.Ica, sub, SubsystemField.IcaCount);
		}
		public string GetIcaDataCount (string type, string sub)
		{
			return GetData(SubsystemType.Ica, SubsystemName.GetCompositeName(type, sub), SubsystemField.IcaCount);
		}
		public string GetIcaDataThreshold (string sub)
		{
			return GetData(SubsystemType.Ica, sub, SubsystemField.IcaThreshold);
		}
		public string GetIcaDataThreshold (string type, string sub)
		{
			return GetData(SubsystemType.Ica, SubsystemName.GetCompositeName(type, sub), SubsystemField.IcaThreshold);
		}
		#endregion

		#region Url Convenience Methods
		/// <summary>
		/// The Url getters follow the Icmp pattern. GetUrlPattern and GetUrlAntiPattern take only
		/// the single-name form.
		/// </summary>
		public IEnumerable GetUrlSubsystems()
		{
			return GetData(SubsystemType.Url).Keys;
		}

		public string GetUrlData(string sub)
		{
			return GetData(SubsystemType.Url, sub, SubsystemField.Url);
		}

		public string GetUrlData(string type, string sub)
		{
			return GetData(SubsystemType.Url, SubsystemName.GetCompositeName(type, sub), SubsystemField.Url);
		}

		public string GetUrlDataMax(string sub)
		{
			return GetData(SubsystemType.Url, sub, SubsystemField.UrlMax);
		}
		public string GetUrlDataMax(string type, string sub)
		{
			return GetData(SubsystemType.Url, SubsystemName.GetCompositeName(type, sub), SubsystemField.UrlMax);
		}
		public string GetUrlDataMin(string sub)
		{
			return GetData(SubsystemType.Url, sub, SubsystemField.UrlMin);
		}
		public string GetUrlDataMin(string type, string sub)
		{
			return GetData(SubsystemType.Url, SubsystemName.GetCompositeName(type, sub), SubsystemField.UrlMin);
		}
		public string GetUrlDataAverage(string sub)
		{
			return GetData(SubsystemType.Url, sub, SubsystemField.UrlAverage);
		}
		public string GetUrlDataAverage(string type, string sub)
		{
			return GetData(SubsystemType.Url, SubsystemName.GetCompositeName(type, sub), SubsystemField.UrlAverage);
		}
		public string GetUrlDataStdDev (string sub)
		{
			return GetData(SubsystemType.Url, sub, SubsystemField.UrlStdDev);
		}
		public string GetUrlDataStdDev (string type, string sub)
		{
			return GetData(SubsystemType.Url, SubsystemName.GetCompositeName(type, sub), SubsystemField.UrlStdDev);
		}
		public string GetUrlDataCount (string sub)
		{
			return GetData(SubsystemType.Url, sub, SubsystemField.UrlCount);
		}
		public string GetUrlDataCount (string type, string sub)
		{
			return GetData(SubsystemType.Url, SubsystemName.GetCompositeName(type, sub), SubsystemField.UrlCount);
		}
		public string GetUrlDataThreshold (string sub)
		{
			return GetData(SubsystemType.Url, sub, SubsystemField.UrlThreshold);
		}
		public string GetUrlDataThreshold (string type, string sub)
		{
			return GetData(SubsystemType.Url, SubsystemName.GetCompositeName(type, sub), SubsystemField.UrlThreshold);
		}

		public string GetUrlPattern(string sub)
		{
			return GetData(SubsystemType.Url, sub, SubsystemField.UrlPattern);
		}

		public string GetUrlAntiPattern(string sub)
		{
			return GetData(SubsystemType.Url, sub, SubsystemField.UrlAntiPattern);
		}
		#endregion

		#region Internet Convenience Methods
		public IEnumerable GetInternetSubsystems()
		{
			return GetData(SubsystemType.Internet).Keys;
		}

		/// <summary>
		/// Passes the raw Internet field, empty when absent, to InternetEntry.GetInternetEntries
		/// for conversion into entries.
		/// </summary>
		public InternetEntry[] GetInternetEntries(string sub)
		{
			return InternetEntry.GetInternetEntries (GetData(SubsystemType.Internet, sub, SubsystemField.Internet));
		}

		public string GetInternetData(string sub)
		{
			return GetData(SubsystemType.Internet, sub, SubsystemField.Internet);
		}

		public string GetInternetDataMax(string sub)
		{
			return GetData(SubsystemType.Internet, sub, SubsystemField.InternetMax);
		}

		public string GetInternetDataMin(string sub)
		{
			return GetData(SubsystemType.Internet, sub, SubsystemField.InternetMin);
		}

		public string GetInternetDataAverage(string sub)
		{
			return GetData(SubsystemType.Internet, sub, SubsystemField.InternetAverage);
		}

		public string GetInternetDataStdDev (string sub)
		{
			return GetData(SubsystemType.Internet, sub, SubsystemField.InternetStdDev);
		}

		public string GetInternetDataCount (string sub)
		{
			return GetData(SubsystemType.Internet, sub, SubsystemField.InternetCount);
		}

		public string GetInternetDataThreshold (string sub)
		{
			return GetData(SubsystemType.Internet, sub, SubsystemField.InternetThreshold);
		}
		
		public string GetInternetDataRetries (string sub)
		{
			return GetData(SubsystemType.Internet, sub, SubsystemField.InternetRetries);
		}
		#endregion
	}
}

// Stand-in for the Autotask web service (ATWS 1.4, SOAP, namespace http://autotask.net/ATWS/v1_4/)
// that the viewer's ATWS proxy (ATHelper) calls. It answers query, create, update, getEntityInfo
// and GetFieldInfo over the entities it keeps in memory: create stores entities under new ids,
// update replaces the fields of stored ones, query selects with the queryxml conditions (fields and
// nested conditions joined by AND or operator="OR"; Equals, NotEqual, GreaterThan, LessThan,
// Contains, IsNull). Entities and pick lists can be loaded from a data file (DataFile, in the
// format the service answers: <autotask> with <Entity xsi:type="..."> and
// <PickList entity="Ticket" field="Status"> holding <PickListValue> elements). The login is not
// checked. Served at /atservices/1.4/atws.asmx by HttpHost.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

namespace ProXServer
{
	public class AutotaskService : IHttpService
	{
		const string Ns = "http://autotask.net/ATWS/v1_4/";
		const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";
		const string XsiNs = "http://www.w3.org/2001/XMLSchema-instance";
		const string XsdNs = "http://www.w3.org/2001/XMLSchema";

		/// <summary>
		/// File of entities and pick lists each new service starts with; none when null.
		/// </summary>
		public static string DataFile;

		/// <summary>
		/// A stored entity: its type, id and fields in the order received, each field as
		/// { name, xsd type or null, text }.
		/// </summary>
		class Record
		{
			public string Type;
			public long Id;
			public ArrayList Fields = new ArrayList();

			/// <summary>
			/// Sets a field the service fills itself.
			/// </summary>
			public void Set(string name, string type, string text)
			{
				string[] field = Field(name);
				if (field == null) Fields.Add(new string[] { name, type, text });
				else { field[1] = type; field[2] = text; }
			}

			public string[] Field(string name)
			{
				if (name.Equals("id", StringComparison.OrdinalIgnoreCase))
					return new string[] { "id", "long", Id.ToString(CultureInfo.InvariantCulture) };
				foreach (string[] field in Fields)
				{
					if (field[0].Equals(name, StringComparison.OrdinalIgnoreCase)) return field;
				}
				return null;
			}
		}

		/// <summary>
		/// Fields the service fills itself, as { entity, field, "create" or "change" }: "create"
		/// ones get the time an entity is created, "change" ones the time of every create and update.
		/// </summary>
		static readonly string[][] Stamps = {
			new string[] { "Ticket", "CreateDate", "create" }, new string[] { "Ticket", "LastActivityDate", "change" },
			new string[] { "TicketNote", "LastActivityDate", "change" }, new string[] { "TimeEntry", "CreateDateTime", "create" } };

		readonly object _lock = new object();
		ArrayList _records = new ArrayList();
		Hashtable _pickLists = new Hashtable();	// "Entity.Field" -> PickList element
		long _lastId;

		public AutotaskService()
		{
			if (DataFile == null) return;
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.Load(DataFile);
			foreach (XmlNode node in doc.DocumentElement.ChildNodes)
			{
				XmlElement e = node as XmlElement;
				if (e == null) continue;
				if (e.LocalName == "PickList")
					_pickLists[e.GetAttribute("entity") + "." + e.GetAttribute("field")] = e;
				else if (e.LocalName == "Entity")
				{
					Record record = Parse(e);
					if (record.Id <= 0) record.Id = _lastId + 1;
					_lastId = Math.Max(_lastId, record.Id);
					_records.Add(record);
				}
			}
		}

		public string Path
		{
			get { return "/atservices/1.4/atws.asmx"; }
		}

		public void Handle(HttpListenerContext context)
		{
			string response;
			bool answered = Answer(new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd(), out response);
			context.Response.StatusCode = answered ? 200 : 500;
			context.Response.ContentType = "text/xml; charset=utf-8";
			using (StreamWriter writer = new StreamWriter(context.Response.OutputStream, new UTF8Encoding(false)))
				writer.Write(response);
		}

		/// <summary>
		/// Answers one SOAP request: the operation's response, or a SOAP fault (and false) for an
		/// operation it does not serve or a request it cannot read.
		/// </summary>
		public bool Answer(string request, out string response)
		{
			StringBuilder sb = new StringBuilder();
			try
			{
				XmlDocument doc = new XmlDocument();
				doc.XmlResolver = null;
				doc.LoadXml(request);
				XmlElement body = (XmlElement)doc.GetElementsByTagName("Body", SoapNs)[0];
				XmlElement call = null;
				foreach (XmlNode node in body.ChildNodes)
				{
					if (node is XmlElement) { call = (XmlElement)node; break; }
				}
				XmlWriterSettings settings = new XmlWriterSettings();
				settings.OmitXmlDeclaration = true;
				using (XmlWriter w = XmlWriter.Create(sb, settings))
				{
					w.WriteStartElement("soap", "Envelope", SoapNs);
					w.WriteAttributeString("xmlns", "xsi", null, XsiNs);
					w.WriteAttributeString("xmlns", "xsd", null, XsdNs);
					w.WriteStartElement("soap", "Body", SoapNs);
					w.WriteStartElement(call.LocalName + "Response", Ns);
					w.WriteStartElement(call.LocalName + "Result", Ns);
					lock (_lock)
						Execute(call, w);
					w.WriteEndDocument();
				}
			}
			catch (Exception e)
			{
				response = "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"" + SoapNs + "\"><soap:Body><soap:Fault>" +
					"<faultcode>soap:Client</faultcode><faultstring>" + System.Security.SecurityElement.Escape(e.Message) +
					"</faultstring></soap:Fault></soap:Body></soap:Envelope>";
				return false;
			}
			response = sb.ToString();
			return true;
		}

		/// <summary>
		/// Writes the content of the operation's result element.
		/// </summary>
		void Execute(XmlElement call, XmlWriter w)
		{
			ArrayList results = new ArrayList();
			ArrayList errors = new ArrayList();
			switch (call.LocalName)
			{
				case "query":
					XmlDocument query = new XmlDocument();
					query.XmlResolver = null;
					query.LoadXml(Child(call, "sXML"));
					string type = Child(query.DocumentElement, "entity").Trim();
					XmlElement conditions = query.DocumentElement["query"];
					foreach (Record record in _records)
					{
						if (record.Type.Equals(type, StringComparison.OrdinalIgnoreCase) && (conditions == null || Matches(record, conditions)))
							results.Add(record);
					}
					break;
				case "create":
					foreach (XmlElement e in Entities(call))
					{
						Record record = Parse(e);
						record.Id = ++_lastId;
						Stamp(record, true);
						// the ticket number the service gives, e.g. T20250131.0012
						if (record.Type == "Ticket") record.Set("TicketNumber", "string", "T" + DateTime.Now.ToString("yyyyMMdd") + "." + record.Id.ToString("0000"));
						_records.Add(record);
						results.Add(record);
					}
					break;
				case "update":
					foreach (XmlElement e in Entities(call))
					{
						Record update = Parse(e);
						Record stored = Find(update.Type, update.Id);
						if (stored == null)
						{
							errors.Add("No " + update.Type + " with id " + update.Id + ".");
							continue;
						}
						// what the service filled in stays as it was
						foreach (string[] field in stored.Fields)
						{
							if (field[0] == "TicketNumber" || IsStamp(stored.Type, field[0], "create")) update.Set(field[0], field[1], field[2]);
						}
						Stamp(update, false);
						stored.Fields = update.Fields;
						results.Add(stored);
					}
					break;
				case "getEntityInfo":
					WriteEntityInfo(w);
					return;
				case "GetFieldInfo":
					WriteFieldInfo(w, Child(call, "psObjectType"));
					return;
				default:
					throw new ArgumentException("Unknown operation " + call.LocalName + ".");
			}

			w.WriteElementString("ReturnCode", Ns, errors.Count == 0 ? "1" : "-1");
			w.WriteStartElement("EntityResults", Ns);
			foreach (Record record in results)
			{
				w.WriteStartElement("Entity", Ns);
				w.WriteAttributeString("xsi", "type", XsiNs, record.Type);
				w.WriteElementString("id", Ns, record.Id.ToString(CultureInfo.InvariantCulture));
				foreach (string[] field in record.Fields)
				{
					w.WriteStartElement(field[0], Ns);
					if (field[1] != null) w.WriteAttributeString("xsi", "type", XsiNs, "xsd:" + field[1]);
					w.WriteString(field[2]);
					w.WriteEndElement();
				}
				w.WriteEndElement();
			}
			w.WriteEndElement();
			w.WriteStartElement("Errors", Ns);
			foreach (string message in errors)
			{
				w.WriteStartElement("ATWSError", Ns);
				w.WriteElementString("Message", Ns, message);
				w.WriteEndElement();
			}
			w.WriteEndElement();
		}

		/// <summary>
		/// One EntityInfo per entity type held or with a pick list.
		/// </summary>
		void WriteEntityInfo(XmlWriter w)
		{
			SortedList names = new SortedList();
			foreach (Record record in _records)
				names[record.Type] = null;
			foreach (XmlElement pickList in _pickLists.Values)
				names[pickList.GetAttribute("entity")] = null;
			foreach (string name in names.Keys)
			{
				w.WriteStartElement("EntityInfo", Ns);
				w.WriteElementString("Name", Ns, name);
				w.WriteEndElement();
			}
		}

		/// <summary>
		/// The fields of one entity type: id, every field a stored entity of that type has, and
		/// every field with a pick list, which is given with its values.
		/// </summary>
		void WriteFieldInfo(XmlWriter w, string type)
		{
			ArrayList names = new ArrayList();
			names.Add("id");
			foreach (Record record in _records)
			{
				if (!record.Type.Equals(type)) continue;
				foreach (string[] field in record.Fields)
				{
					if (!names.Contains(field[0])) names.Add(field[0]);
				}
			}
			foreach (XmlElement pickList in _pickLists.Values)
			{
				string name = pickList.GetAttribute("field");
				if (pickList.GetAttribute("entity").Equals(type) && !names.Contains(name)) names.Add(name);
			}
			foreach (string name in names)
			{
				XmlElement pickList = (XmlElement)_pickLists[type + "." + name];
				w.WriteStartElement("Field", Ns);
				w.WriteElementString("Name", Ns, name);
				w.WriteElementString("Label", Ns, name);
				w.WriteElementString("IsPickList", Ns, pickList == null ? "false" : "true");
				if (pickList != null)
				{
					w.WriteStartElement("PicklistValues", Ns);
					foreach (XmlElement value in pickList.GetElementsByTagName("PickListValue", Ns))
					{
						w.WriteStartElement("PickListValue", Ns);
						w.WriteElementString("Value", Ns, Child(value, "Value"));
						w.WriteElementString("Label", Ns, Child(value, "Label"));
						if (Child(value, "parentValue") != null) w.WriteElementString("parentValue", Ns, Child(value, "parentValue"));
						w.WriteEndElement();
					}
					w.WriteEndElement();
				}
				w.WriteEndElement();
			}
		}

		static bool IsStamp(string type, string field, string when)
		{
			foreach (string[] stamp in Stamps)
			{
				if (stamp[0] == type && stamp[1] == field && stamp[2] == when) return true;
			}
			return false;
		}

		static void Stamp(Record record, bool created)
		{
			string now = XmlConvert.ToString(DateTime.Now, XmlDateTimeSerializationMode.Local);
			foreach (string[] stamp in Stamps)
			{
				if (stamp[0] == record.Type && (created || stamp[2] == "change")) record.Set(stamp[1], "dateTime", now);
			}
		}

		static ArrayList Entities(XmlElement call)
		{
			ArrayList entities = new ArrayList();
			XmlElement list = call["Entities", Ns];
			if (list != null)
			{
				foreach (XmlNode node in list.ChildNodes)
				{
					if (node is XmlElement) entities.Add(node);
				}
			}
			return entities;
		}

		Record Find(string type, long id)
		{
			foreach (Record record in _records)
			{
				if (record.Id == id && record.Type.Equals(type)) return record;
			}
			return null;
		}

		/// <summary>
		/// An Entity element: its xsi:type, its id and its plain fields (nested ones are left out).
		/// </summary>
		static Record Parse(XmlElement e)
		{
			Record record = new Record();
			record.Type = LocalPart(e.GetAttribute("type", XsiNs));
			foreach (XmlNode node in e.ChildNodes)
			{
				XmlElement field = node as XmlElement;
				if (field == null || field.SelectSingleNode("*") != null) continue;
				if (field.LocalName == "id")
					record.Id = long.Parse(field.InnerText, CultureInfo.InvariantCulture);
				else
				{
					string type = field.GetAttribute("type", XsiNs);
					record.Fields.Add(new string[] { field.LocalName, type.Length == 0 ? null : LocalPart(type), field.InnerText });
				}
			}
			return record;
		}

		static string LocalPart(string qualifiedName)
		{
			return qualifiedName.Substring(qualifiedName.IndexOf(':') + 1);
		}

		static string Child(XmlElement e, string name)
		{
			foreach (XmlNode node in e.ChildNodes)
			{
				if (node is XmlElement && node.LocalName == name) return node.InnerText;
			}
			return null;
		}

		/// <summary>
		/// The items of a query or condition element (fields and conditions) in order: the first
		/// gives the start value, each next one is joined with AND, or OR when its operator says so.
		/// </summary>
		static bool Matches(Record record, XmlElement group)
		{
			bool result = true;
			bool first = true;
			foreach (XmlNode node in group.ChildNodes)
			{
				XmlElement item = node as XmlElement;
				if (item == null) continue;
				bool value;
				if (item.LocalName == "field") value = FieldMatches(record, item);
				else if (item.LocalName == "condition") value = Matches(record, item);
				else continue;
				if (first) result = value;
				else if (item.GetAttribute("operator").Equals("OR", StringComparison.OrdinalIgnoreCase)) result = result || value;
				else result = result && value;
				first = false;
			}
			return result;
		}

		/// <summary>
		/// A field element: its name (its own text) and the expressions the value must all pass.
		/// </summary>
		static bool FieldMatches(Record record, XmlElement item)
		{
			string name = "";
			foreach (XmlNode node in item.ChildNodes)
			{
				if (node is XmlText) name += node.Value;
			}
			string[] field = record.Field(name.Trim());
			foreach (XmlElement expression in item.GetElementsByTagName("expression"))
			{
				if (!Test(field, expression.GetAttribute("op"), expression.InnerText)) return false;
			}
			return true;
		}

		static bool Test(string[] field, string op, string argument)
		{
			string text = field == null ? null : field[2];
			if (op.Equals("IsNull", StringComparison.OrdinalIgnoreCase)) return text == null || text.Length == 0;
			if (text == null) return false;
			switch (op.ToLowerInvariant())
			{
				case "contains": return text.IndexOf(argument, StringComparison.OrdinalIgnoreCase) >= 0;
				case "equals": return Compare(field, argument) == 0;
				case "notequal": return Compare(field, argument) != 0;
				case "greaterthan": return Compare(field, argument) > 0;
				case "lessthan": return Compare(field, argument) < 0;
				default: throw new ArgumentException("Unknown operator " + op + ".");
			}
		}

		/// <summary>
		/// Dates compare as dates (the query writes them like "12/31/2025 02:30 PM"), numbers as
		/// numbers, anything else as text ignoring case.
		/// </summary>
		static int Compare(string[] field, string argument)
		{
			if (field[1] == "dateTime")
				return XmlConvert.ToDateTime(field[2], XmlDateTimeSerializationMode.Local).CompareTo(DateTime.Parse(argument, CultureInfo.InvariantCulture));
			double value, other;
			if (double.TryParse(field[2], NumberStyles.Float, CultureInfo.InvariantCulture, out value) &&
				double.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out other))
				return value.CompareTo(other);
			return string.Compare(field[2], argument, StringComparison.OrdinalIgnoreCase);
		}
	}
}

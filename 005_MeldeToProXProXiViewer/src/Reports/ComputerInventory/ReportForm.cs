/*
 * Builds the computer inventory by joining four server reads on client id: the name lookup, the
 * customer lookup, the filled-in custom columns from the grid data, and the profiles. Only
 * computers that UserManager.CanViewSystem allows are kept. Each computer becomes a ComputerEntry
 * and the list goes through ReportData. Every profile value, application and custom value of an
 * entry becomes one grid row tagged with its section.
 */
using System.Collections;
using System.Collections.Generic;
using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.Common.Db;

namespace MeldeTo.ProX.ProXiViewer.Reports.ComputerInventory
{
	/// <summary>
	/// Every computer this user may see with its profile (system information, memory, drives),
	/// its installed applications and versions, and its filled-in custom columns, grouped by
	/// computer.
	/// </summary>
	public class ReportForm : GridReportForm
	{
		/// <summary>
		/// Receives a fresh entry list on each load through SetEntries; rows are then read back
		/// from it.
		/// </summary>
		private ReportData _data = new ReportData();

		public ReportForm(ProXiConnector pc)
			: base(pc, "Computer Inventory", new string[] { "Computer", "Customer", "Section", "Attribute", "Value" })
		{
		}

		protected override void LoadReport()
		{
			Hashtable names = _pc.GetClientIdtoClientNameLookup();
			Hashtable customers = _pc.GetClientIdtoCustomerLookup();
			ArrayList devices = new ArrayList();
			foreach (string clientId in names.Keys)
			{
				// Devices come from the name lookup's keys, so a computer with no name entry never
				// appears.
				if (UserManager.CanViewSystem(clientId)) devices.Add(clientId);
			}

			// custom columns: column 0 is the client id, then one column per label
			string[] labels = _pc.GetPopulatedMetadataColumns(devices);
			// Example: labels {"Owner", "Room"} give columns {ClientIdColumn, "Owner", "Room"}, so
			// row[i] lines up with columns[i] and row[0] is the id.
			string[] columns = new string[labels.Length + 1];
			columns[0] = DbConnector.ClientIdColumn;
			labels.CopyTo(columns, 1);
			Hashtable miscById = new Hashtable();
			foreach (string[] row in _pc.GetGridData(columns))
			{
				Hashtable misc = new Hashtable();
				for (int i = 1; i < row.Length; i++)
				{
					// Empty cells are dropped, so a computer lists only the custom columns it has
					// filled.
					if (row[i].Length > 0) misc[columns[i]] = row[i];
				}
				miscById[row[0]] = misc;
			}

			Hashtable profileById = new Hashtable();
			foreach (ProfileData profile in _pc.GetProfile(devices))
				profileById[profile.ClientId] = profile;

			List<ComputerEntry> entries = new List<ComputerEntry>();
			foreach (string clientId in devices)
			{
				Hashtable profileValues = new Hashtable();
				Hashtable apps = new Hashtable();
				// Without a profile, profileValues and apps stay empty tables and the computer
				// still gets an entry.
				ProfileData profile = (ProfileData)profileById[clientId];
				if (profile != null)
				{
					profileValues = ProXiUtil.GetExtendedProfileData(profile);
					foreach (string app in profile.GetApplicationNames())
						apps[app] = profile.GetApplicationVersion(app);
				}
				// A computer absent from the grid data gets an empty table instead of null.
				Hashtable misc = (Hashtable)miscById[clientId];
				entries.Add(new ComputerEntry(clientId, GetName(names, clientId), (string)customers[clientId],
					profileValues, apps, (misc == null) ? new Hashtable() : misc));
			}
			_data.SetEntries(entries);

			foreach (ComputerEntry entry in _data.GetEntries())
			{
				foreach (ProfileSubEntry p in entry.Profile)
					AddRow(entry.ComputerName, entry.Customer, "Profile", p.AttributeP, p.ValueP);
				foreach (AppSubEntry a in entry.Apps)
					AddRow(entry.ComputerName, entry.Customer, "Applications", a.Attribute, a.Value);
				foreach (MiscSubEntry m in entry.Misc)
					AddRow(entry.ComputerName, entry.Customer, "Custom Columns", m.AttributeM, m.ValueM);
			}
		}
	}
}

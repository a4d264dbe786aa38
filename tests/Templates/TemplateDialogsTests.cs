/*
 * Drives the monitoring template forms on the viewer's UI thread through ViewerFixture.Ui, answers
 * each modal dialog they open from a callback, then checks the state they leave behind. The
 * rename/delete test works against the server through the connector and flushes its caches before
 * each read. The other three tests edit an empty in-memory ClientConfiguration and check it after
 * OK. The fixture cancels any dialog the callback leaves open, and the returned list holds one
 * "title: text" string per dialog shown.
 */
using System.Collections;
using System.Windows.Forms;
using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.Common.Db;
using MeldeTo.ProX.Common.Db.Client;
using MeldeTo.ProX.ProXiViewer.Templates;
using MeldeTo.ProX.ProXiViewer.Widgets;
using Tests.Viewer;
using Xunit;

namespace Tests.Templates
{
	/// <summary>
	/// Rules and error paths of the monitoring template forms, against the server stand-in.
	/// </summary>
	[Collection("Viewer")]
	public class TemplateDialogsTests
	{
		/// <summary>
		/// This is the shared fixture of the "Viewer" collection: one server, database and main
		/// window for every test in it, so data loaded here persists and names are kept distinct
		/// (T14, T6).
		/// </summary>
		private ViewerFixture _f;

		public TemplateDialogsTests(ViewerFixture f)
		{
			_f = f;
		}

		[Fact]
		public void RenamingAndDeletingATemplateMoveItsComputers()
		{
			_f.LoadAgents("C|t14a|D1||Customer=T14|Computer=T14-ONE");
			ClientConfiguration cfg = _f.Pc.GetConfigurationGroup(PutClient.StandardClient);
			cfg.IsBase = false;
			Assert.True(_f.Pc.AddConfigurationGroup("T14Old", cfg));
			// t14a now uses T14Old, so renaming or deleting that template has a computer to move.
			Assert.True(_f.Pc.SetBaseClientConfiguration("t14a", "T14Old"));

			_f.Ui(delegate
			{
				DefineTemplatesForm form = new DefineTemplatesForm(_f.Pc, "", "", new string[] { DbConnector.ClientNameColumn });
				form.Show();
				// Only the T14Old row ends up selected, and the rename and delete buttons act on
				// that selection.
				foreach (ListViewItem item in ViewerFixture.Get<ListView>(form, "templatesListView").Items)
					item.Selected = item.Text == "T14Old";
				// Opens an InputDialog, which the callback below answers with "T14New"; the flush
				// makes the next read go to the server.
				ViewerFixture.Click(form, "renameButton");
				_f.Pc.FlushCaches();
				Assert.Equal("T14New", _f.Pc.GetBaseClientConfiguration("t14a"));
				// The renamed template's computer list still shows t14a.
				Assert.Equal(1, ViewerFixture.Get<ListView>(form, "computersListView").Items.Count);

				// Deleting a template that still has a computer opens a SelectorDialog, and the
				// callback picks the standard configuration as the new base.
				ViewerFixture.Click(form, "deleteButton");
				form.Close();
			}, delegate(Form dialog)
			{
				if (dialog is InputDialog)
				{
					ViewerFixture.Get<TextBox>(dialog, "inputTextBox").Text = "T14New";
					ViewerFixture.Click(dialog, "okButton");
				}
				else if (dialog is SelectorDialog)
				{
					ViewerFixture.Get<ComboBox>(dialog, "choiceComboBox").SelectedItem = PutClient.StandardClient;
					ViewerFixture.Click(dialog, "okButton");
				}
			});
			// After the flush neither template name remains, and t14a has moved to the standard
			// configuration.
			_f.Pc.FlushCaches();
			Assert.False(_f.Pc.ExistsClientConfiguration("T14Old"));
			Assert.False(_f.Pc.ExistsClientConfiguration("T14New"));
			Assert.Equal(PutClient.StandardClient, _f.Pc.GetBaseClientConfiguration("t14a"));
		}

		[Fact]
		public void C2SServerOnAPortAbove32767IsAccepted()
		{
			ClientConfiguration cfg = ClientConfiguration.GetEmptyConfiguration();
			ArrayList dialogs = _f.Ui(delegate
			{
				ConfigureC2SForm form = new ConfigureC2SForm(cfg, _f.Pc);
				form.Show();
				ViewerFixture.Get<TextBox>(form, "lanPingIdTextBox").Text = "10.0.14.9";
				// 40000 does not fit a signed 16-bit value (at most 32767); the test checks that
				// the port is kept as 40000 and that no dialog appears.
				ViewerFixture.Get<TextBox>(form, "lanPingPortTextBox").Text = "40000";
				ViewerFixture.Get<ComboBox>(form, "lanPingDescComboBox").Text = "T14-SRV";
				ViewerFixture.Click(form, "lanPingServerAddButton");
				ViewerFixture.Click(form, "okButton");
			});
			Assert.Empty(dialogs);
			Assert.Equal(40000, ((LanPingEntry)Assert.Single(cfg.LANPingPorts)).Port);
		}

		[Fact]
		public void AMalformedListEntryIsRefusedAndTheDialogKeepsTheRest()
		{
			ClientConfiguration cfg = ClientConfiguration.GetEmptyConfiguration();
			// The first answer lacks the numeric fields and is refused; the second gives host,
			// port and three numbers and is kept.
			string[] typed = { "citrix1, 1494", "citrix1, 1494, 60, 300, 2000" };
			int answered = 0;
			ArrayList dialogs = _f.Ui(delegate
			{
				ConfigureICAForm form = new ConfigureICAForm(cfg);
				form.Show();
				EntryListControl list = ViewerFixture.Get<EntryListControl>(form, "icaList");
				ViewerFixture.Click(list, "addButton");
				ViewerFixture.Click(list, "addButton");
				ViewerFixture.Click(form, "okButton");
			}, delegate(Form dialog)
			{
				if (dialog is InputDialog)
				{
					ViewerFixture.Get<TextBox>(dialog, "inputTextBox").Text = typed[answered++];
					ViewerFixture.Click(dialog, "okButton");
				}
			});
			// The three dialogs are the first input, the format error it causes, and the second
			// input, so index 1 is the error; the callback ignores the error box and the fixture
			// cancels it.
			Assert.Equal(3, dialogs.Count);
			Assert.StartsWith("Invalid Format: The entry must be given as Host, port", (string)dialogs[1]);
			// Only the well-formed entry reaches the configuration.
			Assert.Equal("citrix1", ((IcaPortEntry)Assert.Single(cfg.IcaPorts)).Host);
		}

		[Fact]
		public void RemovingSeveralUrlsRemovesTheSelectedOnes()
		{
			ClientConfiguration cfg = ClientConfiguration.GetEmptyConfiguration();
			foreach (string name in new string[] { "T6-A", "T6-B", "T6-C" })
				cfg.Urls.Add(new UrlEntry(name, "http://" + name + ".example/", 60, 300, 2000, "", false, "", false));
			_f.Ui(delegate
			{
				ConfigureURLForm form = new ConfigureURLForm(cfg);
				form.Show();
				ListBox list = ViewerFixture.Get<ListBox>(form, "urlListBox");
				// Selects the first two entries, T6-A and T6-B, together.
				list.SelectedIndices.Add(0);
				list.SelectedIndices.Add(1);
				ViewerFixture.Click(form, "removeURLButton");
				ViewerFixture.Click(form, "okButton");
			}, delegate(Form dialog)
			{
				// Any confirmation shown on removal is accepted; otherwise the fixture would close
				// it with Cancel.
				dialog.DialogResult = DialogResult.OK;
			});
			// Only the unselected T6-C remains.
			Assert.Equal("T6-C", ((UrlEntry)Assert.Single(cfg.Urls)).Name);
		}
	}
}

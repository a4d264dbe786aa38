/*
 * Drives the masked-interval editor through its child controls, found by name, in both directions.
 * A mask set in code must show in the combo boxes, text boxes, check boxes and radio buttons, and
 * edits made there must come back in the same mask layout. Each test first hosts a fresh control
 * on a shown form through Show. It then either sets Interval and reads the fields, or writes the
 * fields and reads Interval. Masks are 58 characters: 8 date, 6 time, 42 day-of-week characters,
 * then the two flags.
 */
using System.Windows.Forms;
using MeldeTo.ProX.Common.Util;
using MeldeTo.ProX.Controls;
using Xunit;

namespace Tests.Controls
{
	/// <summary>
	/// 004's MaskedIntervalControl, hosted on a shown form as MarkNormalForm hosts it. Masks are
	/// yyyyMMdd HHmmss, seven 6-character week blocks Mon..Sun, even/odd flag, holiday flag.
	/// </summary>
	public class MaskedIntervalControlTests
	{
		/// <summary>
		/// One week block with no week chosen: six characters, one per week position.
		/// </summary>
		private const string Blank = "******";

		private static Control Field( Control control, string name )
		{
			// Searches all nested children, so panels inside the control don't matter; indexing
			// [0] throws if no child has that name.
			return control.Controls.Find( name, true )[0];
		}

		private static bool Checked( Control control, string name )
		{
			return ((CheckBox)Field( control, name )).Checked;
		}

		private static MaskedIntervalControl Show( Form form )
		{
			// The control is added before the form is shown, so its handle is created along with
			// the form's.
			MaskedIntervalControl control = new MaskedIntervalControl();
			form.Controls.Add( control );
			form.Show();
			return control;
		}

		[Fact]
		public void SettingAnIntervalShowsItsPartsAndGivesItBack()
		{
			// Mon and Wed in the 1st and Last week, even days, holidays only; 2010-03-15 to 2011-12 any day.
			string days = "X****X" + Blank + "X****X" + Blank + Blank + Blank + Blank + "EH";
			// A duration of 5400 seconds is the 01:30 the duration boxes should show.
			MaskedInterval interval = new MaskedInterval( "20100315" + "073000" + days, "201112**" + "073000" + days, 5400 );
			using( Form form = new Form() )
			{
				MaskedIntervalControl control = Show( form );
				control.Interval = interval;

				// Index 0 in the date combo boxes stands for the ** wildcard, so the to-day's **
				// gives 0. March gives 3 and day 15 gives 15, while years run from there, 2010 at
				// 5 and 2011 at 6.
				Assert.Equal( 5, ((ComboBox)Field( control, "_comboBoxFromYY" )).SelectedIndex );
				Assert.Equal( 3, ((ComboBox)Field( control, "_comboBoxFromMM" )).SelectedIndex );
				Assert.Equal( 15, ((ComboBox)Field( control, "_comboBoxFromDD" )).SelectedIndex );
				Assert.Equal( 6, ((ComboBox)Field( control, "_comboBoxToYY" )).SelectedIndex );
				Assert.Equal( 12, ((ComboBox)Field( control, "_comboBoxToMM" )).SelectedIndex );
				Assert.Equal( 0, ((ComboBox)Field( control, "_comboBoxToDD" )).SelectedIndex );
				Assert.Equal( "07", Field( control, "_textBoxHH" ).Text );
				Assert.Equal( "30", Field( control, "_textBoxMM" ).Text );
				Assert.Equal( "01", Field( control, "_textBoxDurationHH" ).Text );
				Assert.Equal( "30", Field( control, "_textBoxDurationMM" ).Text );
				Assert.True( Checked( control, "_checkBoxMon" ) && Checked( control, "_checkBoxWed" ) );
				Assert.False( Checked( control, "_checkBoxTue" ) || Checked( control, "_checkBoxAnyDay" ) );
				Assert.True( Checked( control, "_checkBox1st" ) && Checked( control, "_checkBoxLastWeek" ) );
				Assert.False( Checked( control, "_checkBox2nd" ) || Checked( control, "_checkBoxAnyWeek" ) );
				Assert.True( ((RadioButton)Field( control, "_radioButtonEven" )).Checked );
				Assert.True( ((RadioButton)Field( control, "_radioButtonHolidays" )).Checked );

				// Reading Interval back must rebuild exactly the masks that were set, so nothing
				// shown is lost in the round trip.
				MaskedInterval back = control.Interval;
				Assert.Equal( interval.From.Mask, back.From.Mask );
				Assert.Equal( interval.To.Mask, back.To.Mask );
				Assert.Equal( 5400, back.Duration );
			}
		}

		[Fact]
		public void EditingTheFieldsGivesTheInterval()
		{
			using( Form form = new Form() )
			{
				MaskedIntervalControl control = Show( form );
				// The default is any date at 00:00:00 for 24 hours, every day of every week.
				Assert.Equal( "24", Field( control, "_textBoxDurationHH" ).Text );
				Assert.True( Checked( control, "_checkBoxAnyDay" ) && Checked( control, "_checkBoxAnyWeek" ) );

				// Single-digit entries come out zero-padded in the mask below, giving 070500.
				Field( control, "_textBoxHH" ).Text = "7";
				Field( control, "_textBoxMM" ).Text = "5";
				Field( control, "_textBoxSS" ).Text = "0";
				Field( control, "_textBoxDurationHH" ).Text = "01";
				Field( control, "_textBoxDurationMM" ).Text = "30";
				((ComboBox)Field( control, "_comboBoxToYY" )).SelectedIndex = 5;
				// Checking a single day or week clears Any.
				((CheckBox)Field( control, "_checkBoxTue" )).Checked = true;
				((CheckBox)Field( control, "_checkBox2nd" )).Checked = true;
				Assert.False( Checked( control, "_checkBoxAnyDay" ) || Checked( control, "_checkBoxAnyWeek" ) );

				MaskedInterval interval = control.Interval;
				// Only Tue's block marks the 2nd week; nothing was chosen on the from date, so it
				// stays all wildcards.
				string days = Blank + "*X****" + Blank + Blank + Blank + Blank + Blank + "**";
				Assert.Equal( "********" + "070500" + days, interval.From.Mask );
				Assert.Equal( "2010****" + "070500" + days, interval.To.Mask );
				Assert.Equal( 5400, interval.Duration );

				// Any week is stored as all six weeks, and setting that back shows Any.
				((CheckBox)Field( control, "_checkBoxAnyWeek" )).Checked = true;
				control.Interval = control.Interval;
				// Characters 20 to 25 are Tue's block: 8 date and 6 time characters, then Mon's
				// six.
				Assert.Equal( "XXXXXX", control.Interval.From.Mask.Substring( 20, 6 ) );
				Assert.True( Checked( control, "_checkBoxAnyWeek" ) && !Checked( control, "_checkBox2nd" ) );
			}
		}
	}
}

/*
 * Parses INI text from a stream and checks the lookups. Section and key names match regardless of
 * case, a missing key gives null or the supplied default, and a repeated key keeps its last value
 * while being listed only once.
 */
using System.IO;
using System.Text;
using MeldeTo.Util;
using Xunit;

namespace Tests.Util
{
	public class IniFileTests
	{
		[Fact]
		public void ReadsSectionsDefaultsAndValueNames()
		{
			// Help appears twice under Links: the second value wins, and the name list gives Help
			// once, followed by News.
			string text = "; comment\n[General]\nOS = win,linux\nBundle=agent\n\n[Links]\nHelp=http://localhost/h\nNews=n\nHelp=http://localhost/h2\n";
			IniFile ini = new IniFile(new MemoryStream(Encoding.UTF8.GetBytes(text)));
			Assert.Equal("win,linux", ini.GetValue("General", "OS"));
			Assert.Equal("agent", ini.GetValue("general", "BUNDLE"));
			Assert.Null(ini.GetValue("General", "cmd"));
			Assert.Equal("", ini.GetValue("General", "cmd", ""));
			Assert.Equal("x", ini.GetValue("Missing", "OS", "x"));
			Assert.Equal(new string[] { "Help", "News" }, ini.GetValueNames("Links"));
			Assert.Equal("http://localhost/h2", ini.GetValue("Links", "Help"));
			Assert.Empty(ini.GetValueNames("Missing"));
		}
	}
}

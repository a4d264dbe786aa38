/*
 * Checks the text forms of configuration data. Each entry type parses a tab-separated line and
 * prints it back, and equal lines give equal entries. A malformed line is dropped from a
 * ClientConfiguration. Hint.Parse picks a hint class from its # keyword, and CRC32 gives the
 * standard check value.
 */
using System;
using MeldeTo.ProX.Common.Data;
using Xunit;

namespace Tests.Common.Data
{
	public class ConfigurationTextTests
	{
		[Theory]
		[InlineData(typeof(PortEntry), "80\tTCP\t1")]
		[InlineData(typeof(AllowedPortEntry), "53\tUDP")]
		[InlineData(typeof(IcaPortEntry), "citrix1\t1494\t300\t100\t2000")]
		[InlineData(typeof(LanPingEntry), "10.0.0.5\t29100\tFile server")]
		[InlineData(typeof(UrlEntry), "Portal\thttp://intra/x?a=1\t300\t10\t2000\tWelcome\t0\t\t1")]
		[InlineData(typeof(InternetUrlEntry), "http://example.org\t5000")]
		[InlineData(typeof(InternetPingEntry), "192.0.2.1\t3")]
		[InlineData(typeof(MonitoredLogEntry), "System\tDisk\t7\tError")]
		[InlineData(typeof(ServiceTimeframeEntry), "Spooler\t-1")]
		[InlineData(typeof(ExcludedEntryNew), "72\tHKLM\\Run\t\t3\tnew.exe\told.exe\t0")]
		public void EachEntryPrintsBackTheLineItWasParsedFrom(Type entryType, string line)
		{
			// Each entry type is expected to have a constructor that takes the line. Activator
			// selects it by the string argument.
			object entry = Activator.CreateInstance(entryType, line);

			Assert.Equal(line, entry.ToString());
			// Merging lists relies on equal text meaning equal entries.
			Assert.Equal(entry, Activator.CreateInstance(entryType, line));
		}

		[Fact]
		public void AMalformedEntryLineIsDroppedFromTheConfiguration()
		{
			// The first NC: line, "80\tTCP", lacks the third field that the 81 line has. It is
			// expected to be dropped while port 81 is kept.
			ClientConfiguration cfg = new ClientConfiguration("at:\nNC:80\tTCP\nNC:81\tUDP\t0\n");

			Assert.Single(cfg.MonitoredPorts);
			Assert.Equal(81, ((PortEntry)cfg.MonitoredPorts[0]).Port);
		}

		[Theory]
		[InlineData("#INT(1,10) Retries", typeof(IntHint))]
		[InlineData("#CHOICE(daily, weekly)", typeof(ChoiceHint))]
		[InlineData("#MULTICHOICE(a,b,c) Pick some", typeof(MultichoiceHint))]
		[InlineData("#PASSWORD(16)", typeof(PasswordHint))]
		[InlineData("#CRON When to run", typeof(CronHint))]
		[InlineData("#HRMIN", typeof(HrMinHint))]
		[InlineData("#DURATION", typeof(DurationHint))]
		[InlineData("#READONLY Set by the agent", typeof(ReadOnlyHint))]
		[InlineData("# a plain comment", null)]
		public void HintParsePicksTheHintOfTheKeyword(string line, Type expected)
		{
			// A # line with no known keyword, such as "# a plain comment", gives null and not a
			// hint.
			Hint hint = Hint.Parse(line);

			Assert.Equal(expected, hint == null ? null : hint.GetType());
		}

		[Fact]
		public void AHintKeepsItsValuesAndCommentThroughItsText()
		{
			// The text is parsed, printed and parsed again. The values are split at the comma with
			// the space trimmed, and the text after the closing parenthesis becomes the Comment.
			ChoiceHint hint = (ChoiceHint)Hint.Parse(Hint.Parse("#CHOICE(daily, weekly) How often").ToString());

			Assert.Equal(new string[] { "daily", "weekly" }, hint.Values);
			Assert.Equal("How often", hint.Comment);
			// #INT with only one number is expected to throw ArgumentException.
			Assert.Throws<ArgumentException>(() => Hint.Parse("#INT(5) Needs min and max"));
		}

		[Fact]
		public void Crc32OfTheCheckStringIsTheStandardValue()
		{
			// 0xEDB88320 is the reflected CRC-32 polynomial, and 0xCBF43926 is the well-known
			// CRC-32 of ASCII "123456789".
			CRC32 crc = new CRC32(0xEDB88320);

			Assert.Equal(0xCBF43926u, crc.GetHash(System.Text.Encoding.ASCII.GetBytes("123456789")));
		}
	}
}

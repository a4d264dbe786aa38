/*
 * Checks the DbUtil helpers that turn dates, text, bools and keys into database literals and back,
 * including how they handle DBNull, null and the NOT_SET date.
 */
using System;
using MeldeTo.Util;
using Xunit;

namespace Tests.Util
{
	public class DbUtilTests
	{
		[Fact]
		public void DatesTravelAs14CharactersThatSortByTime()
		{
			DateTime t = new DateTime(2009, 3, 7, 14, 5, 9);
			// The fixed-width yyyyMMddHHmmss form makes string order follow time order, as the
			// next comparison checks.
			Assert.Equal("20090307140509", DbUtil.Encode(t));
			Assert.Equal(t, DbUtil.ParseDate((object) "20090307140509"));
			Assert.True(DbUtil.Encode(t).CompareTo(DbUtil.Encode(t.AddSeconds(1))) < 0);
			Assert.Equal(DbUtil.NOT_SET_STRING, DbUtil.Encode(DbUtil.NOT_SET));
			Assert.Equal(DbUtil.NOT_SET, DbUtil.ParseDate(DbUtil.NOT_SET_STRING));
			Assert.Equal(DbUtil.NOT_SET, DbUtil.ParseDate(DBNull.Value));
			// A date in any other format is refused.
			Assert.Throws<FormatException>(delegate { DbUtil.ParseDate("2009-03-07"); });
		}

		[Fact]
		public void TextIsTrimmedAndQuotesDoubled()
		{
			Assert.Equal("O''Brien", DbUtil.Encode(" O'Brien "));
			// Null text encodes as empty, and DBNull parses back as "".
			Assert.Equal("", DbUtil.Encode((string) null));
			Assert.Equal("''", DbUtil.Encode('\''));
			Assert.Equal("", DbUtil.Parse(DBNull.Value));
		}

		[Fact]
		public void BoolsAreBareLiteralsAndParseFromEveryStoredForm()
		{
			Assert.Equal("1", DbUtil.Encode(true));
			Assert.Equal("0", DbUtil.Encode(false));
			// A stored bool may come back as "1", "True" or an integer; DBNull and other text read
			// as false.
			Assert.True(DbUtil.ParseBool((object) "1"));
			Assert.True(DbUtil.ParseBool("True"));
			Assert.True(DbUtil.ParseBool((object) 1));
			Assert.False(DbUtil.ParseBool((object) 0));
			Assert.False(DbUtil.ParseBool(DBNull.Value));
			Assert.False(DbUtil.ParseBool("no"));
		}

		[Fact]
		public void SplitKeepsOrderAndTableIndexIsStable()
		{
			Assert.Equal(new string[] { "abc", "def", "g" }, DbUtil.Split("abcdefg", 3));
			// The index lies in 0..n-1 and ignores case here, so "PC-17" and "pc-17" map to the
			// same index.
			int i = DbUtil.GetTableIndex("PC-17", 10);
			Assert.InRange(i, 0, 9);
			Assert.Equal(i, DbUtil.GetTableIndex("pc-17", 10));
		}
	}
}

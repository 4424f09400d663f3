/*
 * Checks how clsDateTime completes short date entries into day, month and year strings, taking a
 * missing month or year from the current date, and how StringToDate parses such a string or throws
 * on text.
 */
using System;
using ListDll;
using Xunit;

public class clsDateTimeTests
{
	private clsDateTime objDate = new clsDateTime();

	[Fact]
	public void ToDateStringCompletesEachLength()
	{
		string strMonth = DateTime.Now.ToString("MMMyy");
		string strYear = DateTime.Now.ToString("yy");
		Assert.Equal("05" + strMonth, objDate.ToDateString("5"));
		Assert.Equal("15" + strMonth, objDate.ToDateString("15"));
		Assert.Equal("13DEC" + strYear, objDate.ToDateString("1312"));
		Assert.Equal("13DEC" + strYear, objDate.ToDateString("13DEC"));
		Assert.Equal("13DEC26", objDate.ToDateString("131226"));
	}

	[Fact]
	public void ToDateStringGivesEmptyForWhatItCannotComplete()
	{
		// Input it cannot complete, such as three digits or month 13 in 1313, must give an empty
		// string and not an exception.
		Assert.Equal("", objDate.ToDateString("131"));
		Assert.Equal("", objDate.ToDateString("1313"));
		Assert.Equal("", objDate.ToDateString("010185"));
	}

	[Fact]
	public void StringToDateReadsADateAndThrowsOnText()
	{
		Assert.Equal(new DateTime(2026, 12, 13), objDate.StringToDate("13DEC26"));
		Assert.Throws<FormatException>(() => objDate.StringToDate("no date"));
	}
}

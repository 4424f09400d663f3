/*
 * Tests clsListSeason date handling. The time part of a date must survive Update and GetByKey.
 * GetAll must return SeasonName in upper case while GetByKey returns it as stored. A season added
 * without dates must fail.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using ListDll;
using Xunit;

public class clsListSeasonTests
{
	[Fact]
	public void AddsReadsDatesBackUpdatesListsAndDeletes()
	{
		using (SqlConnection cnn = Db.Open())
		{
			clsListSeason objSeason = new clsListSeason { cnnCls = cnn, Season = "W26", SeasonName = "Winter 2026", FirstDate = new DateTime(2026, 10, 25), LastDate = new DateTime(2027, 3, 27) };
			Assert.True(objSeason.Add());
			Assert.False(objSeason.Add());
			// A time of 23:59 is added so that the reload must keep more than the date.
			objSeason.LastDate = new DateTime(2027, 3, 27, 23, 59, 0);
			Assert.True(objSeason.Update());

			objSeason.ResetAll();
			objSeason.Season = "W26";
			Assert.True(objSeason.GetByKey());
			Assert.Equal("Winter 2026", objSeason.SeasonName);
			Assert.Equal(new DateTime(2026, 10, 25), objSeason.FirstDate);
			Assert.Equal(new DateTime(2027, 3, 27, 23, 59, 0), objSeason.LastDate);
			DataRow drSeason = objSeason.GetAll().Tables["ListSeason"].Rows.Cast<DataRow>().Single(r => (string)r["Season"] == "W26");
			// The same name comes back from GetAll in upper case.
			Assert.Equal("WINTER 2026", drSeason["SeasonName"]);
			Assert.Equal(new DateTime(2026, 10, 25), drSeason["FirstDate"]);

			Assert.True(objSeason.Delete());
			Assert.False(objSeason.GetByKey());
		}
	}

	[Fact]
	public void AddWithUnsetDatesFails()
	{
		using (SqlConnection cnn = Db.Open())
			Assert.False(new clsListSeason { cnnCls = cnn, Season = "S00", SeasonName = "No dates" }.Add());
	}
}

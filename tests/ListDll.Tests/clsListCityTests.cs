/*
 * Tests clsListCity: a full write cycle on one city, then country-based queries on three seeded
 * cities. Lookups run on the same object after ResetAll, so stored values must be reloaded from
 * the row. The second test checks that GetLocalAirports keeps only the VN cities and that
 * GetRouteType classes a route by the countries of its two ends.
 */
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using ListDll;
using Xunit;

public class clsListCityTests
{
	[Fact]
	public void AddsLooksUpUpdatesListsAndDeletes()
	{
		using (SqlConnection cnn = Db.Open())
		{
			clsListCity objCity = new clsListCity { cnnCls = cnn, City = "CT1", CityName = "City one", Country = "VN" };
			Assert.True(objCity.Add());
			long lngLog = Db.LogLength();
			// The same key added twice must fail, and the log length must grow.
			Assert.False(objCity.Add());
			Assert.True(Db.LogLength() > lngLog);
			objCity.CityName = "City one renamed";
			objCity.Country = "TH";
			Assert.True(objCity.Update());
			// After ResetAll only City is set again, so GetByKey has to reload CityName and
			// Country.
			objCity.ResetAll();
			objCity.City = "CT1";
			Assert.True(objCity.GetByKey());
			Assert.Equal("City one renamed", objCity.CityName);
			Assert.Equal("TH", objCity.Country);
			Assert.Contains("CT1", objCity.GetAll().Tables["ListCity"].Rows.Cast<DataRow>().Select(r => (string)r["City"]));
			Assert.True(objCity.Delete());
			Assert.False(objCity.GetByKey());
		}
	}

	[Fact]
	public void GivesLocalAirportsAndRouteTypes()
	{
		using (SqlConnection cnn = Db.Open())
		{
			// Two cities in VN and one in TH give one case for each outcome below.
			foreach (string[] strCity in new[] { new[] { "SGN", "VN" }, new[] { "HAN", "VN" }, new[] { "BKK", "TH" } })
				Assert.True(new clsListCity { cnnCls = cnn, City = strCity[0], CityName = strCity[0], Country = strCity[1] }.Add());
			clsListCity objCity = new clsListCity { cnnCls = cnn };
			string[] strLocal = objCity.GetLocalAirports().Tables["City"].Rows.Cast<DataRow>().Select(r => (string)r["City"]).ToArray();
			Assert.Contains("SGN", strLocal);
			Assert.Contains("HAN", strLocal);
			Assert.DoesNotContain("BKK", strLocal);
			// The route is two city codes joined by "-"; SGN and BKK are in different countries,
			// giving INT, while SGN and HAN are both VN, giving DOM.
			Assert.Equal("INT", objCity.GetRouteType("SGN-BKK"));
			Assert.Equal("DOM", objCity.GetRouteType("SGN-HAN"));
		}
	}
}

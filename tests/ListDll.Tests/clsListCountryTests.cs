/*
 * Tests clsListCountry, including a lookup by Code3 alone. That lookup fills Country, which the
 * following GetByKey then uses as the key.
 */
using System.Data.SqlClient;
using ListDll;
using Xunit;

public class clsListCountryTests
{
	[Fact]
	public void AddsLooksUpByBothCodesUpdatesAndDeletes()
	{
		using (SqlConnection cnn = Db.Open())
		{
			clsListCountry objCountry = new clsListCountry { cnnCls = cnn, Country = "VN", Code3 = "VNM", CountryName = "Viet Nam" };
			Assert.True(objCountry.Add());
			long lngLog = Db.LogLength();
			Assert.False(objCountry.Add());
			Assert.True(Db.LogLength() > lngLog);
			objCountry.CountryName = "Vietnam";
			Assert.True(objCountry.Update());

			// Only Code3 is set on this object, so Country must come from GetByCode3.
			clsListCountry objRead = new clsListCountry { cnnCls = cnn, Code3 = "VNM" };
			Assert.True(objRead.GetByCode3());
			Assert.Equal("VN", objRead.Country);
			Assert.Equal("Vietnam", objRead.CountryName);
			Assert.True(objRead.GetByKey());
			Assert.NotEmpty(objRead.GetAll().Tables["ListCountry"].Rows);
			Assert.True(objRead.Delete());
			Assert.False(objRead.GetByKey());
		}
	}
}

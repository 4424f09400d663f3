/*
 * Runs the add, duplicate add, update, reload, list and delete cycle on clsListFlightNature.
 */
using System.Data.SqlClient;
using ListDll;
using Xunit;

public class clsListFlightNatureTests
{
	[Fact]
	public void AddsLooksUpUpdatesListsAndDeletes()
	{
		using (SqlConnection cnn = Db.Open())
		{
			clsListFlightNature objNature = new clsListFlightNature { cnnCls = cnn, FlightNature = "PAX", Description = "Passenger" };
			Assert.True(objNature.Add());
			Assert.False(objNature.Add());
			objNature.Description = "Passenger flight";
			Assert.True(objNature.Update());
			// ResetAll leaves only the key set again, so Description must come from the row.
			objNature.ResetAll();
			objNature.FlightNature = "PAX";
			Assert.True(objNature.GetByKey());
			Assert.Equal("Passenger flight", objNature.Description);
			Assert.NotEmpty(objNature.GetAll().Tables["ListFlightNature"].Rows);
			Assert.True(objNature.Delete());
			Assert.False(objNature.GetByKey());
		}
	}
}

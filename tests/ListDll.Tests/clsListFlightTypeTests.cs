/*
 * Runs the add, duplicate add, update, reload, list and delete cycle on clsListFlightType.
 */
using System.Data.SqlClient;
using ListDll;
using Xunit;

public class clsListFlightTypeTests
{
	[Fact]
	public void AddsLooksUpUpdatesListsAndDeletes()
	{
		using (SqlConnection cnn = Db.Open())
		{
			clsListFlightType objType = new clsListFlightType { cnnCls = cnn, FlightType = "SCHEDULED", Description = "Scheduled" };
			Assert.True(objType.Add());
			Assert.False(objType.Add());
			objType.Description = "Scheduled service";
			Assert.True(objType.Update());
			// ResetAll leaves only the key set again, so Description must come from the row.
			objType.ResetAll();
			objType.FlightType = "SCHEDULED";
			Assert.True(objType.GetByKey());
			Assert.Equal("Scheduled service", objType.Description);
			Assert.NotEmpty(objType.GetAll().Tables["ListFlightType"].Rows);
			Assert.True(objType.Delete());
			Assert.False(objType.GetByKey());
		}
	}
}

/*
 * Runs the add, duplicate add, update, reload, list and delete cycle on clsListNatureOfFlight,
 * then writes a row with no description.
 */
using System.Data.SqlClient;
using ListDll;
using Xunit;

public class clsListNatureOfFlightTests
{
	[Fact]
	public void AddsLooksUpUpdatesListsAndDeletes()
	{
		using (SqlConnection cnn = Db.Open())
		{
			clsListNatureOfFlight objNature = new clsListNatureOfFlight { cnnCls = cnn, NatureOfFlight = "CHARTER", Description = "Charter" };
			Assert.True(objNature.Add());
			Assert.False(objNature.Add());
			objNature.Description = "Charter flight";
			Assert.True(objNature.Update());
			// ResetAll leaves only the key set again, so Description must come from the row.
			objNature.ResetAll();
			objNature.NatureOfFlight = "CHARTER";
			Assert.True(objNature.GetByKey());
			Assert.Equal("Charter flight", objNature.Description);
			Assert.NotEmpty(objNature.GetAll().Tables["ListNatureOfFlight"].Rows);
			Assert.True(objNature.Delete());
			Assert.False(objNature.GetByKey());

			// With the description never set, Add and Update still work.
			Assert.True(new clsListNatureOfFlight { cnnCls = cnn, NatureOfFlight = "FERRY" }.Add());
			// A fresh object carrying only the key can still Update the row.
			Assert.True(new clsListNatureOfFlight { cnnCls = cnn, NatureOfFlight = "FERRY" }.Update());
		}
	}
}

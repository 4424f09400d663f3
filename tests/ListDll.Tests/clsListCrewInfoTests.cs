/*
 * Runs the add, duplicate add, update, reload, list and delete cycle on clsListCrewInfo.
 */
using System.Data.SqlClient;
using ListDll;
using Xunit;

public class clsListCrewInfoTests
{
	[Fact]
	public void AddsLooksUpUpdatesListsAndDeletes()
	{
		using (SqlConnection cnn = Db.Open())
		{
			clsListCrewInfo objInfo = new clsListCrewInfo { cnnCls = cnn, CrewInfo = "DHC", Description = "Deadhead crew" };
			Assert.True(objInfo.Add());
			Assert.False(objInfo.Add());
			objInfo.Description = "Deadhead cockpit crew";
			Assert.True(objInfo.Update());
			// ResetAll clears the object, so the asserted Description can only come from GetByKey.
			objInfo.ResetAll();
			objInfo.CrewInfo = "DHC";
			Assert.True(objInfo.GetByKey());
			Assert.Equal("Deadhead cockpit crew", objInfo.Description);
			Assert.NotEmpty(objInfo.GetAll().Tables["ListCrewInfo"].Rows);
			Assert.True(objInfo.Delete());
			Assert.False(objInfo.GetByKey());
		}
	}
}

/*
 * Runs clsListBagType through add, a duplicate add that must fail and grow the log file, update,
 * lookup after ResetAll, listing and delete on the shared database.
 */
using System.Data.SqlClient;
using ListDll;
using Xunit;

public class clsListBagTypeTests
{
	[Fact]
	public void AddsLooksUpUpdatesListsAndDeletes()
	{
		using (SqlConnection cnn = Db.Open())
		{
			clsListBagType objBag = new clsListBagType { cnnCls = cnn, BagType = "PR", Description = "Priority" };
			Assert.True(objBag.Add());
			long lngLog = Db.LogLength();
			Assert.False(objBag.Add());
			Assert.True(Db.LogLength() > lngLog);
			objBag.Description = "Priority bag";
			Assert.True(objBag.Update());
			// Resetting first means the new description is read back from the database.
			objBag.ResetAll();
			objBag.BagType = "PR";
			Assert.True(objBag.GetByKey());
			Assert.Equal("Priority bag", objBag.Description);
			Assert.NotEmpty(objBag.GetAll().Tables["ListBagType"].Rows);
			Assert.True(objBag.Delete());
			Assert.False(objBag.GetByKey());
		}
	}
}

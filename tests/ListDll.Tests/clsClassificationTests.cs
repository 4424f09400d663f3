/*
 * Runs clsClassification through add, a refused duplicate add, update, lookup, listing and delete
 * on the shared database.
 */
using System.Data.SqlClient;
using ListDll;
using Xunit;

public class clsClassificationTests
{
	[Fact]
	public void AddsLooksUpUpdatesListsAndDeletes()
	{
		using (SqlConnection cnn = Db.Open())
		{
			clsClassification objItem = new clsClassification { cnnCls = cnn, Classification = "AKE", Description = "Container" };
			Assert.True(objItem.Add());
			Assert.False(objItem.Add());
			objItem.Description = "LD3 container";
			Assert.True(objItem.Update());
			// Resetting first means the description checked below is read back from the database
			// and not left over on the object.
			objItem.ResetAll();
			objItem.Classification = "AKE";
			Assert.True(objItem.GetByKey());
			Assert.Equal("LD3 container", objItem.Description);
			Assert.NotEmpty(objItem.GetAll().Tables["ListULDClassification"].Rows);
			Assert.True(objItem.Delete());
			Assert.False(objItem.GetByKey());
		}
	}
}

/*
 * Tests clsListServiceUnit. GetByServiceCode filters on the ServiceCode held by the object, so a
 * second unit under another code must stay out of its result, and ServiceCode must be reloaded by
 * GetByKey.
 */
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using ListDll;
using Xunit;

public class clsListServiceUnitTests
{
	[Fact]
	public void ListsPerServiceCodeAndKeepsItsFields()
	{
		using (SqlConnection cnn = Db.Open())
		{
			clsListServiceUnit objUnit = new clsListServiceUnit { cnnCls = cnn, Unit = "HOUR", Description = "Per hour", ServiceCode = "GPU" };
			Assert.True(objUnit.Add());
			Assert.False(objUnit.Add());
			// A unit under a different service code, BUS, gives GetByServiceCode a row to leave
			// out.
			Assert.True(new clsListServiceUnit { cnnCls = cnn, Unit = "TRIP", Description = "Per trip", ServiceCode = "BUS" }.Add());
			objUnit.Description = "Per started hour";
			Assert.True(objUnit.Update());

			// objUnit holds ServiceCode GPU, so only HOUR matches.
			Assert.Equal(new[] { "HOUR" }, objUnit.GetByServiceCode().Tables["ListServiceUnit"].Rows.Cast<DataRow>().Select(r => (string)r["Unit"]));
			// The check is at least 2 because other units may exist.
			Assert.True(objUnit.GetAll().Tables["ListServiceUnit"].Rows.Count >= 2);
			objUnit.ResetAll();
			objUnit.Unit = "HOUR";
			Assert.True(objUnit.GetByKey());
			Assert.Equal("Per started hour", objUnit.Description);
			Assert.Equal("GPU", objUnit.ServiceCode);
			Assert.True(objUnit.Delete());
			Assert.False(objUnit.GetByKey());
		}
	}
}

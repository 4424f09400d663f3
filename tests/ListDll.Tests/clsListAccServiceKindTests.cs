/*
 * Checks clsListAccServiceKind on the shared database: a refused duplicate add, GetAll listing BHS
 * before AHM, lookup, update and delete.
 */
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using ListDll;
using Xunit;

public class clsListAccServiceKindTests
{
	[Fact]
	public void AddsListsInDescendingOrderLooksUpAndDeletes()
	{
		using (SqlConnection cnn = Db.Open())
		{
			clsListAccServiceKind objKind = new clsListAccServiceKind { cnnCls = cnn, ServiceKind = "AHM" };
			Assert.True(objKind.Add());
			Assert.False(objKind.Add());
			Assert.True(new clsListAccServiceKind { cnnCls = cnn, ServiceKind = "BHS" }.Add());
			Assert.Equal(new[] { "BHS", "AHM" }, objKind.GetAll().Tables["ListAccServiceKind"].Rows.Cast<DataRow>().Select(r => (string)r["ServiceKind"]));
			Assert.True(objKind.GetByKey());
			// Update runs with no field changed and must still report success.
			Assert.True(objKind.Update());
			Assert.True(objKind.Delete());
			Assert.False(objKind.GetByKey());
		}
	}
}

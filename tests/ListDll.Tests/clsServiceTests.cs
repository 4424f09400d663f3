/*
 * Runs clsService against a live connection from Db.Open, with every instance sharing that
 * connection through cnnCls. It adds a record, then checks that a duplicate add is refused. The
 * record is updated and read back by key, and the full and per-kind lists are checked for name
 * order. It ends by deleting the record. NewService fills the required fields; ids 501–513
 * separate the rows each test creates.
 */
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using ListDll;
using Xunit;

public class clsServiceTests
{
	private static clsService NewService(SqlConnection cnn, int intId, string strName, string strKind, decimal decPrice)
	{
		// Capacity and Remarks are left unset, as callers leave optional fields.
		return new clsService { cnnCls = cnn, ServiceId = intId, ServiceCode = "SV" + intId, ServiceName = strName, ServiceKind = strKind,
			ShowInSMIS = true, Unit = "EACH", Price = decPrice };
	}

	[Fact]
	public void AddsLooksUpUpdatesListsByNameAndDeletes()
	{
		using (SqlConnection cnn = Db.Open())
		{
			clsService objService = NewService(cnn, 501, "Zeta towing", "GHD", 120.50m);
			Assert.True(objService.Add());
			// A second Add with the same ServiceId 501 is expected to return false.
			Assert.False(objService.Add());
			Assert.True(NewService(cnn, 502, "Alpha stairs", "GHD", 35m).Add());

			objService.Price = 130.25m;
			objService.Remarks = "per tow";
			Assert.True(objService.Update());
			// Only ServiceId is set after ResetAll, so the asserted Price, Remarks and ShowInSMIS
			// have to come back through GetByKey.
			objService.ResetAll();
			objService.ServiceId = 501;
			Assert.True(objService.GetByKey());
			Assert.Equal(130.25m, objService.Price);
			Assert.Equal("per tow", objService.Remarks);
			Assert.True(objService.ShowInSMIS);

			string[] strNames = objService.GetAll().Tables["Service"].Rows.Cast<DataRow>().Select(r => (string)r["ServiceName"]).ToArray();
			// Id 501 was added before 502, so "Alpha stairs" preceding "Zeta towing" shows that
			// GetAll sorts by name, not by id or insert order.
			Assert.True(System.Array.IndexOf(strNames, "Alpha stairs") < System.Array.IndexOf(strNames, "Zeta towing"));

			Assert.True(objService.Delete());
			Assert.False(objService.GetByKey());
		}
	}

	[Fact]
	public void ListsOneKindByName()
	{
		using (SqlConnection cnn = Db.Open())
		{
			Assert.True(NewService(cnn, 511, "Water truck", "RMP", 10m).Add());
			Assert.True(NewService(cnn, 512, "Belt loader", "RMP", 20m).Add());
			Assert.True(NewService(cnn, 513, "Lounge", "PAX", 30m).Add());
			clsService objService = new clsService { cnnCls = cnn, ServiceKind = "RMP" };
			// Only the two RMP rows are expected, in name order: 512 before 511. The PAX row 513
			// is left out.
			Assert.Equal(new[] { "Belt loader", "Water truck" }, objService.GetByKind().Tables["Service"].Rows.Cast<DataRow>().Select(r => (string)r["ServiceName"]));
		}
	}
}

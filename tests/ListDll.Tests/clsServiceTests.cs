using System.Data;
using System.Data.SqlClient;
using System.Linq;
using ListDll;
using Xunit;

public class clsServiceTests
{
	private static clsService NewService(SqlConnection cnn, int intId, string strName, string strKind, decimal decPrice)
	{
		return new clsService { cnnCls = cnn, ServiceId = intId, ServiceCode = "SV" + intId, ServiceName = strName, Capacity = "", ServiceKind = strKind,
			ShowInSMIS = true, Unit = "EACH", Price = decPrice, Remarks = "" };
	}

	[Fact]
	public void AddsLooksUpUpdatesListsByNameAndDeletes()
	{
		using (SqlConnection cnn = Db.Open())
		{
			clsService objService = NewService(cnn, 501, "Zeta towing", "GHD", 120.50m);
			Assert.True(objService.Add());
			Assert.False(objService.Add());
			Assert.True(NewService(cnn, 502, "Alpha stairs", "GHD", 35m).Add());

			objService.Price = 130.25m;
			objService.Remarks = "per tow";
			Assert.True(objService.Update());
			objService.ResetAll();
			objService.ServiceId = 501;
			Assert.True(objService.GetByKey());
			Assert.Equal(130.25m, objService.Price);
			Assert.Equal("per tow", objService.Remarks);
			Assert.True(objService.ShowInSMIS);

			string[] strNames = objService.GetAll().Tables["Service"].Rows.Cast<DataRow>().Select(r => (string)r["ServiceName"]).ToArray();
			Assert.True(System.Array.IndexOf(strNames, "Alpha stairs") < System.Array.IndexOf(strNames, "Zeta towing"));

			Assert.True(objService.Delete());
			Assert.False(objService.GetByKey());
		}
	}
}

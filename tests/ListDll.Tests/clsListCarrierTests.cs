using System.Data.SqlClient;
using ListDll;
using Xunit;

public class clsListCarrierTests
{
	private static clsListCarrier NewCarrier(SqlConnection cnn, string strCarrier, string strName)
	{
		return new clsListCarrier { cnnCls = cnn, Carrier = strCarrier, Code3 = strCarrier + "X", CarrierName = strName, NumericCode = "738" };
	}

	[Fact]
	public void AddsLooksUpUpdatesAndMarksDeleted()
	{
		using (SqlConnection cnn = Db.Open())
		{
			clsListCarrier objCarrier = NewCarrier(cnn, "C1", "Carrier One");
			Assert.True(objCarrier.Add());
			long lngLog = Db.LogLength();
			Assert.False(NewCarrier(cnn, "C1", "Again").Add());
			Assert.True(Db.LogLength() > lngLog);

			objCarrier.CarrierName = "Carrier One Renamed";
			objCarrier.NumericCode = "999";
			Assert.True(objCarrier.Update());
			clsListCarrier objRead = NewCarrier(cnn, "C1", "");
			Assert.True(objRead.GetByKey());
			Assert.Equal("Carrier One Renamed", objRead.CarrierName);
			Assert.Equal("999", objRead.NumericCode);

			Assert.True(objRead.Delete());
			using (SqlCommand cmd = new SqlCommand("SELECT Status FROM ListCarrier WHERE Carrier = 'C1'", cnn))
				Assert.Equal("XXX", cmd.ExecuteScalar());
			Assert.False(NewCarrier(cnn, "C0", "").GetByKey());
		}
	}
}

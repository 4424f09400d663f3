/*
 * Tests clsListACRegNo on the shared database. NewRegistration resets a fresh object and fills a
 * fixed type, weight and capacity, so only the registration and carrier vary. One test walks
 * through add, update, lookup, listing, the carrier check and delete. The other checks that a
 * duplicate add fails and grows the log file.
 */
using System.Data;
using System.Data.SqlClient;
using ListDll;
using Xunit;

public class clsListACRegNoTests
{
	private static clsListACRegNo NewRegistration(SqlConnection cnn, string strACRegNo, string strCarrier)
	{
		clsListACRegNo objRegNo = new clsListACRegNo();
		objRegNo.cnnCls = cnn;
		objRegNo.ResetAll();
		objRegNo.ACRegNo = strACRegNo;
		objRegNo.Aircraft = "321";
		objRegNo.Carrier = strCarrier;
		objRegNo.MTOW = 93500;
		objRegNo.Capacity = 184;
		return objRegNo;
	}

	[Fact]
	public void AddsLooksUpUpdatesListsAndDeletes()
	{
		using (SqlConnection cnn = Db.Open())
		{
			clsListACRegNo objRegNo = NewRegistration(cnn, "9X-A601", "9X");
			Assert.True(objRegNo.Add());
			objRegNo.Status = false;
			objRegNo.Capacity = 190;
			Assert.True(objRegNo.Update());

			// The lookup object starts with an empty carrier, so the 9X asserted next must come
			// from GetByKey.
			clsListACRegNo objRead = NewRegistration(cnn, "9X-A601", "");
			Assert.True(objRead.GetByKey());
			Assert.Equal(new object[] { "321", "9X", false, 93500, 190 }, new object[] { objRead.Aircraft, objRead.Carrier, objRead.Status, objRead.MTOW, objRead.Capacity });
			Assert.NotEmpty(objRead.GetAll().Tables["ListACRegNo"].Rows);

			// GetByCarrier gives a blank first row ahead of the carrier's registrations.
			DataTable dtCarrier = objRead.GetByCarrier().Tables["ListACRegNo"];
			Assert.Equal(2, dtCarrier.Rows.Count);
			Assert.Equal("", dtCarrier.Rows[0]["ACRegNo"]);
			Assert.Equal("9X-A601", dtCarrier.Rows[1]["ACRegNo"]);

			// The check gives 1 while the carrier matches the registration and 0 once it is set to
			// QH.
			Assert.Equal(1, objRead.CheckACRegNoCarrier());
			objRead.Carrier = "QH";
			Assert.Equal(0, objRead.CheckACRegNoCarrier());

			Assert.True(objRead.Delete());
			Assert.False(objRead.GetByKey());
		}
	}

	[Fact]
	public void AddOfAnExistingRegistrationFailsAndIsLogged()
	{
		using (SqlConnection cnn = Db.Open())
		{
			Assert.True(NewRegistration(cnn, "VN-A602", "VN").Add());
			long lngLog = Db.LogLength();
			Assert.False(NewRegistration(cnn, "VN-A602", "VN").Add());
			Assert.True(Db.LogLength() > lngLog);
		}
	}
}

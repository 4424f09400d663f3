/*
 * Exercises clsACRegNoSeatmap, which carries ACRegNo, Seatmap, UserId and Status, against the
 * shared test database. Each test opens its own connection with Db.Open and seeds the other tables
 * it needs with Db.Exec. Links are stored through the Add helper.
 */
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using ListDll;
using Xunit;

public class clsACRegNoSeatmapTests
{
	/// <summary>
	/// Builds a link on the given connection with the fixed user tester and fails the test at once
	/// if Add returns false, so no later assertion runs against a row that was never stored.
	/// </summary>
	private static clsACRegNoSeatmap Add(SqlConnection cnn, string strACRegNo, string strSeatmap, string strStatus)
	{
		clsACRegNoSeatmap objSeatmap = new clsACRegNoSeatmap();
		objSeatmap.cnnCls = cnn;
		objSeatmap.ACRegNo = strACRegNo;
		objSeatmap.Seatmap = strSeatmap;
		objSeatmap.UserId = "tester";
		objSeatmap.Status = strStatus;
		Assert.True(objSeatmap.Add());
		return objSeatmap;
	}

	[Fact]
	public void ListsBySeatmapForACarrierAndLeavesOutStatusXX()
	{
		using (SqlConnection cnn = Db.Open())
		{
			Db.Exec(cnn, "INSERT INTO ListACRegNo(ACRegNo, Aircraft, Carrier, Status, MTOW, Capacity) VALUES(@p0, '321', @p1, 1, 0, 0)", "VN-S01", "VN");
			Db.Exec(cnn, "INSERT INTO ListACRegNo(ACRegNo, Aircraft, Carrier, Status, MTOW, Capacity) VALUES(@p0, '321', @p1, 1, 0, 0)", "VN-S02", "VN");
			Db.Exec(cnn, "INSERT INTO ListACRegNo(ACRegNo, Aircraft, Carrier, Status, MTOW, Capacity) VALUES(@p0, '321', @p1, 1, 0, 0)", "QH-S03", "QH");
			clsACRegNoSeatmap objSeatmap = Add(cnn, "VN-S01", "SM-A", "OK");
			Add(cnn, "VN-S02", "SM-A", "XX");
			Add(cnn, "QH-S03", "SM-A", "OK");

			// The carrier is known only through the seeded ListACRegNo rows. QH-S03 drops out by
			// carrier and VN-S02 by its XX status, which leaves VN-S01 alone.
			DataTable dtRows = objSeatmap.GetBySeatmap("VN").Tables["ACRegNoSeatmap"];
			Assert.Equal(new[] { "VN-S01" }, dtRows.Rows.Cast<DataRow>().Select(r => (string)r["ACRegNo"]));
		}
	}

	[Fact]
	public void GivesTheSeatmapDefinitionsOfARegistration()
	{
		using (SqlConnection cnn = Db.Open())
		{
			Db.Exec(cnn, "INSERT INTO SeatmapDefine(Seatmap, Aircraft, Carrier, Config, Limit, Define) VALUES(@p0, @p1, @p2, @p3, @p4, @p5)", "SM-B", "321", "VN", "C16Y168", "184", "1-4C,5-35Y");
			clsACRegNoSeatmap objSeatmap = Add(cnn, "VN-S04", "SM-B", "OK");
			// Two rows come back: a first row whose Limit is empty, ahead of the one SM-B
			// definition, whose six values match the seeded columns in order.
			DataTable dtDefine = objSeatmap.GetByACRegNo().Tables["Seatmaps"];
			Assert.Equal(2, dtDefine.Rows.Count);
			Assert.Equal("", dtDefine.Rows[0]["Limit"]);
			Assert.Equal(new object[] { "SM-B", "321", "VN", "C16Y168", "184", "1-4C,5-35Y" }, dtDefine.Rows[1].ItemArray);
		}
	}

	[Fact]
	public void LooksUpUpdatesAndDeletes()
	{
		using (SqlConnection cnn = Db.Open())
		{
			clsACRegNoSeatmap objSeatmap = Add(cnn, "VN-S05", "SM-C", "OK");
			// A second link with the same ACRegNo and Seatmap must be refused, so these two fields
			// act as the key.
			Assert.False(new clsACRegNoSeatmap { cnnCls = cnn, ACRegNo = "VN-S05", Seatmap = "SM-C", UserId = "tester", Status = "OK" }.Add());
			objSeatmap.UserId = "other";
			objSeatmap.Status = "XX";
			Assert.True(objSeatmap.Update());
			// Clearing the fields before GetByKey means the user and status asserted next can only
			// have come from the database.
			objSeatmap.ResetAll();
			objSeatmap.ACRegNo = "VN-S05";
			objSeatmap.Seatmap = "SM-C";
			Assert.True(objSeatmap.GetByKey());
			Assert.Equal("other", objSeatmap.UserId);
			Assert.Equal("XX", objSeatmap.Status);
			Assert.True(objSeatmap.Delete());
			Assert.False(objSeatmap.GetByKey());
		}
	}
}

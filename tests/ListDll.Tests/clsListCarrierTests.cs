/*
 * Exercises clsListCarrier on an open SqlConnection: each test builds carriers through NewCarrier,
 * writes them with Add, then checks them through the class's own queries or through direct SQL.
 * The first test covers the write cycle. A duplicate Add must return false and make Db.LogLength
 * grow, and Delete must leave the row in place with Status "XXX". The second sets Country and
 * HandlingContract rows by hand, so GetAll, GetVietnameseCarriers, GetSagsGhldCarriers and
 * CheckGhldCustomer run on known data. The third seeds two seasons and five flights for
 * AirlinesReport.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using ListDll;
using Xunit;

public class clsListCarrierTests
{
	/// <summary>
	/// Code3 is the carrier code with "X" appended, so carriers with different codes also get
	/// different Code3 values; NumericCode starts the same for every carrier.
	/// </summary>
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
			// A second carrier with the same key must fail to Add, and the log length must grow,
			// so the failed insert is expected to leave a log entry.
			Assert.False(NewCarrier(cnn, "C1", "Again").Add());
			Assert.True(Db.LogLength() > lngLog);

			objCarrier.CarrierName = "Carrier One Renamed";
			objCarrier.NumericCode = "999";
			Assert.True(objCarrier.Update());
			// A fresh object with an empty name is read back, so the asserted values can only come
			// from the stored row.
			clsListCarrier objRead = NewCarrier(cnn, "C1", "");
			Assert.True(objRead.GetByKey());
			Assert.Equal("Carrier One Renamed", objRead.CarrierName);
			Assert.Equal("999", objRead.NumericCode);

			Assert.True(objRead.Delete());
			// After Delete the row is still found, with Status set to "XXX", so deleting a carrier
			// changes its status instead of removing the row.
			using (SqlCommand cmd = new SqlCommand("SELECT Status FROM ListCarrier WHERE Carrier = 'C1'", cnn))
				Assert.Equal("XXX", cmd.ExecuteScalar());
			// GetByKey returns false for a code that was never added.
			Assert.False(NewCarrier(cnn, "C0", "").GetByKey());
		}
	}

	/// <summary>
	/// Keeps the row order of the first table, so callers can check order as well as membership.
	/// </summary>
	private static string[] Carriers(DataSet ds)
	{
		return ds.Tables[0].Rows.Cast<DataRow>().Select(r => (string)r["Carrier"]).ToArray();
	}

	[Fact]
	public void ListsLiveVietnameseAndHandlingCustomers()
	{
		using (SqlConnection cnn = Db.Open())
		{
			foreach (string strCarrier in new[] { "V1", "V2", "T1", "D1" })
				Assert.True(NewCarrier(cnn, strCarrier, "Carrier " + strCarrier).Add());
			// V1, V2 and D1 get Country VN and T1 keeps none; D1 is then deleted, so its Status
			// marks it as gone.
			Db.Exec(cnn, "UPDATE ListCarrier SET Country = @p0 WHERE Carrier IN ('V1', 'V2', 'D1')", "VN");
			Assert.True(NewCarrier(cnn, "D1", "").Delete());
			Db.Exec(cnn, "INSERT INTO HandlingContract(Carrier, FromDate, ToDate) VALUES(@p0, @p1, @p2)", "V1", "2026-01-01", "2026-12-31");
			// V1's contract is given as text with both ends set, while T1's has a DateTime start
			// and a DBNull end, so the queries must handle an open-ended contract.
			Db.Exec(cnn, "INSERT INTO HandlingContract(Carrier, FromDate, ToDate) VALUES(@p0, @p1, @p2)", "T1", new DateTime(2027, 1, 1), DBNull.Value);

			clsListCarrier objCarrier = NewCarrier(cnn, "V1", "");
			string[] strAll = Carriers(objCarrier.GetAll());
			// Subset is used because the table may hold carriers from other tests; D1 must be
			// missing because of its deleted status.
			Assert.Subset(strAll.ToHashSet(), new[] { "V1", "V2", "T1" }.ToHashSet());
			Assert.DoesNotContain("D1", strAll);
			// GetAll must return carriers sorted by ordinal comparison of the code.
			Assert.Equal(strAll.OrderBy(c => c, StringComparer.Ordinal), strAll);
			// Filtering to this test's codes leaves V1 and V2 in that order; T1 has no Country.
			Assert.Equal(new[] { "V1", "V2" }, Carriers(objCarrier.GetVietnameseCarriers()).Where(c => c == "V1" || c == "V2" || c == "T1"));

			// On a mid-year day only V1's contract is running; a year later only T1's open-ended
			// one is.
			Assert.Equal(new[] { "V1" }, Carriers(objCarrier.GetSagsGhldCarriers(new DateTime(2026, 6, 1))));
			Assert.Equal(new[] { "T1" }, Carriers(objCarrier.GetSagsGhldCarriers(new DateTime(2027, 6, 1))));
			// For V1, the last day of its contract still counts and the next day does not, so
			// ToDate is inclusive.
			Assert.True(objCarrier.CheckGhldCustomer(new DateTime(2026, 12, 31)));
			Assert.False(objCarrier.CheckGhldCustomer(new DateTime(2027, 1, 1)));
		}
	}

	[Fact]
	public void ReportsFlightsPerCarrierBetweenSeasons()
	{
		using (SqlConnection cnn = Db.Open())
		{
			Assert.True(NewCarrier(cnn, "R1", "Report Air").Add());
			Db.Exec(cnn, "INSERT INTO ListSeason(Season, SeasonName, FirstDate, LastDate) VALUES(@p0, @p1, @p2, @p3)", "S25", "Summer 25", new DateTime(2025, 3, 30), new DateTime(2025, 10, 25));
			Db.Exec(cnn, "INSERT INTO ListSeason(Season, SeasonName, FirstDate, LastDate) VALUES(@p0, @p1, @p2, @p3)", "W25", "Winter 25", new DateTime(2025, 10, 26), new DateTime(2026, 3, 28));
			// Offsets from the S25 start: W25 ends 363 days after that start, so days 0, 100, 200
			// and 300 fall inside the two seasons and day 400 falls outside.
			int[] intDays = { 0, 100, 200, 300, 400 };
			for (int i = 0; i < intDays.Length; i++)
				Db.Exec(cnn, "INSERT INTO Flight(FlightId, Carrier, FlightNo, FlightDate, BaseStation, FlightType) VALUES(@p0, @p1, @p2, @p3, @p4, @p5)",
					9100 + i, "R1", "R1" + i, new DateTime(2025, 3, 30).AddDays(intDays[i]), "HAN", i == 1 ? "INT" : "DOM");

			// An empty flight-type filter counts all four in-range flights.
			DataTable dtReport = NewCarrier(cnn, "R1", "").AirlinesReport("S25", "W25", "").Tables["Airlines"];
			DataRow drCarrier = dtReport.Rows.Cast<DataRow>().Single(r => (string)r["Carrier"] == "R1");
			Assert.Equal("Report Air", drCarrier["CarrierName"]);
			Assert.Equal(4, Convert.ToInt32(drCarrier["Flights"]));
			// With "INT" only flight index 1 counts, giving 1.
			dtReport = NewCarrier(cnn, "R1", "").AirlinesReport("S25", "W25", "INT").Tables["Airlines"];
			Assert.Equal(1, Convert.ToInt32(dtReport.Rows.Cast<DataRow>().Single(r => (string)r["Carrier"] == "R1")["Flights"]));
		}
	}
}

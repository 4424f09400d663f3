using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using ListDll;
using Xunit;

public class clsParkingBayTests
{
	private static readonly DateTime datDay = new DateTime(2026, 12, 14);

	private static clsParkingBay NewBay(SqlConnection cnn, string strBay, int intWide, int intLength, int intPriority, bool blnClosed, string strFlightType)
	{
		clsParkingBay objBay = new clsParkingBay();
		objBay.cnnCls = cnn;
		objBay.ParkingBay = strBay;
		objBay.Wide = intWide;
		objBay.Length = intLength;
		objBay.PriorityOrder = intPriority;
		objBay.Closed = blnClosed;
		objBay.FlightType = strFlightType;
		return objBay;
	}

	/// <summary>
	/// Puts in a flight on the day of its STA, with its day and STA written as text, as users do.
	/// </summary>
	private static void AddFlight(SqlConnection cnn, int intFlightId, string strAircraft, string strType, int intStaMinutes, int intStdMinutes)
	{
		DateTime datSta = datDay.AddMinutes(intStaMinutes);
		Db.Exec(cnn, "INSERT INTO Flight(FlightId, Carrier, FlightNo, FlightDate, BaseStation, Aircraft, STA, STD, FlightType) VALUES(@p0, 'PB', @p1, @p2, 'PBS', @p3, @p4, @p5, @p6)",
			intFlightId, "PB" + intFlightId, datSta.ToString("yyyy-MM-dd"), strAircraft, datSta.ToString("yyyy-MM-dd HH:mm"), datDay.AddMinutes(intStdMinutes), strType);
	}

	/// <summary>
	/// Bays: B1 too small for a wide body, B2 closed, B3 for INT flights only, B4 for any flight.
	/// Flights at 08:00 (wide, DOM), 08:15 (wide, INT), 08:30 and 09:00 (narrow, DOM) and 10:00
	/// (an aircraft no bay fits).
	/// </summary>
	private static clsParkingBay Prepare(SqlConnection cnn)
	{
		Db.Exec(cnn, "DELETE FROM ListParkingBay");
		Db.Exec(cnn, "DELETE FROM Flight WHERE BaseStation = 'PBS'");
		Db.Exec(cnn, "DELETE FROM ListAircraft WHERE Aircraft IN ('PNB', 'PWB', 'PXL')");
		foreach (object[] ac in new[] { new object[] { "PNB", 36, 45 }, new object[] { "PWB", 65, 67 }, new object[] { "PXL", 80, 80 } })
			Db.Exec(cnn, "INSERT INTO ListAircraft(Aircraft, Wing, Length, BodyType) VALUES(@p0, @p1, @p2, 1)", ac);
		Assert.True(NewBay(cnn, "B1", 40, 50, 1, false, "").Add());
		Assert.True(NewBay(cnn, "B2", 70, 70, 2, true, "").Add());
		Assert.True(NewBay(cnn, "B3", 70, 70, 3, false, "INT").Add());
		Assert.True(NewBay(cnn, "B4", 70, 70, 4, false, "").Add());
		AddFlight(cnn, 8801, "PWB", "DOM", 480, 540);
		AddFlight(cnn, 8802, "PWB", "INT", 495, 555);
		AddFlight(cnn, 8803, "PNB", "DOM", 510, 570);
		AddFlight(cnn, 8804, "PNB", "DOM", 540, 600);
		AddFlight(cnn, 8805, "PXL", "DOM", 600, 660);
		return NewBay(cnn, "", 0, 0, 0, false, "");
	}

	private static string[] Bays(DataSet ds)
	{
		return ds.Tables[0].Rows.Cast<DataRow>().Select(r => r["FlightId"] + ":" + r["ParkingBay"]).ToArray();
	}

	[Fact]
	public void AddsLooksUpUpdatesListsByPriorityAndDeletes()
	{
		using (SqlConnection cnn = Db.Open())
		{
			Db.Exec(cnn, "DELETE FROM ListParkingBay");
			clsParkingBay objBay = NewBay(cnn, "P9", 60, 70, 2, false, "DOM");
			objBay.Group = "APRON1";
			objBay.PBB = true;
			Assert.True(objBay.Add());
			Assert.False(objBay.Add());
			Assert.True(NewBay(cnn, "P1", 40, 50, 1, false, "").Add());
			Assert.Equal(new[] { "P1", "P9" }, objBay.GetAll().Tables["ParkingBay"].Rows.Cast<DataRow>().Select(r => (string)r["ParkingBay"]));

			objBay.Closed = true;
			objBay.NextBay = "P1";
			Assert.True(objBay.Update());
			clsParkingBay objRead = NewBay(cnn, "P9", 0, 0, 0, false, "");
			Assert.True(objRead.GetByKey());
			Assert.Equal(new object[] { "APRON1", true, true, 60, 70, "P1", 2, "DOM" },
				new object[] { objRead.Group, objRead.PBB, objRead.Closed, objRead.Wide, objRead.Length, objRead.NextBay, objRead.PriorityOrder, objRead.FlightType });
			Assert.True(objRead.Delete());
			Assert.False(objRead.GetByKey());
		}
	}

	[Fact]
	public void AllocatesBaysByFitStatusTypeAndTime()
	{
		using (SqlConnection cnn = Db.Open())
		{
			DataSet dsResult = Prepare(cnn).AllocateParkingBay(datDay, "PBS");
			// 8801 passes over B1 (too small), B2 (closed) and B3 (INT only); 8802 overlaps it and
			// takes B3; 8803 takes B1; 8804 overlaps 8803 but starts as 8801 ends, so shares B4;
			// 8805 fits no bay.
			Assert.Equal(new[] { "8801:B4", "8802:B3", "8803:B1", "8804:B4", "8805:" }, Bays(dsResult));
		}
	}

	[Fact]
	public void ASecondRunReplacesTheFirst()
	{
		using (SqlConnection cnn = Db.Open())
		{
			clsParkingBay objBay = Prepare(cnn);
			objBay.AllocateParkingBay(datDay, "PBS");
			NewBay(cnn, "B4", 70, 70, 4, true, "").Update();
			Assert.Equal(new[] { "8801:", "8802:B3", "8803:B1", "8804:", "8805:" }, Bays(objBay.AllocateParkingBay(datDay, "PBS")));
			using (SqlCommand cmd = new SqlCommand("SELECT COUNT(*) FROM ParkingBayAllocation WHERE BaseStation = 'PBS'", cnn))
				Assert.Equal(5, Convert.ToInt32(cmd.ExecuteScalar()));

			// A flight allocated on the next day, then moved to this day, gets its bay here.
			AddFlight(cnn, 8806, "PNB", "DOM", 1440 + 720, 1440 + 780);
			Assert.Equal(new[] { "8806:B1" }, Bays(objBay.AllocateParkingBay(datDay.AddDays(1), "PBS")));
			Db.Exec(cnn, "UPDATE Flight SET FlightDate = @p0, STA = @p1, STD = @p2 WHERE FlightId = 8806", datDay, datDay.AddHours(12), datDay.AddHours(13));
			Assert.Equal(new[] { "8801:", "8802:B3", "8803:B1", "8804:", "8805:", "8806:B1" }, Bays(objBay.AllocateParkingBay(datDay, "PBS")));
		}
	}
}

/*
 * Tests clsListAircraft on the shared database. Insert seeds ListAircraft directly with fixed
 * family, size, weight and body values, so only the type, ICAO code and group vary.
 * AddsAndUpdatesThroughProcedures goes through the class's own Add and Update instead. The tests
 * cover lookup by type and by ICAO code, the body type list, group listing, moving a type into a
 * group, and ResetAll without a connection.
 */
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using ListDll;
using Xunit;

public class clsListAircraftTests
{
	private static clsListAircraft NewAircraft(SqlConnection cnn)
	{
		clsListAircraft objAircraft = new clsListAircraft();
		objAircraft.cnnCls = cnn;
		return objAircraft;
	}

	/// <summary>
	/// The description is Airbus plus the type, which the lookup test expects as Airbus 321.
	/// </summary>
	private static void Insert(SqlConnection cnn, string strAircraft, string strICAO, int intGroup)
	{
		Db.Exec(cnn, "INSERT INTO ListAircraft(Aircraft, AircraftICAO, Description, Family, Capacity, MaxRows, MaxColumns, MTOW, WakeCategory, Wing, Length, FwdDoor, BodyType, AircraftGroupId) "
			+ "VALUES(@p0, @p1, @p2, 'A320', 220, 40, 6, 93500, 'M', 36, 45, 0, 1, @p3)", strAircraft, strICAO, "Airbus " + strAircraft, intGroup);
	}

	[Fact]
	public void ListsLooksUpAndDeletes()
	{
		using (SqlConnection cnn = Db.Open())
		{
			Insert(cnn, "321", "A321", 2);
			clsListAircraft objAircraft = NewAircraft(cnn);
			objAircraft.Aircraft = "321";
			Assert.True(objAircraft.GetByKey());
			// MaxRows and MaxColumns compare as bytes, and FwdDoor as a bool, because the 0
			// inserted reads back as false.
			Assert.Equal(new object[] { "A321", "Airbus 321", "A320", 220, (byte)40, (byte)6, 93500, "M", 36, 45, false, 1, 2 },
				new object[] { objAircraft.AircraftICAO, objAircraft.Description, objAircraft.Family, objAircraft.Capacity, objAircraft.MaxRows, objAircraft.MaxColumns,
					objAircraft.MTOW, objAircraft.WakeCategory, objAircraft.Wing, objAircraft.Length, objAircraft.FwdDoor, objAircraft.BodyType, objAircraft.AircraftGroupId });

			Assert.Contains("321", objAircraft.GetAll().Tables["ListAircraft"].Rows.Cast<DataRow>().Select(r => (string)r["Aircraft"]));
			// GetBodyType must give exactly two descriptions, narrow before wide.
			DataTable dtBody = objAircraft.GetBodyType().Tables["BodyType"];
			Assert.Equal(new[] { "Narrow body", "Wide body" }, dtBody.Rows.Cast<DataRow>().Select(r => (string)r["Description"]));

			Assert.True(objAircraft.Delete());
			Assert.False(objAircraft.GetByKey());
		}
	}

	[Fact]
	public void LooksUpByICAOCodeAlone()
	{
		using (SqlConnection cnn = Db.Open())
		{
			Insert(cnn, "333", "A333", 3);
			// This row's Aircraft is A333, so GetByKeyICAO must match the ICAO column alone. It
			// picks type 333 with group 3, not this row.
			Insert(cnn, "A333", "A33X", 4);
			clsListAircraft objAircraft = NewAircraft(cnn);
			objAircraft.AircraftICAO = "A333";
			Assert.True(objAircraft.GetByKeyICAO());
			Assert.Equal("333", objAircraft.Aircraft);
			Assert.Equal(3, objAircraft.AircraftGroupId);
		}
	}

	[Fact]
	public void AddsAndUpdatesThroughProcedures()
	{
		using (SqlConnection cnn = Db.Open())
		{
			clsListAircraft objAircraft = NewAircraft(cnn);
			objAircraft.ResetAll();
			objAircraft.Aircraft = "359";
			objAircraft.AircraftICAO = "A359";
			objAircraft.Description = "Airbus A350-900";
			objAircraft.Capacity = 305;
			objAircraft.MaxRows = 50;
			objAircraft.MaxColumns = 9;
			objAircraft.MTOW = 280000;
			objAircraft.WakeCategory = "H";
			objAircraft.Wing = 65;
			objAircraft.Length = 67;
			objAircraft.FwdDoor = false;
			objAircraft.BodyType = 2;
			Assert.True(objAircraft.Add());
			// The refused duplicate add must write to the log file, so the file's length has to
			// grow.
			long lngLog = Db.LogLength();
			Assert.False(objAircraft.Add());
			Assert.True(Db.LogLength() > lngLog);

			// A 60-character description and a five-letter wake category must survive the update
			// and read back unchanged.
			objAircraft.Description = new string('D', 60);
			objAircraft.WakeCategory = "SUPER";
			objAircraft.Capacity = 320;
			Assert.True(objAircraft.Update());
			objAircraft.ResetAll();
			objAircraft.Aircraft = "359";
			Assert.True(objAircraft.GetByKey());
			Assert.Equal(new object[] { "A359", new string('D', 60), "SUPER", 320, (byte)50, 280000, 65, false, 2 },
				new object[] { objAircraft.AircraftICAO, objAircraft.Description, objAircraft.WakeCategory, objAircraft.Capacity, objAircraft.MaxRows,
					objAircraft.MTOW, objAircraft.Wing, objAircraft.FwdDoor, objAircraft.BodyType });
		}
	}

	[Fact]
	public void ListsAGroupAndMovesATypeIntoIt()
	{
		using (SqlConnection cnn = Db.Open())
		{
			// G1 starts in group 31 and G2 in group 0.
			Insert(cnn, "G1", "G1X", 31);
			Insert(cnn, "G2", "G2X", 0);
			clsListAircraft objAircraft = NewAircraft(cnn);
			objAircraft.Aircraft = "G2";
			objAircraft.AircraftGroupId = 31;
			// G2 is listed while it is still in group 0. UpdateAircraftGroup then moves it to
			// group 31, the group set on the object. After that, group 31 lists G1 and G2 in
			// order, and the call for group 32 with true leaves G2 out.
			Assert.Contains("G2", objAircraft.GetByAircraftGroupId(0, true).Tables["ParkingBay"].Rows.Cast<DataRow>().Select(r => (string)r["Aircraft"]));
			Assert.True(objAircraft.UpdateAircraftGroup());
			Assert.Equal(new[] { "G1", "G2" }, objAircraft.GetByAircraftGroupId(31, false).Tables["ParkingBay"].Rows.Cast<DataRow>().Select(r => (string)r["Aircraft"]));
			Assert.DoesNotContain("G2", objAircraft.GetByAircraftGroupId(32, true).Tables["ParkingBay"].Rows.Cast<DataRow>().Select(r => (string)r["Aircraft"]));
		}
	}

	[Fact]
	public void ResetAllClearsTheGroup()
	{
		// Runs with no connection: ResetAll must set AircraftGroupId back to 0.
		clsListAircraft objAircraft = new clsListAircraft();
		objAircraft.AircraftGroupId = 5;
		objAircraft.ResetAll();
		Assert.Equal(0, objAircraft.AircraftGroupId);
	}
}

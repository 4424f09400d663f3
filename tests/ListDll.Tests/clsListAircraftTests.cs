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
			Assert.Equal(new object[] { "A321", "Airbus 321", "A320", 220, (byte)40, (byte)6, 93500, "M", 36, 45, false, 1, 2 },
				new object[] { objAircraft.AircraftICAO, objAircraft.Description, objAircraft.Family, objAircraft.Capacity, objAircraft.MaxRows, objAircraft.MaxColumns,
					objAircraft.MTOW, objAircraft.WakeCategory, objAircraft.Wing, objAircraft.Length, objAircraft.FwdDoor, objAircraft.BodyType, objAircraft.AircraftGroupId });

			Assert.Contains("321", objAircraft.GetAll().Tables["ListAircraft"].Rows.Cast<DataRow>().Select(r => (string)r["Aircraft"]));
			DataTable dtBody = objAircraft.GetBodyType().Tables["BodyType"];
			Assert.Equal(new[] { "Narrow body", "Wide body" }, dtBody.Rows.Cast<DataRow>().Select(r => (string)r["Description"]));

			Assert.True(objAircraft.Delete());
			Assert.False(objAircraft.GetByKey());
		}
	}
}

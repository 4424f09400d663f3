/*
 * Seeds two aircraft groups straight into ListAircraftGroup. The test then checks that
 * clsListAircraftGroup lists them as NARROW then WIDE, and that GetByKey fills every field from
 * the row or returns false for an unknown id.
 */
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using ListDll;
using Xunit;

public class clsListAircraftGroupTests
{
	[Fact]
	public void ListsInOrderAndLooksUp()
	{
		using (SqlConnection cnn = Db.Open())
		{
			Db.Exec(cnn, "INSERT INTO ListAircraftGroup(AircraftGroupId, Code, Description, Odr, MinPushTime, MinParkTime) VALUES(@p0, @p1, @p2, @p3, @p4, @p5)", 11, "WIDE", "Wide bodies", 2, 15, 40);
			Db.Exec(cnn, "INSERT INTO ListAircraftGroup(AircraftGroupId, Code, Description, Odr, MinPushTime, MinParkTime) VALUES(@p0, @p1, @p2, @p3, @p4, @p5)", 12, "NARROW", "Narrow bodies", 1, 10, 30);
			clsListAircraftGroup objGroup = new clsListAircraftGroup();
			objGroup.cnnCls = cnn;
			// GetAll returns the table itself. Only the two seeded codes are kept, since the
			// shared database may hold groups from other tests.
			Assert.Equal(new[] { "NARROW", "WIDE" }, objGroup.GetAll().Rows.Cast<DataRow>().Select(r => (string)r["Code"]).Where(c => c == "NARROW" || c == "WIDE"));

			objGroup.AircraftGroupId = 11;
			Assert.True(objGroup.GetByKey());
			Assert.Equal("WIDE", objGroup.Code);
			Assert.Equal("Wide bodies", objGroup.Description);
			Assert.Equal(2, objGroup.Odr);
			Assert.Equal(15, objGroup.MinPushTime);
			Assert.Equal(40, objGroup.MinParkTime);
			// Id 99 is never seeded, so GetByKey must return false.
			objGroup.AircraftGroupId = 99;
			Assert.False(objGroup.GetByKey());
		}
	}
}

/*
 * Seeds two aircraft types and links both to carrier K1 through clsListCarrierAircraft. The test
 * then checks the joined listing, moving a link to another carrier, and deleting one link and then
 * all of a carrier's links.
 */
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using ListDll;
using Xunit;

public class clsListCarrierAircraftTests
{
	[Fact]
	public void ListsJoinedTypesMovesAndDeletes()
	{
		using (SqlConnection cnn = Db.Open())
		{
			Db.Exec(cnn, "INSERT INTO ListAircraft(Aircraft, AircraftICAO, Description, BodyType) VALUES(@p0, @p1, @p2, 1)", "CA1", "CA1X", "Type one");
			Db.Exec(cnn, "INSERT INTO ListAircraft(Aircraft, AircraftICAO, Description, BodyType) VALUES(@p0, @p1, @p2, 1)", "CA2", "CA2X", "Type two");
			clsListCarrierAircraft objItem = new clsListCarrierAircraft { cnnCls = cnn, Carrier = "K1", Aircraft = "CA2" };
			Assert.True(objItem.Add());
			long lngLog = Db.LogLength();
			Assert.False(objItem.Add());
			Assert.True(Db.LogLength() > lngLog);
			Assert.True(new clsListCarrierAircraft { cnnCls = cnn, Carrier = "K1", Aircraft = "CA1" }.Add());

			// The listing carries the description from ListAircraft and puts CA1 first with Type
			// one, although CA1 was added second.
			DataTable dtTypes = objItem.GetByCarrier().Tables["CarrierAircraft"];
			Assert.Equal(new[] { "CA1", "CA2" }, dtTypes.Rows.Cast<DataRow>().Select(r => (string)r["Aircraft"]));
			Assert.Equal("Type one", dtTypes.Rows[0]["Description"]);
			Assert.True(objItem.GetByCarrierAircraft());
			Assert.NotEmpty(objItem.GetAll().Tables["ListCarrierAircraft"].Rows);

			objItem.Carrier = "K2";
			Assert.True(objItem.Update());
			Assert.True(objItem.GetByCarrierAircraft());
			// With the carrier emptied, GetByKey still finds the link by Aircraft and fills in K2.
			objItem.Carrier = "";
			Assert.True(objItem.GetByKey());
			Assert.Equal("K2", objItem.Carrier);

			Assert.True(objItem.Delete());
			Assert.False(objItem.GetByKey());
			// Only the CA1 link is left under K1, so DeleteByCarrier must empty that carrier's
			// list.
			objItem.Carrier = "K1";
			Assert.True(objItem.DeleteByCarrier());
			Assert.Empty(objItem.GetByCarrier().Tables["CarrierAircraft"].Rows);
		}
	}
}

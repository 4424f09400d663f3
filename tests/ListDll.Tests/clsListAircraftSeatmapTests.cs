/*
 * Runs clsListAircraftSeatmap through add, a refused duplicate add, lookup by Aircraft alone after
 * ResetAll, listing, update and delete on the shared database.
 */
using System.Data.SqlClient;
using ListDll;
using Xunit;

public class clsListAircraftSeatmapTests
{
	[Fact]
	public void AddsLooksUpUpdatesAndDeletes()
	{
		using (SqlConnection cnn = Db.Open())
		{
			clsListAircraftSeatmap objSeatmap = new clsListAircraftSeatmap();
			objSeatmap.cnnCls = cnn;
			objSeatmap.Aircraft = "320";
			objSeatmap.Seatmap = "Y180";
			Assert.True(objSeatmap.Add());
			Assert.False(objSeatmap.Add());

			objSeatmap.ResetAll();
			objSeatmap.Aircraft = "320";
			Assert.True(objSeatmap.GetByKey());
			Assert.Equal("Y180", objSeatmap.Seatmap);
			Assert.Single(objSeatmap.GetByAircraft().Tables["ListAircraftSeatmap"].Rows);
			Assert.NotEmpty(objSeatmap.GetAll().Tables["ListAircraftSeatmap"].Rows);

			// Changing Seatmap, updating and looking up again by the same Aircraft shows that
			// Aircraft alone locates the row.
			objSeatmap.Seatmap = "C12Y162-SPECIAL";
			Assert.True(objSeatmap.Update());
			Assert.True(objSeatmap.GetByKey());
			Assert.Equal("C12Y162-SPECIAL", objSeatmap.Seatmap);

			Assert.True(objSeatmap.Delete());
			Assert.False(objSeatmap.GetByKey());
		}
	}
}

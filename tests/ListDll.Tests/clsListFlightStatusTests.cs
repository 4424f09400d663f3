/*
 * Tests clsListFlightStatus: GetAll returns every status, GetAllNotDelete leaves out "XXX", and
 * GetOpenClose keeps only "OPN" and "CLS". The list checks sort the results themselves, so only
 * membership is tested.
 */
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using ListDll;
using Xunit;

public class clsListFlightStatusTests
{
	[Fact]
	public void ListsNotDeletedAndOpenClosedStatuses()
	{
		using (SqlConnection cnn = Db.Open())
		{
			// Four statuses, one of them "XXX", give each list a row to exclude.
			foreach (string strStatus in new[] { "OPN", "CLS", "XXX", "DEP" })
				Assert.True(new clsListFlightStatus { cnnCls = cnn, FlightStatus = strStatus, Description = strStatus + " status" }.Add());
			clsListFlightStatus objStatus = new clsListFlightStatus { cnnCls = cnn, FlightStatus = "DEP", Description = "Departed" };
			Assert.False(objStatus.Add());
			// Update succeeds on the key whose duplicate Add just failed, and stores the new
			// Description.
			Assert.True(objStatus.Update());

			// GetAll is expected to hold exactly the four rows added here, "XXX" included.
			Assert.Equal(4, objStatus.GetAll().Tables["ListFlightStatus"].Rows.Count);
			Assert.Equal(new[] { "CLS", "DEP", "OPN" }, objStatus.GetAllNotDelete().Tables["ListFlightStatus"].Rows.Cast<DataRow>().Select(r => (string)r["FlightStatus"]).OrderBy(s => s));
			Assert.Equal(new[] { "CLS", "OPN" }, objStatus.GetOpenClose().Tables["ListFlightStatus"].Rows.Cast<DataRow>().Select(r => (string)r["FlightStatus"]).OrderBy(s => s));

			objStatus.ResetAll();
			objStatus.FlightStatus = "DEP";
			Assert.True(objStatus.GetByKey());
			Assert.Equal("Departed", objStatus.Description);
			Assert.True(objStatus.Delete());
			Assert.False(objStatus.GetByKey());
		}
	}
}

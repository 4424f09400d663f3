/*
 * Tests clsListDelayReason with Vietnamese text fields. GetAll must join in the group name. Update
 * is given the old NumericCode, so it can move the row to a new one; the old code must then stop
 * matching, and every other field must survive the move.
 */
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using ListDll;
using Xunit;

public class clsListDelayReasonTests
{
	[Fact]
	public void ListsWithGroupNamesKeepsVietnameseAndChangesTheKey()
	{
		using (SqlConnection cnn = Db.Open())
		{
			Db.Exec(cnn, "INSERT INTO ListDelayReasonGroup(GroupId, GroupName) VALUES(@p0, @p1)", 7, "Passenger and baggage");
			// Vietnamese strings are included to check that they round-trip unchanged.
			clsListDelayReason objReason = new clsListDelayReason { cnnCls = cnn, DelayReason = "PD", Description = "Late check-in", NumericCode = "11",
				AlphabeticCode = "PD", DelayGroup = 7, DelayReasonVn = "Hành khách", DescriptionVn = "Làm thủ tục muộn" };
			Assert.True(objReason.Add());
			Assert.False(objReason.Add());

			// GetAll must add GroupName from group 7's row.
			DataRow drReason = objReason.GetAll().Tables["ListDelayReason"].Rows.Cast<DataRow>().Single(r => (string)r["NumericCode"] == "11");
			Assert.Equal("Passenger and baggage", drReason["GroupName"]);

			objReason.NumericCode = "12";
			objReason.DescriptionVn = "Đến quầy muộn";
			// The argument is the old NumericCode "11"; the row is stored under "12" afterwards.
			Assert.True(objReason.Update("11"));
			clsListDelayReason objRead = new clsListDelayReason { cnnCls = cnn, NumericCode = "11" };
			// The old code no longer finds a row.
			Assert.False(objRead.GetByKey());
			objRead.NumericCode = "12";
			Assert.True(objRead.GetByKey());
			Assert.Equal(new object[] { "PD", "Late check-in", "Hành khách", "Đến quầy muộn", 7 },
				new object[] { objRead.AlphabeticCode, objRead.Description, objRead.DelayReasonVn, objRead.DescriptionVn, objRead.DelayGroup });
			Assert.True(objRead.Delete());
			Assert.False(objRead.GetByKey());
		}
	}
}

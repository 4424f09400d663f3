/*
 * Checks that clsListDelayReasonGroup.GetAll sorts by GroupName rather than by GroupId.
 */
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using ListDll;
using Xunit;

public class clsListDelayReasonGroupTests
{
	[Fact]
	public void ListsByGroupName()
	{
		using (SqlConnection cnn = Db.Open())
		{
			Db.Exec(cnn, "INSERT INTO ListDelayReasonGroup(GroupId, GroupName) VALUES(@p0, @p1)", 21, "ZZ Weather");
			Db.Exec(cnn, "INSERT INTO ListDelayReasonGroup(GroupId, GroupName) VALUES(@p0, @p1)", 22, "ZA Technical");
			clsListDelayReasonGroup objGroup = new clsListDelayReasonGroup { cnnCls = cnn };
			// The rows are filtered to names starting with "Z" to drop other groups; "ZA
			// Technical" has the higher id yet must come first.
			Assert.Equal(new[] { "ZA Technical", "ZZ Weather" }, objGroup.GetAll().Tables["ListDelayReasonGroup"].Rows.Cast<DataRow>()
				.Select(r => (string)r["GroupName"]).Where(n => n.StartsWith("Z")));
		}
	}
}

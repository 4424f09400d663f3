/*
 * Tests the clsListSitatexType lists on three types, each with a different mix of Used and Showed.
 * UseDCS is set by SQL on one type only. Each list is compared as sorted names, and the flags must
 * reload after Update.
 */
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using ListDll;
using Xunit;

public class clsListSitatexTypeTests
{
	/// <summary>
	/// The names are sorted, so the checks ignore the order each query returns.
	/// </summary>
	private static string[] Names(DataSet ds)
	{
		return ds.Tables["ListSitatexType"].Rows.Cast<DataRow>().Select(r => (string)r["Name"]).OrderBy(n => n).ToArray();
	}

	[Fact]
	public void ListsUsedShownAndDCSTypes()
	{
		using (SqlConnection cnn = Db.Open())
		{
			clsListSitatexType objType = new clsListSitatexType { cnnCls = cnn, Name = "ABC", Description = "Test", Used = true, Showed = true };
			Assert.True(objType.Add());
			Assert.False(objType.Add());
			Assert.True(new clsListSitatexType { cnnCls = cnn, Name = "LDM", Description = "Load message", Used = true, Showed = false }.Add());
			Assert.True(new clsListSitatexType { cnnCls = cnn, Name = "MVT", Description = "Movement", Used = false, Showed = true }.Add());
			// UseDCS is set directly in the table, on ABC only.
			Db.Exec(cnn, "UPDATE ListSitatexType SET UseDCS = 1 WHERE Name = @p0", "ABC");

			Assert.Equal(new[] { "ABC", "LDM", "MVT" }, Names(objType.GetAll()));
			// GetAllUse keeps the rows with Used set.
			Assert.Equal(new[] { "ABC", "LDM" }, Names(objType.GetAllUse()));
			// Only ABC has both Used and Showed set; LDM and MVT each have one of the two.
			Assert.Equal(new[] { "ABC" }, Names(objType.GetAllShow1()));
			DataTable dtDCS = objType.GetAllUseDCS().Tables["ListSitatexType"];
			// GetAllUseDCS returns one row, with Description combined as name, " - ", description.
			Assert.Equal("ABC - Test", Assert.Single(dtDCS.Rows.Cast<DataRow>())["Description"]);
			// GetByStatement runs the given SQL text.
			Assert.Equal(new[] { "MVT" }, Names(objType.GetByStatement("Select * From ListSitatexType Where Used = 0")));

			objType.Used = false;
			Assert.True(objType.Update());
			objType.ResetAll();
			objType.Name = "ABC";
			Assert.True(objType.GetByKey());
			Assert.False(objType.Used);
			Assert.True(objType.Showed);
			Assert.True(objType.Delete());
			Assert.False(objType.GetByKey());
		}
	}
}

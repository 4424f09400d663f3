/*
 * Tests clsListClassDefine, whose Add, Update, Delete and DeleteByCarrier each take a user name.
 * The test checks that the name passed in is stored in UserId, and that GetByCarrier returns the
 * masters in its own fixed order. It then removes one row by key and the rest by carrier.
 */
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using ListDll;
using Xunit;

public class clsListClassDefineTests
{
	[Fact]
	public void WritesThroughProceduresWithTheUserAndListsFirstThenBusiness()
	{
		using (SqlConnection cnn = Db.Open())
		{
			foreach (string strMaster in new[] { "Y", "C", "F" })
				Assert.True(new clsListClassDefine { cnnCls = cnn, Carrier = "CD", Master = strMaster, Equivalent = strMaster + "BM" }.Add("adder"));
			clsListClassDefine objClass = new clsListClassDefine { cnnCls = cnn, Carrier = "CD", Master = "C", Equivalent = "CBM" };
			Assert.False(objClass.Add("adder"));
			// GetByCarrier must return F, C, Y, which is not alphabetical order.
			Assert.Equal(new[] { "F", "C", "Y" }, objClass.GetByCarrier().Tables["ListClassDefine"].Rows.Cast<DataRow>().Select(r => (string)r["Master"]));

			objClass.Equivalent = "CJD";
			Assert.True(objClass.Update("changer"));
			// Equivalent is cleared so that GetByKey must reload it from the row.
			objClass.Equivalent = "";
			Assert.True(objClass.GetByKey());
			Assert.Equal("CJD", objClass.Equivalent);
			// The UserId column must hold the name given to the last Update.
			using (SqlCommand cmd = new SqlCommand("SELECT UserId FROM ListClassDefine WHERE Carrier = 'CD' AND Master = 'C'", cnn))
				Assert.Equal("changer", cmd.ExecuteScalar());

			Assert.True(objClass.Delete("deleter"));
			Assert.False(objClass.GetByKey());
			// After one of the three rows is deleted, two rows remain for CD.
			Assert.Equal(2, objClass.GetAll().Tables["ListClassDefine"].Rows.Cast<DataRow>().Count(r => (string)r["Carrier"] == "CD"));
			Assert.True(objClass.DeleteByCarrier("deleter"));
			Assert.Empty(objClass.GetByCarrier().Tables["ListClassDefine"].Rows);
		}
	}
}

/*
 * Tests clsListUnit, whose description property is spelled Desciption. GetByServiceCode filters on
 * the ServiceCode held by the object, so the unit under BAG must stay out of its result.
 */
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using ListDll;
using Xunit;

public class clsListUnitTests
{
	[Fact]
	public void ListsPerServiceCodeAndKeepsItsFields()
	{
		using (SqlConnection cnn = Db.Open())
		{
			clsListUnit objUnit = new clsListUnit { cnnCls = cnn, Unit = "KG", Desciption = "Kilogram", ServiceCode = "CGO" };
			Assert.True(objUnit.Add());
			Assert.False(objUnit.Add());
			// A unit under a different service code gives GetByServiceCode a row to leave out.
			Assert.True(new clsListUnit { cnnCls = cnn, Unit = "PCS", Desciption = "Pieces", ServiceCode = "BAG" }.Add());
			objUnit.Desciption = "Kilograms";
			Assert.True(objUnit.Update());

			// objUnit holds ServiceCode CGO, so only KG matches.
			Assert.Equal(new[] { "KG" }, objUnit.GetByServiceCode().Tables["ListUnit"].Rows.Cast<DataRow>().Select(r => (string)r["Unit"]));
			// The check is at least 2 because other units may exist.
			Assert.True(objUnit.GetAll().Tables["ListUnit"].Rows.Count >= 2);
			objUnit.ResetAll();
			objUnit.Unit = "KG";
			Assert.True(objUnit.GetByKey());
			Assert.Equal("Kilograms", objUnit.Desciption);
			Assert.Equal("CGO", objUnit.ServiceCode);
			Assert.True(objUnit.Delete());
			Assert.False(objUnit.GetByKey());
		}
	}
}

/*
 * Runs the write cycle on clsListServiceCode, checking that a Vietnamese Description survives
 * Update and reload.
 */
using System.Data.SqlClient;
using ListDll;
using Xunit;

public class clsListServiceCodeTests
{
	[Fact]
	public void AddsKeepsVietnameseUpdatesListsAndDeletes()
	{
		using (SqlConnection cnn = Db.Open())
		{
			clsListServiceCode objCode = new clsListServiceCode { cnnCls = cnn, ServiceCode = "GPU", Description = "Ground power" };
			Assert.True(objCode.Add());
			Assert.False(objCode.Add());
			// Vietnamese text must come back unchanged from GetByKey.
			objCode.Description = "Nguồn điện mặt đất";
			Assert.True(objCode.Update());
			objCode.ResetAll();
			objCode.ServiceCode = "GPU";
			Assert.True(objCode.GetByKey());
			Assert.Equal("Nguồn điện mặt đất", objCode.Description);
			Assert.NotEmpty(objCode.GetAll().Tables["ListServiceCode"].Rows);
			Assert.True(objCode.Delete());
			Assert.False(objCode.GetByKey());
		}
	}
}

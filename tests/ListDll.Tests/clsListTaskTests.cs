/*
 * Tests clsListTask, including GetFreeTextAssgnedTask. That method returns the TaskIds whose
 * AssignMethod is "Free Text", a value set here by direct SQL.
 */
using System.Data.SqlClient;
using ListDll;
using Xunit;

public class clsListTaskTests
{
	[Fact]
	public void AddsUpdatesAndGivesTheFreeTextTasks()
	{
		using (SqlConnection cnn = Db.Open())
		{
			clsListTask objTask = new clsListTask { cnnCls = cnn, TaskId = "FUEL", TaskName = "Fuelling" };
			Assert.True(objTask.Add());
			Assert.False(objTask.Add());
			Assert.True(new clsListTask { cnnCls = cnn, TaskId = "CLEAN", TaskName = "Cleaning" }.Add());
			// Only FUEL gets AssignMethod "Free Text"; CLEAN keeps its default.
			Db.Exec(cnn, "UPDATE ListTask SET AssignMethod = @p0 WHERE TaskId = @p1", "Free Text", "FUEL");
			// The result is compared as a sequence of TaskId strings.
			Assert.Equal(new[] { "FUEL" }, objTask.GetFreeTextAssgnedTask());

			objTask.TaskName = "Refuelling";
			Assert.True(objTask.Update());
			objTask.ResetAll();
			objTask.TaskId = "FUEL";
			Assert.True(objTask.GetByKey());
			Assert.Equal("Refuelling", objTask.TaskName);
			Assert.NotEmpty(objTask.GetAll().Tables["ListTask"].Rows);
			Assert.True(objTask.Delete());
			Assert.False(objTask.GetByKey());
		}
	}
}

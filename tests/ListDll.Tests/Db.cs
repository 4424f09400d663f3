using System;
using System.Data.SqlClient;
using System.IO;
using ListDll;
using Xunit;

// The tests share one database in the SQL Server stand-in, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The test database: the connection string comes from the one setting LISTDLL_CONNECTION, which
/// ./build.sh test points at the stand-in it starts.
/// </summary>
static class Db
{
	public static SqlConnection Open()
	{
		string strConnection = Environment.GetEnvironmentVariable("LISTDLL_CONNECTION");
		if (string.IsNullOrEmpty(strConnection))
			throw new InvalidOperationException("LISTDLL_CONNECTION is not set; run the tests with ./build.sh test");
		SqlConnection cnn = new SqlConnection(strConnection);
		cnn.Open();
		return cnn;
	}

	/// <summary>
	/// Runs parameterised SQL; the values are named @p0, @p1 ... in order.
	/// </summary>
	public static int Exec(SqlConnection cnn, string strSql, params object[] values)
	{
		using (SqlCommand cmd = new SqlCommand(strSql, cnn))
		{
			for (int i = 0; i < values.Length; i++)
				cmd.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
			return cmd.ExecuteNonQuery();
		}
	}

	public static long LogLength()
	{
		return File.Exists(clsListGeneral.strLogFile) ? new FileInfo(clsListGeneral.strLogFile).Length : 0;
	}
}

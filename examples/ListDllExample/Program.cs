/*
 * Runs the ListDll classes against one database. It adds a carrier and a city, lists both tables,
 * writes two services and invoice GHD 1 with two lines, then hands that invoice to clsPrintReport
 * and runs the message loop of the first open form. Every ListDll object shares the one open
 * connection through cnnCls. clsPrintReport is given only the connection string, after that
 * connection has been closed by the using block.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using ListDll;

namespace ListDllExample
{
	/// <summary>
	/// Uses ListDll as its callers do: one open connection handed to each class through cnnCls.
	/// The connection string is the first argument, or else LISTDLL_CONNECTION.
	/// </summary>
	public static class Program
	{
		[STAThread]
		public static int Main(string[] args)
		{
			// An argument takes precedence over the environment variable; if both are missing or
			// empty, Main prints the usage line and returns exit code 2.
			string strConnection = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("LISTDLL_CONNECTION");
			if (string.IsNullOrEmpty(strConnection))
			{
				Console.Error.WriteLine("usage: ListDllExample.exe \"Data Source=127.0.0.1,14330;User ID=sa;Password=x\"");
				return 2;
			}
			using (SqlConnection cnn = new SqlConnection(strConnection))
			{
				cnn.Open();

				clsListCarrier objCarrier = new clsListCarrier { cnnCls = cnn, Carrier = "EX", Code3 = "EXA", CarrierName = "Example Airways", NumericCode = "999" };
				Console.WriteLine("Add carrier EX: " + objCarrier.Add());
				clsListCity objCity = new clsListCity { cnnCls = cnn, City = "EXC", CityName = "Example City", Country = "VN" };
				Console.WriteLine("Add city EXC: " + objCity.Add());

				Console.WriteLine("Carriers:");
				foreach (DataRow row in objCarrier.GetAll().Tables["ListCarrier"].Rows)
					Console.WriteLine("  " + row["Carrier"] + "  " + row["Code3"] + "  " + row["CarrierName"]);
				Console.WriteLine("Cities:");
				foreach (DataRow row in objCity.GetAll().Tables["ListCity"].Rows)
					Console.WriteLine("  " + row["City"] + "  " + row["CityName"] + "  " + row["Country"]);

				// The invoice: two services through clsService, its rows through parameterised SQL.
				new clsService { cnnCls = cnn, ServiceId = 9001, ServiceCode = "PUSH", ServiceName = "Pushback", ServiceKind = "GHD", Unit = "EACH", Price = 50m }.Add();
				new clsService { cnnCls = cnn, ServiceId = 9002, ServiceCode = "GPU", ServiceName = "Ground power", ServiceKind = "GHD", Unit = "HOUR", Price = 12.5m }.Add();
				// Clearing invoice GHD 1 first lets the example run again without adding the same
				// rows twice; its lines are removed before the invoice and inserted after it.
				Execute(cnn, "DELETE FROM InvoiceLine WHERE Kind = @Kind AND InvoiceId = @InvoiceId");
				Execute(cnn, "DELETE FROM Invoice WHERE Kind = @Kind AND InvoiceId = @InvoiceId");
				Execute(cnn, "INSERT INTO Invoice(Kind, InvoiceId, Carrier, InvoiceDate) VALUES(@Kind, @InvoiceId, 'EX', @Date)");
				// The two lines add up to 2 × 50 + 3 × 12.5 = 137.5.
				Execute(cnn, "INSERT INTO InvoiceLine(Kind, InvoiceId, ServiceId, Quantity, Price) VALUES(@Kind, @InvoiceId, 9001, 2, 50)");
				Execute(cnn, "INSERT INTO InvoiceLine(Kind, InvoiceId, ServiceId, Quantity, Price) VALUES(@Kind, @InvoiceId, 9002, 3, 12.5)");
			}

			clsPrintReport objReport = new clsPrintReport();
			objReport.SQL_CONNECTION_STRING = strConnection;
			objReport.ReportPath = AppDomain.CurrentDomain.BaseDirectory;
			objReport.ReportFile = "Invoice.rpt";
			objReport.arrParameterFieldName = new[] { "Title" };
			objReport.arrParameterDiscreteValue = new[] { "Example invoice" };
			objReport.Print = false;
			objReport.PrintInvoice("GHD", 1);
			Console.WriteLine("Invoice GHD 1 is shown; close its window to end.");
			// Application.Run is given only the first open form. If PrintInvoice left no form
			// open, the loop body never runs and Main returns 0 at once.
			foreach (Form frmOpen in Application.OpenForms)
			{
				Application.Run(frmOpen);
				break;
			}
			return 0;
		}

		private static void Execute(SqlConnection cnn, string strSql)
		{
			using (SqlCommand cmd = new SqlCommand(strSql, cnn))
			{
				// Each call binds all three parameters, whether or not the statement names them;
				// "GHD" fits the varchar(3) of @Kind.
				cmd.Parameters.Add("@Kind", SqlDbType.VarChar, 3).Value = "GHD";
				cmd.Parameters.Add("@InvoiceId", SqlDbType.Int).Value = 1;
				cmd.Parameters.Add("@Date", SqlDbType.DateTime).Value = DateTime.Today;
				cmd.ExecuteNonQuery();
			}
		}
	}
}

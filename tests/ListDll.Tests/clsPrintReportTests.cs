/*
 * Tests clsPrintReport.PrintInvoice on one seeded invoice of kind GHD with two lines. The report
 * reads a layout file from the temp folder through the connection string. With Print set, the test
 * captures console output and checks one tab-separated line per invoice line, amounts included.
 * With Print cleared, it finds the single open frmReportViewer and checks the grid inside it.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CrystalDecisions.Windows.Forms;
using ListDll;
using Xunit;

public class clsPrintReportTests
{
	/// <summary>
	/// Puts in invoice GHD 42 of two lines, and gives a report that reads it with a layout file.
	/// </summary>
	private static clsPrintReport Prepare(SqlConnection cnn, bool blnPrint)
	{
		// Clearing the earlier rows by key lets each test rebuild the same data.
		Db.Exec(cnn, "DELETE FROM InvoiceLine WHERE InvoiceId = 42");
		Db.Exec(cnn, "DELETE FROM Invoice WHERE InvoiceId = 42");
		Db.Exec(cnn, "DELETE FROM Service WHERE ServiceId IN (701, 702)");
		Db.Exec(cnn, "DELETE FROM ListCarrier WHERE Carrier = 'IV'");
		Db.Exec(cnn, "INSERT INTO ListCarrier(Carrier, CarrierName) VALUES(@p0, @p1)", "IV", "Invoice Air");
		Db.Exec(cnn, "INSERT INTO Service(ServiceId, ServiceName, Price) VALUES(@p0, @p1, @p2)", 701, "Pushback", 50m);
		Db.Exec(cnn, "INSERT INTO Service(ServiceId, ServiceName, Price) VALUES(@p0, @p1, @p2)", 702, "Toilet service", 12.5m);
		Db.Exec(cnn, "INSERT INTO Invoice(Kind, InvoiceId, Carrier, InvoiceDate) VALUES(@p0, @p1, @p2, @p3)", "GHD", 42, "IV", new DateTime(2026, 12, 13));
		// The amounts asserted later come from quantity times price: 2 × 50 = 100 and 3 × 12.5 =
		// 37.5.
		Db.Exec(cnn, "INSERT INTO InvoiceLine(Kind, InvoiceId, ServiceId, Quantity, Price) VALUES(@p0, @p1, @p2, @p3, @p4)", "GHD", 42, 701, 2, 50m);
		Db.Exec(cnn, "INSERT INTO InvoiceLine(Kind, InvoiceId, ServiceId, Quantity, Price) VALUES(@p0, @p1, @p2, @p3, @p4)", "GHD", 42, 702, 3, 12.5m);

		string strLayout = Path.Combine(Path.GetTempPath(), "ListDllInvoice.rpt");
		// An empty layout file is written under the name that ReportPath and ReportFile point to.
		File.WriteAllText(strLayout, "");
		clsPrintReport objReport = new clsPrintReport();
		// The report is given the connection string, not the open connection.
		objReport.SQL_CONNECTION_STRING = cnn.ConnectionString;
		objReport.ReportPath = Path.GetTempPath();
		objReport.ReportFile = "ListDllInvoice.rpt";
		objReport.Print = blnPrint;
		// Parameter names and values are paired by index, so both arrays must stay the same
		// length.
		objReport.arrParameterFieldName = new[] { "Title" };
		objReport.arrParameterDiscreteValue = new[] { "Ground handling" };
		return objReport;
	}

	[Fact]
	public void PrintsTheInvoiceLinesWithTheirAmounts()
	{
		using (SqlConnection cnn = Db.Open())
		{
			clsPrintReport objReport = Prepare(cnn, true);
			TextWriter objConsole = Console.Out;
			StringWriter objPrinted = new StringWriter();
			// Console output is redirected so that the printed lines can be read back.
			Console.SetOut(objPrinted);
			try
			{
				objReport.PrintInvoice("GHD", 42);
			}
			finally
			{
				// Output is restored in finally so it comes back even if PrintInvoice throws.
				Console.SetOut(objConsole);
			}
			string[] strLines = objPrinted.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
			Assert.Contains("Title = Ground handling", strLines);
			// Each line starts with invoice id, kind, carrier and carrier name, and ends with
			// service, quantity, price with two decimals and amount.
			Assert.Contains(strLines, l => l.StartsWith("42\tGHD\tIV\tInvoice Air\t") && l.EndsWith("\tPushback\t2\t50.00\t100"));
			Assert.Contains(strLines, l => l.StartsWith("42\tGHD\tIV\tInvoice Air\t") && l.EndsWith("\tToilet service\t3\t12.50\t37.5"));
		}
	}

	[Fact]
	public void PreviewsTheInvoiceInTheReportWindow()
	{
		using (SqlConnection cnn = Db.Open())
		{
			// With Print false the invoice goes to a frmReportViewer instead, and exactly one must
			// be open.
			Prepare(cnn, false).PrintInvoice("GHD", 42);
			frmReportViewer frmViewer = Application.OpenForms.OfType<frmReportViewer>().Single();
			try
			{
				// The viewer is the form's first control and its grid is the viewer's first
				// control, with one row per invoice line.
				CrystalReportViewer crvViewer = (CrystalReportViewer)frmViewer.Controls[0];
				DataGridView grdRows = (DataGridView)crvViewer.Controls[0];
				Assert.Equal(2, grdRows.Rows.Count);
				Assert.Equal("Pushback", grdRows.Rows[0].Cells["ServiceName"].Value);
			}
			finally
			{
				// The form is closed in finally so that a later run still finds a single open
				// viewer.
				frmViewer.Close();
			}
		}
	}
}

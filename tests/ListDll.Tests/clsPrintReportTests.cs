using System;
using System.Data.SqlClient;
using System.IO;
using ListDll;
using Xunit;

public class clsPrintReportTests
{
	[Fact]
	public void PrintsTheInvoiceLinesWithTheirAmounts()
	{
		using (SqlConnection cnn = Db.Open())
		{
			Db.Exec(cnn, "INSERT INTO ListCarrier(Carrier, CarrierName) VALUES(@p0, @p1)", "IV", "Invoice Air");
			Db.Exec(cnn, "INSERT INTO Service(ServiceId, ServiceName, Price) VALUES(@p0, @p1, @p2)", 701, "Pushback", 50m);
			Db.Exec(cnn, "INSERT INTO Service(ServiceId, ServiceName, Price) VALUES(@p0, @p1, @p2)", 702, "Toilet service", 12.5m);
			Db.Exec(cnn, "INSERT INTO Invoice(Kind, InvoiceId, Carrier, InvoiceDate) VALUES(@p0, @p1, @p2, @p3)", "GHD", 42, "IV", new DateTime(2026, 12, 13));
			Db.Exec(cnn, "INSERT INTO InvoiceLine(Kind, InvoiceId, ServiceId, Quantity, Price) VALUES(@p0, @p1, @p2, @p3, @p4)", "GHD", 42, 701, 2, 50m);
			Db.Exec(cnn, "INSERT INTO InvoiceLine(Kind, InvoiceId, ServiceId, Quantity, Price) VALUES(@p0, @p1, @p2, @p3, @p4)", "GHD", 42, 702, 3, 12.5m);

			string strLayout = Path.GetTempFileName();
			clsPrintReport objReport = new clsPrintReport();
			objReport.SQL_CONNECTION_STRING = cnn.ConnectionString;
			objReport.ReportPath = Path.GetDirectoryName(strLayout) + Path.DirectorySeparatorChar;
			objReport.ReportFile = Path.GetFileName(strLayout);
			objReport.Print = true;
			objReport.arrParameterFieldName = new[] { "Title" };
			objReport.arrParameterDiscreteValue = new[] { "Ground handling" };

			TextWriter objConsole = Console.Out;
			StringWriter objPrinted = new StringWriter();
			Console.SetOut(objPrinted);
			try
			{
				objReport.PrintInvoice("GHD", 42);
			}
			finally
			{
				Console.SetOut(objConsole);
				File.Delete(strLayout);
			}
			string[] strLines = objPrinted.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
			Assert.Contains("Title = Ground handling", strLines);
			Assert.Contains(strLines, l => l.StartsWith("42\tGHD\tIV\tInvoice Air\t") && l.EndsWith("\tPushback\t2\t50.00\t100"));
			Assert.Contains(strLines, l => l.StartsWith("42\tGHD\tIV\tInvoice Air\t") && l.EndsWith("\tToilet service\t3\t12.50\t37.5"));
		}
	}
}

/*
 * Showing frmReportViewer should bind the assigned ReportDocument to the form's viewer, with the
 * group tree hidden.
 */
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Windows.Forms;
using ListDll;
using Xunit;

public class frmReportViewerTests
{
	[Fact]
	public void LoadShowsTheDocumentWithoutGroupTree()
	{
		ReportDocument oRpt = new ReportDocument();
		using (frmReportViewer frmViewer = new frmReportViewer())
		{
			frmViewer.oRpt = oRpt;
			frmViewer.Show();
			// The cast assumes the viewer is the form's first control.
			CrystalReportViewer crvViewer = (CrystalReportViewer)frmViewer.Controls[0];
			Assert.Same(oRpt, crvViewer.ReportSource);
			Assert.False(crvViewer.DisplayGroupTree);
			frmViewer.Close();
		}
	}
}

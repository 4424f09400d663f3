// Stand-in for the Crystal Reports Windows Forms viewer: it draws no report layout. When its
// ReportSource is a ReportDocument it shows that document's rows in a read-only grid.
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;

namespace CrystalDecisions.Windows.Forms
{
	public class CrystalReportViewer : UserControl
	{
		private DataGridView grdRows = new DataGridView();
		private object mvarReportSource;

		public CrystalReportViewer()
		{
			grdRows.Dock = DockStyle.Fill;
			grdRows.ReadOnly = true;
			grdRows.AllowUserToAddRows = false;
			grdRows.AllowUserToDeleteRows = false;
			this.Controls.Add(grdRows);
		}

		public int ActiveViewIndex { get; set; }

		public bool DisplayGroupTree { get; set; } = true;

		public object ReportSource
		{
			get { return mvarReportSource; }
			set
			{
				mvarReportSource = value;
				ReportDocument oRpt = value as ReportDocument;
				grdRows.DataSource = (oRpt == null) ? null : oRpt.DataSource;
			}
		}
	}
}

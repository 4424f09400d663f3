/*
 * Shows a report document in a maximized window. A caller assigns oRpt, and the Load handler hands
 * it to a viewer that fills the form. Any error while binding the report appears in a message box,
 * and the form stays open.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using CrystalDecisions.CrystalReports.Engine;

namespace ListDll
{
	/// <summary>
	/// Summary description for frmReportViewer.
	/// </summary>
	public class frmReportViewer : System.Windows.Forms.Form
	{
		private CrystalDecisions.Windows.Forms.CrystalReportViewer crvViewer;
		
		/// <summary>
		/// Report Document to be viewed.
		/// </summary>
		public ReportDocument oRpt = null;

		private System.ComponentModel.Container components = null;
        
		#region Constructor and Dispose
		/// <summary>
		/// Constructor
		/// </summary>
		public frmReportViewer()
		{
			// Required for Windows Form Designer support
			InitializeComponent();

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components are released only on an explicit Dispose, not during finalization.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.crvViewer = new CrystalDecisions.Windows.Forms.CrystalReportViewer();
			this.SuspendLayout();
			// 
			// crvViewer
			// 
			this.crvViewer.ActiveViewIndex = -1;
			this.crvViewer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.crvViewer.Location = new System.Drawing.Point(0, 0);
			this.crvViewer.Name = "crvViewer";
			this.crvViewer.ReportSource = null;
			this.crvViewer.Size = new System.Drawing.Size(564, 310);
			this.crvViewer.TabIndex = 0;
			// 
			// frmReportViewer
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(564, 310);
			this.Controls.Add(this.crvViewer);
			this.Name = "frmReportViewer";
			this.Text = "Report";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.frmReportViewer_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void frmReportViewer_Load(object sender, System.EventArgs e)
		{
			try
			{
				// The document is read here at Load, not in the constructor, so oRpt must be
				// assigned before the form is first shown.
				this.crvViewer.ReportSource = this.oRpt;
				this.crvViewer.DisplayGroupTree = false;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "General Error");
			}
		}
	}
}

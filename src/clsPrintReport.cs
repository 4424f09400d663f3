using System;

using CrystalDecisions.CrystalReports.Engine;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace ListDll
{
	/// <summary>
	/// Summary description for clsPrintReport.
	/// </summary>
	public class clsPrintReport
	{
		#region Public Methods 
		/// <summary>
		/// Used only by PrintInvoice, which copies it into the connection before opening.
		/// </summary>
		public string SQL_CONNECTION_STRING = string.Empty;
		
		/// <summary>
		/// ReportPath and ReportFile are joined with plain concatenation, so ReportPath must end
		/// with a path separator.
		/// </summary>
		public string ReportPath = string.Empty;
		
		public string ReportFile = string.Empty;
		
		/// <summary>
		/// True prints straight to the default printer. False opens a preview window.
		/// </summary>
		public bool Print = false;

		/// <summary>
		/// Specify Array for Report Parameter's fields name
		/// </summary>
		public string[] arrParameterFieldName;
		
		/// <summary>
		/// Specify Array for Report Parameter's Discrete value
		/// </summary>
		public string[] arrParameterDiscreteValue;
		#endregion

		#region Private Method
		/// <summary>
		/// The instance's document. Each print reloads it from file before binding data; a preview
		/// keeps the document it shows, and a new one takes its place.
		/// </summary>
		private ReportDocument oRpt = new ReportDocument();
		private SqlConnection cnn = new SqlConnection();
		#endregion 
		
		/// <summary>
		/// Constructor
		/// </summary>
		public clsPrintReport()
		{
		}

		/// <summary>
		/// Dispose method
		/// </summary>
		/// <param name="disposing"></param>
		protected void Dispose(bool disposing)
		{
			cnn.Dispose();
		}
		
		/// <summary>
		/// used to arrange the order of the fields to print
		/// </summary>
		/// <param name="pstrKind">Invoice kind</param>
		/// <param name="pintInvoiceId">Invoice ID</param>
		public void PrintInvoice(string pstrKind, int pintInvoiceId)
		{
			try
			{
				// The connection string is applied on every call, so it can change between calls.
				// It must be set before the first call.
				this.cnn.ConnectionString = this.SQL_CONNECTION_STRING;
				this.cnn.Open();

				SqlCommand cmdCommand = new SqlCommand("PrintInvoice", cnn);
				cmdCommand.CommandType = CommandType.StoredProcedure;
				
				SqlParameter objParam;

				objParam = new SqlParameter("@Kind", SqlDbType.VarChar, 3);
				objParam.Value = pstrKind;
				cmdCommand.Parameters.Add(objParam);

				objParam = new SqlParameter("@InvoiceId", SqlDbType.Int);
				objParam.Value = pintInvoiceId;
				cmdCommand.Parameters.Add(objParam);

                SqlDataAdapter da = new SqlDataAdapter(cmdCommand);
				DataSet ds = new DataSet();
				da.Fill(ds);

				// Only the first result set is checked and bound. Extra result sets from the
				// procedure are ignored.
				if (ds.Tables[0].Rows.Count == 0)
				{
					MessageBox.Show("No information to print!");
				}
				else 
				{
					oRpt.Load(this.ReportPath + this.ReportFile);
					oRpt.SetDataSource(ds.Tables[0]);
					this.SetParameterToReport(arrParameterFieldName, arrParameterDiscreteValue);
					
					if (this.Print)
					{
						// One copy, not collated, pages 1 to 1, so only the first page is printed.
						oRpt.PrintToPrinter(1,false,1,1);	// Direct print without displaying Report
					}
					else
					{
						frmReportViewer frmViewer = new frmReportViewer();
						// The viewer keeps this document, and its Load handler reads it when the form
						// opens, so a later call loads a new one.
						frmViewer.oRpt = this.oRpt;
						this.oRpt = new ReportDocument();
						frmViewer.Show();
					}
				}

				ds.Dispose();
				cmdCommand.Dispose();
				da.Dispose();
			}
			catch (Exception e)
			{
				Console.WriteLine(e.Message);
				MessageBox.Show(e.Message);
			}
            finally
            {
                // Closing in finally means the next call can Open again. Opening an already open
                // connection would throw.
                cnn.Close();
            }
		}
        
        private void PrintBoardingPass(int pintPaxId)
        {
            try
            {
                // Relies on the connection string set by an earlier PrintInvoice call on this
                // instance.
                cnn.Open();

                SqlCommand cmdCommand = new SqlCommand("PrintBoardingPass", cnn);
                cmdCommand.CommandType = CommandType.StoredProcedure;

                SqlParameter objParam;

                objParam = new SqlParameter("@PaxId", SqlDbType.Int);
                objParam.Value = pintPaxId;
                cmdCommand.Parameters.Add(objParam);

                SqlDataAdapter da = new SqlDataAdapter(cmdCommand);
                DataSet ds = new DataSet();
                da.Fill(ds, "BDP");

                if (ds.Tables["BDP"].Rows.Count == 0)
                {
                    MessageBox.Show("No Pax selected or \r\n None Checked-In pax!");
                }
                else
                {
                    ReportDocument rpt = this.oRpt;
                    rpt.Load(this.ReportPath + this.ReportFile);
                    rpt.SetDataSource(ds.Tables["BDP"]);
                    this.SetParameterToReport(arrParameterFieldName, arrParameterDiscreteValue);
                    rpt.Refresh();
                    // Always printed directly, one copy of page 1, whatever the Print flag is.
                    rpt.PrintToPrinter(1, false, 1, 1);
                }

                ds.Dispose();
                cmdCommand.Dispose();
                da.Dispose();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                MessageBox.Show(e.Message);
            }
            finally
            {
                cnn.Close();
            }
        }

		/// <summary>
		/// SetParameterToReport
		/// </summary>
		/// <param name="arrParameterFieldName"></param>
		/// <param name="arrParameterDiscreteValue"></param>
		private void SetParameterToReport(string[] arrParameterFieldName, string[] arrParameterDiscreteValue)
		{
			try
			{
				// The loop length comes from the names array. The values array must be at least as
				// long, or the extra names each raise a message box.
				int intUpperBound = arrParameterFieldName.Length;

				for (int i = 0; i < intUpperBound; i++)
				{
					try
					{
						oRpt.SetParameterValue(arrParameterFieldName[i],arrParameterDiscreteValue[i]);
					}
					catch (Exception e)
					{
						// One bad parameter is reported and skipped, so the remaining parameters
						// are still set.
						MessageBox.Show(e.Message);
					}
				}
			}
			catch(Exception e)
			{
				// Reached when an array is null. Then no parameters are set at all.
				MessageBox.Show(e.Message);
			}
		}
	}
}

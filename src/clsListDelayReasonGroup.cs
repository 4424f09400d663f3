/*
 * Holds one ListDelayReasonGroup row as GroupId and GroupName. GetAll returns every group sorted
 * by GroupName, or prints any exception and returns null.
 */
using System;
using System.Data.SqlClient;
using System.Data;
 
namespace ListDll
{
	// Imported ListDelayReasonGroup Table 
	public class clsListDelayReasonGroup {
 
		/// <summary>
		/// GetAll uses a SqlDataAdapter, which opens and closes this connection itself when it is
		/// closed.
		/// </summary>
		public SqlConnection cnnCls;
 
		private int mvarGroupId;
		private string mvarGroupName;

        public clsListDelayReasonGroup()
        {
        }
 
        public int GroupId {
			get { return mvarGroupId; }
			set { mvarGroupId = value ; }
		}

        public string GroupName {
			get { return mvarGroupName; }
			set { mvarGroupName = value ; }
		}
 
		// **********************  GetAll ********************** 
		/// <summary>
		///  Pass all data into dataset 
		/// </summary>
		/// <returns>
		/// DataSet
		/// </returns>
		public DataSet GetAll() {
			try {
				string strSQL = "SELECT * " 
								+ " FROM ListDelayReasonGroup Order By GroupName";
				SqlDataAdapter objDataAdapter = new SqlDataAdapter(strSQL, cnnCls);
				DataSet objDataSet = new DataSet();
				objDataAdapter.Fill(objDataSet, "ListDelayReasonGroup"); 
				objDataAdapter.Dispose();
 
				return objDataSet;

			} catch (Exception ex) {
                Console.WriteLine(ex.Message);
                return null;
			}
		}


		// **********************  ResetAll ********************** 
		/// <summary>
		///  Clear object value. 
		/// </summary>
		public void ResetAll() {
			// Resets the fields to 0 and an empty string; GetAll does not read them.
			mvarGroupId = 0;
			mvarGroupName = String.Empty;
 
		}
	}
}

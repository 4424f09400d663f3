/*
 * Maps ListAccServiceKind, a single-column list of service kinds, onto one object holding one
 * string. GetAll returns every kind in descending order. GetByKey, Add, Update and Delete take the
 * ServiceKind property as the key over the shared cnnCls connection. Exceptions are caught,
 * printed and turned into null or false.
 */
using System;
using System.Data.SqlClient;
using System.Data;
 
namespace ListDll
{
	// Imported ListAccServiceKind Table 
	public class clsListAccServiceKind {
 
		/// <summary>
		/// This connection must be open before GetByKey, Add, Update or Delete; GetAll's adapter
		/// opens a closed connection itself and closes it again.
		/// </summary>
		public SqlConnection cnnCls;
 
		/// <summary>
		/// The field is null after construction, and a null value makes the parameterized commands
		/// fail, so set ServiceKind or call ResetAll first.
		/// </summary>
		private string mvarServiceKind;
        public clsListAccServiceKind()
        {
        }
 
        public string ServiceKind {
			get { return mvarServiceKind; }
			set { mvarServiceKind = value ; }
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
                // With DESC ordering, kinds "B" and "A" come back as "B" then "A".
                string strSQL = "SELECT * "
                                + " FROM ListAccServiceKind ORDER BY ServiceKind DESC";
				SqlDataAdapter objDataAdapter = new SqlDataAdapter(strSQL, cnnCls);
				DataSet objDataSet = new DataSet();
				objDataAdapter.Fill(objDataSet, "ListAccServiceKind"); 
				objDataAdapter.Dispose();
 
				return objDataSet;

			} catch (Exception ex) {
                Console.WriteLine(ex.Message);
                return null;
			}
		}

		// **********************  GetByKey ********************** 
		/// <summary>
		///  Query a Data from data store by key (Primary key or unique key). 
		/// </summary>
		/// <returns>
		/// true = success, false = failed
		/// </returns>
		public bool GetByKey() {
			SqlDataReader objReader = null;

			try {
                string strSQL = "SELECT * FROM ListAccServiceKind "
								+ " WHERE ServiceKind = @ServiceKind";
				SqlCommand objCommand;
                SqlParameter parServiceKind;
                objCommand = new SqlCommand(strSQL, cnnCls);

                parServiceKind = new SqlParameter("@ServiceKind", SqlDbType.VarChar, 10);
				parServiceKind.Value = mvarServiceKind;
				objCommand.Parameters.Add(parServiceKind);

				objReader = objCommand.ExecuteReader();
 
				int numberOfRecord = 0;
				// The only column is the key itself, so a match just reads back the stored
				// ServiceKind. The useful output is the true or false result, which tells whether
				// the kind exists.
				while (objReader.Read()) {

					mvarServiceKind = Convert.ToString(objReader["ServiceKind"]);

					numberOfRecord = numberOfRecord + 1;
				}
				objCommand.Dispose();
				objReader.Close();
 
				return numberOfRecord > 0;

			} catch (Exception ex) {
                Console.WriteLine(ex.Message);
                return false;
			} finally {
				if (objReader != null)
					objReader.Close();
			}
		}

		// **********************  Add ********************** 
		/// <summary>
		///  Add a record into  Data Store. 
		/// </summary>
		/// <returns>
		/// true = success, false = failed
		/// </returns>
		public bool Add() {
			try {
                // The value is sent as VarChar(10). Any exception from the INSERT, for instance
                // one caused by a null value, is printed and returns false.
                string strSQL =   "INSERT INTO ListAccServiceKind(ServiceKind) "
								+ "VALUES(@ServiceKind)";
				SqlCommand objCommand;
                SqlParameter parServiceKind;
                objCommand = new SqlCommand(strSQL, cnnCls);

                parServiceKind = new SqlParameter("@ServiceKind", SqlDbType.VarChar, 10);
				parServiceKind.Value = mvarServiceKind;
				objCommand.Parameters.Add(parServiceKind);

				objCommand.ExecuteNonQuery();

				objCommand.Dispose();
 
				return true;

			} catch (Exception ex) {
                Console.WriteLine(ex.Message);
                return false;
			}
		}
 
		// **********************  Delete ********************** 
		/// <summary>
		///  Delete a record from  Data Store. 
		/// </summary>
		/// <returns>
		/// true = success, false = failed
		/// </returns>
		public bool Delete() {
			try {
				// True is returned whether or not a row was removed, because the affected-row
				// count is not read.
				string strSQL = "DELETE FROM ListAccServiceKind "
								+ " WHERE ServiceKind = @ServiceKind";
                    SqlCommand objCommand;
					SqlParameter parServiceKind ;
				objCommand = new SqlCommand(strSQL, cnnCls);

				parServiceKind = new SqlParameter("@ServiceKind", SqlDbType.VarChar, 10);
					parServiceKind.Value = mvarServiceKind;
				objCommand.Parameters.Add(parServiceKind);

				objCommand.ExecuteNonQuery();
				objCommand.Dispose();
 
				return true;

			} catch (Exception ex) {
				Console.WriteLine(ex.Message);
                return false;
			}
		}

		// **********************  Update ********************** 
		/// <summary>
		///  Update a record from  Data Store. 
		/// </summary>
		/// <returns>
		/// true = success, false = failed
		/// </returns>
		public bool Update() {
			try {
                // The SET and WHERE clauses both read the one @ServiceKind parameter, so the
                // statement writes each matching row's value back unchanged. It cannot rename a
                // kind; that takes Delete followed by Add.
                string strSQL = "UPDATE ListAccServiceKind SET ServiceKind = @ServiceKind"
                                + " WHERE ServiceKind = @ServiceKind";
				SqlCommand objCommand;
                SqlParameter parServiceKind ;
                objCommand = new SqlCommand(strSQL, cnnCls);

                parServiceKind = new SqlParameter("@ServiceKind", SqlDbType.VarChar, 10);
				parServiceKind.Value = mvarServiceKind;
				objCommand.Parameters.Add(parServiceKind);

				objCommand.ExecuteNonQuery();
 
				return true;

			} catch (Exception ex) {
                Console.WriteLine(ex.Message);
                return false;
			}
		}

		// **********************  ResetAll ********************** 
		/// <summary>
		///  Clear object value. 
		/// </summary>
		public void ResetAll() {
			// Sets an empty string rather than null, so the commands can send the parameter
			// afterwards.
			mvarServiceKind = String.Empty;
		}
	}
}

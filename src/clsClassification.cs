/*
 * Maps the ListULDClassification table, a list of codes with descriptions, onto one object whose
 * two fields serve as key and payload. GetAll fills a DataSet with every row. GetByKey, Add,
 * Update and Delete use the Classification property as the key over the shared cnnCls connection.
 * Each method catches its own failures, prints them to the console and reports them as null or
 * false.
 */
using System;
using System.Data.SqlClient;
using System.Data;
 
namespace ListDll
{
	// Imported ListULDClassification Table 
	public class clsClassification {
 
		/// <summary>
		/// GetByKey, Add, Update and Delete need this connection open before the call; GetAll's
		/// adapter opens and closes it on its own when it is closed.
		/// </summary>
		public SqlConnection cnnCls;
 
		/// <summary>
		/// These fields are null until set or cleared by ResetAll, and a null value here makes the
		/// parameterized commands fail and return false.
		/// </summary>
		private string mvarClassification;
		private string mvarDescription;
        public clsClassification()
        {
        }
 
        public string Classification {
			get { return mvarClassification; }
			set { mvarClassification = value ; }
		}

        public string Description {
			get { return mvarDescription; }
			set { mvarDescription = value ; }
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
				// There is no ORDER BY, so rows come back in whatever order the server returns
				// them.
				string strSQL = "SELECT * " 
								+ " FROM ListULDClassification";
				SqlDataAdapter objDataAdapter = new SqlDataAdapter(strSQL, cnnCls);
				DataSet objDataSet = new DataSet();
				objDataAdapter.Fill(objDataSet, "ListULDClassification"); 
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
			// The reader is kept outside the try so the finally can close it if execution or a
			// read throws.
			SqlDataReader objReader = null;

			try {
                string strSQL =   "SELECT * FROM ListULDClassification "
								+ " WHERE Classification = @Classification";
				SqlCommand objCommand;
				SqlParameter parClassification ;
				objCommand = new SqlCommand(strSQL, cnnCls);

				parClassification = new SqlParameter("@Classification", SqlDbType.VarChar, 15);
				parClassification.Value = mvarClassification;
				objCommand.Parameters.Add(parClassification);

				objReader = objCommand.ExecuteReader();
 
				int numberOfRecord = 0;
				// A match overwrites both fields, turning a NULL Description into an empty string.
				// With no match the fields are left as they were and false is returned.
				while (objReader.Read()) {

					mvarClassification = Convert.ToString(objReader["Classification"]);

					mvarDescription = Convert.ToString(objReader["Description"]);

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
                // Classification is sent as VarChar(15) and Description as VarChar(100). True
                // means the INSERT ran without an exception; any SqlException is printed and turns
                // into false.
                string strSQL = "INSERT INTO ListULDClassification(Classification, Description ) "
                                + "VALUES(@Classification, @Description)";
				SqlCommand objCommand;
                SqlParameter parClassification;
                SqlParameter parDescription;
                objCommand = new SqlCommand(strSQL, cnnCls);

                parClassification = new SqlParameter("@Classification", SqlDbType.VarChar, 15);
				parClassification.Value = mvarClassification;
				objCommand.Parameters.Add(parClassification);

                parDescription = new SqlParameter("@Description", SqlDbType.VarChar, 100);
				parDescription.Value = mvarDescription;
				objCommand.Parameters.Add(parDescription);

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
                // True is returned whether or not a row with this Classification existed, because
                // the affected-row count is not checked.
                string strSQL = "DELETE FROM ListULDClassification "
								+ " WHERE Classification = @Classification";
				SqlCommand objCommand;
				SqlParameter parClassification ;
				objCommand = new SqlCommand(strSQL, cnnCls);

				parClassification = new SqlParameter("@Classification", SqlDbType.VarChar, 15);
				parClassification.Value = mvarClassification;
				objCommand.Parameters.Add(parClassification);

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
                // The SET and WHERE clauses both read the single @Classification parameter, so the
                // key cannot be renamed here and only Description actually changes. Zero matched
                // rows still returns true.
                string strSQL =   "UPDATE ListULDClassification SET "
                                + " Classification = @Classification, "
								+ " Description = @Description"
								+ " WHERE Classification = @Classification";
				SqlCommand objCommand;
				SqlParameter parClassification ;
				SqlParameter parDescription ;
				objCommand = new SqlCommand(strSQL, cnnCls);

				parClassification = new SqlParameter("@Classification", SqlDbType.VarChar, 15);
				parClassification.Value = mvarClassification;
				objCommand.Parameters.Add(parClassification);

				parDescription = new SqlParameter("@Description", SqlDbType.VarChar, 100);
				parDescription.Value = mvarDescription;
				objCommand.Parameters.Add(parDescription);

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
			// Sets both fields to empty strings, which the commands can send, unlike the null they
			// hold after construction.
			mvarClassification = String.Empty;
			mvarDescription = String.Empty;
 
		}
	}
}

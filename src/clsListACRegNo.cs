/*
 * Maps the ListACRegNo table, which lists registrations with aircraft, carrier, a bit Status and
 * MTOW and Capacity figures, onto one object whose fields serve as query keys and results. Callers
 * set cnnCls and the properties they need. GetAll and GetByCarrier return DataSets,
 * CheckACRegNoCarrier returns 1, 0 or -1, GetByKey loads a row into the fields, and Add, Update
 * and Delete write the fields. All exceptions are caught and printed, and the three write methods
 * also pass the message to clsListGeneral.WriteErrLogFile.
 */
using System;
using System.Data.SqlClient;
using System.Data;
 
namespace ListDll
{
	// Imported ListACRegNo Table 
	public class clsListACRegNo {
 
		/// <summary>
		/// Methods that call ExecuteReader or ExecuteNonQuery need this connection already open;
		/// the adapter-based ones open and close it themselves when it is closed.
		/// </summary>
		public SqlConnection cnnCls;
 
		/// <summary>
		/// The strings start as null, the bool as false and the ints as 0; ResetAll sets Status to
		/// true instead.
		/// </summary>
		private string mvarACRegNo;
		private string mvarAircraft;
		private string mvarCarrier;
		private bool mvarStatus;
		private int mvarMTOW;
		private int mvarCapacity;
        public clsListACRegNo()
        {
        }
 
        public string ACRegNo {
			get { return mvarACRegNo; }
			set { mvarACRegNo = value ; }
		}

        public string Aircraft {
			get { return mvarAircraft; }
			set { mvarAircraft = value ; }
		}

        public string Carrier {
			get { return mvarCarrier; }
			set { mvarCarrier = value ; }
		}

        public bool Status {
			get { return mvarStatus; }
			set { mvarStatus = value ; }
		}

        public int MTOW {
			get { return mvarMTOW; }
			set { mvarMTOW = value ; }
		}

        public int Capacity {
			get { return mvarCapacity; }
			set { mvarCapacity = value ; }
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
								+ " FROM ListACRegNo";
				SqlDataAdapter objDataAdapter = new SqlDataAdapter(strSQL, cnnCls);
				DataSet objDataSet = new DataSet();
				objDataAdapter.Fill(objDataSet, "ListACRegNo"); 
				objDataAdapter.Dispose();
 
				return objDataSet;

			} catch (Exception ex) {
                Console.WriteLine(ex.Message);
                return null;
			}
		}
 
		// **********************  GetByCarrier ********************** 
		/// <summary>
		///  Pass data into dataset 
		/// </summary>
		/// <returns>
		/// DataSet
		/// </returns>
		public DataSet GetByCarrier() {
			try {
				// The first SELECT adds one blank row (empty strings, Status 1, zeros) to the
				// carrier's registrations, so a successful result holds at least one row. Because
				// the second SELECT uses SELECT *, UNION ALL needs ListACRegNo to keep exactly
				// these six columns with compatible types.
				string strSQL =   " SELECT '' ACRegNo, '' Aircraft, '' Carrier, 1 Status, 0 MTOW, 0 Capacity "
								+ " union all "
								+ " SELECT * " 
								+ " FROM ListACRegNo WHERE Carrier = @Carrier";
				SqlCommand objCommand;
				SqlParameter parCarrier ;
				objCommand = new SqlCommand(strSQL, cnnCls);

				// Carrier is sent as VarChar(2). A null Carrier property makes the command fail,
				// and GetByCarrier then returns null.
				parCarrier = new SqlParameter("@Carrier", SqlDbType.VarChar, 2);
				parCarrier.Value = mvarCarrier;
				objCommand.Parameters.Add(parCarrier);

				SqlDataAdapter objDataAdapter = new SqlDataAdapter(objCommand);
				DataSet objDataSet = new DataSet();
				objDataAdapter.Fill(objDataSet, "ListACRegNo"); 
				objDataAdapter.Dispose();
 
				return objDataSet;

			} catch (Exception ex) {
                Console.WriteLine(ex.Message);
                return null;
			}
		}

        // **********************  CheckACRegNoCarrier ********************** 
        /// <summary>
        ///  Check whether the registration belongs to the carrier 
        /// </summary>
        /// <returns>
        /// 1 = found, 0 = not found, -1 = failed
        /// </returns>
        public int CheckACRegNoCarrier() {
            try {
                // The DataSet is filled only to count rows: a row matching both Carrier and
                // ACRegNo gives 1, no match gives 0, and an exception, such as one from a null
                // property, gives -1. Callers must therefore handle -1 separately from 0.
                string strSQL = " SELECT * " 
                                + " FROM ListACRegNo WHERE Carrier = @Carrier"
                                + " And ACRegNo = @ACRegNo";
                SqlCommand objCommand;
                SqlParameter parCarrier ;
                SqlParameter parACRegNo;
                objCommand = new SqlCommand(strSQL, cnnCls);

                parCarrier = new SqlParameter("@Carrier", SqlDbType.VarChar, 2);
                parCarrier.Value = mvarCarrier;
                objCommand.Parameters.Add(parCarrier);

                parACRegNo = new SqlParameter("@ACRegNo", SqlDbType.VarChar, 10);
                parACRegNo.Value = mvarACRegNo;
                objCommand.Parameters.Add(parACRegNo);

                SqlDataAdapter objDataAdapter = new SqlDataAdapter(objCommand);
                DataSet objDataSet = new DataSet();
                objDataAdapter.Fill(objDataSet, "ListACRegNo"); 
                objDataAdapter.Dispose();

                if (objDataSet != null && objDataSet.Tables.Count > 0 && objDataSet.Tables[0].Rows.Count > 0)
                    return 1;
                else
                    return 0;

            } catch (Exception ex) {
                Console.WriteLine(ex.Message);
                return -1;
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
			// The reader sits outside the try so the finally can close it when an exception skips
			// the Close below.
			SqlDataReader objReader = null;

			try {
				string strSQL = "SELECT * FROM ListACRegNo "
								+ " WHERE ACRegNo = @ACRegNo";
				SqlCommand objCommand;
				SqlParameter parACRegNo ;
				objCommand = new SqlCommand(strSQL, cnnCls);

				parACRegNo = new SqlParameter("@ACRegNo", SqlDbType.VarChar, 10);
				parACRegNo.Value = mvarACRegNo;
				objCommand.Parameters.Add(parACRegNo);

				objReader = objCommand.ExecuteReader();
 
				int numberOfRecord = 0;
				while (objReader.Read()) {

					mvarACRegNo = Convert.ToString(objReader["ACRegNo"]);

					mvarAircraft = Convert.ToString(objReader["Aircraft"]);

					mvarCarrier = Convert.ToString(objReader["Carrier"]);

					// Convert.ToBoolean throws on a NULL Status, which jumps to the outer catch
					// and returns false after that row's ACRegNo, Aircraft and Carrier have
					// already been copied.
					mvarStatus = Convert.ToBoolean(objReader["Status"]);

                    // MTOW and Capacity each have their own empty catch, so a NULL or non-numeric
                    // value leaves that field at its earlier value while the rest of the row still
                    // loads.
                    try
                    {
                        mvarMTOW = Convert.ToInt32(objReader["MTOW"]);
                    }
                    catch { }

                    try
                    {
                        mvarCapacity = Convert.ToInt32(objReader["Capacity"]);
                    }
                    catch { }

					numberOfRecord = numberOfRecord + 1;
				}
				objCommand.Dispose();
				objReader.Close();

				// Returns true if any row matched, with the last row read supplying the fields.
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
				// Status is sent as Bit and MTOW and Capacity as Int straight from the fields, so
				// unless they are set, their starting values false, 0 and 0 are written. A failure
				// is printed, passed to clsListGeneral.WriteErrLogFile and returned as false.
				string strSQL =   "INSERT INTO ListACRegNo(ACRegNo, Aircraft, Carrier, Status, MTOW, Capacity) "
								+ "VALUES(@ACRegNo, @Aircraft, @Carrier, @Status, @MTOW, @Capacity)";
				SqlCommand objCommand;
				SqlParameter parACRegNo ;
				SqlParameter parAircraft ;
				SqlParameter parCarrier ;
				SqlParameter parStatus ;
				SqlParameter parMTOW;
				SqlParameter parCapacity;
				objCommand = new SqlCommand(strSQL, cnnCls);

				parACRegNo = new SqlParameter("@ACRegNo", SqlDbType.VarChar, 10);
				parACRegNo.Value = mvarACRegNo;
				objCommand.Parameters.Add(parACRegNo);

				parAircraft = new SqlParameter("@Aircraft", SqlDbType.VarChar, 10);
				parAircraft.Value = mvarAircraft;
				objCommand.Parameters.Add(parAircraft);

				parCarrier = new SqlParameter("@Carrier", SqlDbType.VarChar, 2);
				parCarrier.Value = mvarCarrier;
				objCommand.Parameters.Add(parCarrier);

				parStatus = new SqlParameter("@Status", SqlDbType.Bit);
				parStatus.Value = mvarStatus;
				objCommand.Parameters.Add(parStatus);

				parMTOW = new SqlParameter("@MTOW", SqlDbType.Int);
				parMTOW.Value = mvarMTOW;
				objCommand.Parameters.Add(parMTOW);

				parCapacity = new SqlParameter("@Capacity", SqlDbType.Int);
				parCapacity.Value = mvarCapacity;
				objCommand.Parameters.Add(parCapacity);

				objCommand.ExecuteNonQuery();

				objCommand.Dispose();
				return true;

			} catch (Exception ex) {
                Console.WriteLine(ex.Message);
                clsListGeneral.WriteErrLogFile(ex.Message);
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
				// Deletes by ACRegNo alone. True is returned even when no row matched, because the
				// affected-row count is ignored.
				string strSQL = "DELETE FROM ListACRegNo "
								+ " WHERE ACRegNo = @ACRegNo";
				SqlCommand objCommand;
				SqlParameter parACRegNo ;
				objCommand = new SqlCommand(strSQL, cnnCls);

				parACRegNo = new SqlParameter("@ACRegNo", SqlDbType.VarChar, 10);
				parACRegNo.Value = mvarACRegNo;
				objCommand.Parameters.Add(parACRegNo);

				objCommand.ExecuteNonQuery();
				objCommand.Dispose();
 
				return true;

			} catch (Exception ex) {
                Console.WriteLine(ex.Message);
                clsListGeneral.WriteErrLogFile(ex.Message);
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
				// Every non-key column is overwritten from the fields, so on a fresh object Status
				// would be written as false and MTOW and Capacity as 0. Load the row with GetByKey
				// or set every property first.
				string strSQL =   "UPDATE ListACRegNo SET "
								+ " Aircraft = @Aircraft, "
								+ " Carrier = @Carrier,"
								+ " Status = @Status, "
								+ " MTOW = @MTOW, "
								+ " Capacity = @Capacity"
								+ " WHERE ACRegNo = @ACRegNo";
				SqlCommand objCommand;
				SqlParameter parAircraft ;
				SqlParameter parCarrier ;
				SqlParameter parACRegNo ;
				SqlParameter parStatus ;
				SqlParameter parMTOW;
				SqlParameter parCapacity;
				objCommand = new SqlCommand(strSQL, cnnCls);

				parAircraft = new SqlParameter("@Aircraft", SqlDbType.VarChar, 10);
				parAircraft.Value = mvarAircraft;
				objCommand.Parameters.Add(parAircraft);

				parCarrier = new SqlParameter("@Carrier", SqlDbType.VarChar, 2);
				parCarrier.Value = mvarCarrier;
				objCommand.Parameters.Add(parCarrier);

				parACRegNo = new SqlParameter("@ACRegNo", SqlDbType.VarChar, 10);
				parACRegNo.Value = mvarACRegNo;
				objCommand.Parameters.Add(parACRegNo);

				parStatus = new SqlParameter("@Status", SqlDbType.Bit);
				parStatus.Value = mvarStatus;
				objCommand.Parameters.Add(parStatus);

				parMTOW = new SqlParameter("@MTOW", SqlDbType.Int);
				parMTOW.Value = mvarMTOW;
				objCommand.Parameters.Add(parMTOW);

				parCapacity = new SqlParameter("@Capacity", SqlDbType.Int);
				parCapacity.Value = mvarCapacity;
				objCommand.Parameters.Add(parCapacity);

				objCommand.ExecuteNonQuery();

				return true;

			} catch (Exception ex) {
                Console.WriteLine(ex.Message);
                clsListGeneral.WriteErrLogFile(ex.Message);
                return false;
			}
		}

		// **********************  ResetAll ********************** 
		/// <summary>
		///  Clear object value. 
		/// </summary>
		public void ResetAll() {
			// Clears the strings to empty, zeroes MTOW and Capacity and sets Status to true, so an
			// Add right after ResetAll writes a Status of 1.
			mvarACRegNo = String.Empty;
			mvarAircraft = String.Empty;
			mvarCarrier = String.Empty;
			mvarStatus = true;
			mvarMTOW = 0;
			mvarCapacity = 0;
 
		}
	}
}

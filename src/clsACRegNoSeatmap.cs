/*
 * Maps rows of the ACRegNoSeatmap table, which pairs a registration (ACRegNo) with a seatmap, onto
 * one object whose four string fields serve as both query keys and results. Callers set cnnCls and
 * the key properties, then call a method. GetBySeatmap and GetByACRegNo fill a new DataSet,
 * GetByKey copies a matched row back into the fields, and Add, Update and Delete send the fields
 * as parameters. Every method catches its own exceptions, prints the message to the console and
 * reports failure by returning null or false instead of throwing.
 */
using System;
using System.Data.SqlClient;
using System.Data;
 
namespace ListDll
{
	// Imported ACRegNoSeatmap Table 
	public class clsACRegNoSeatmap {
 
		/// <summary>
		/// Every method uses this connection. GetByKey, Add, Update and Delete call ExecuteReader
		/// or ExecuteNonQuery, which need it already open; the adapter-based queries open and close
		/// it themselves when it is closed.
		/// </summary>
		public SqlConnection cnnCls;
 
		/// <summary>
		/// These fields start as null after construction. A parameter whose Value is null is not
		/// sent, so SQL Server rejects the command until the property or ResetAll gives the field a
		/// value.
		/// </summary>
		private string mvarACRegNo;
		private string mvarSeatmap;
		private string mvarUserId;
		private string mvarStatus;
        public clsACRegNoSeatmap()
        {
        }
 
        public string ACRegNo {
			get { return mvarACRegNo; }
			set { mvarACRegNo = value ; }
		}

        public string Seatmap {
			get { return mvarSeatmap; }
			set { mvarSeatmap = value ; }
		}

        public string UserId {
			get { return mvarUserId; }
			set { mvarUserId = value ; }
		}

        public string Status {
			get { return mvarStatus; }
			set { mvarStatus = value ; }
		}
 
		// **********************  GetBySeatmap  ********************** 
		/// <summary>
		///  Pass data into dataset 
		/// </summary>
		/// <returns>
		/// DataSet
		/// </returns>
		public DataSet GetBySeatmap(string strCarrier) {
			try {
				// Rows come back only when Seatmap equals the Seatmap property, Status is not
				// 'XX', and the registration is listed under strCarrier in ListAcRegNo. A null
				// strCarrier is sent as an empty string, so it matches only registrations whose
				// carrier is blank.
				string strSQL =   "SELECT * FROM ACRegNoSeatmap "
								+ " WHERE Seatmap = @Seatmap"
								+ " AND Status <> 'XX' "
								+ " AND AcRegNo in (SELECT AcRegNo From ListAcRegNo WHERE Carrier = @Carrier)";
				SqlCommand objCommand;
				SqlParameter parSeatmap ;
				SqlParameter parCarrier ;
				objCommand = new SqlCommand(strSQL, cnnCls);
				parSeatmap = new SqlParameter("@Seatmap", SqlDbType.VarChar, 20);
				parSeatmap.Value = mvarSeatmap;
				objCommand.Parameters.Add(parSeatmap);

				parCarrier = new SqlParameter("@Carrier", SqlDbType.VarChar);
				parCarrier.Value = strCarrier ?? String.Empty;
				objCommand.Parameters.Add(parCarrier);

				// Any failure lands in the catch, so callers must check for null and not only for
				// an empty DataSet.
				SqlDataAdapter objDataAdapter = new SqlDataAdapter(objCommand);
				DataSet objDataSet = new DataSet();
				objDataAdapter.Fill(objDataSet, "ACRegNoSeatmap"); 
				objDataAdapter.Dispose();
 
				return objDataSet;

			} catch (Exception ex) {
                Console.WriteLine(ex.Message);
                return null;
			}
		}

        public DataSet GetByACRegNo()
        {
            try
            {
                // The first SELECT adds one all-blank row to the SeatmapDefine rows linked to the
                // ACRegNo property, so a successful result is never empty. UNION ALL needs the
                // same column count on both sides, so SeatmapDefine must keep exactly the six
                // columns listed there.
                string strSQL =
                    "SELECT '' Seatmap, '' Aircraft, '' Carrier, '' Config, '' Limit, '' Define "
                    + " UNION ALL "
                    + " SELECT a.* FROM SeatmapDefine a, ACRegNoSeatmap b"
                    + " WHERE a.Seatmap = b.Seatmap "
                    + " AND b.ACRegNo = @ACRegNo ";
                SqlCommand objCommand;
                SqlParameter parACRegNo;
                objCommand = new SqlCommand(strSQL, cnnCls);
                parACRegNo = new SqlParameter("@ACRegNo", SqlDbType.VarChar, 10);
                parACRegNo.Value = mvarACRegNo;
                objCommand.Parameters.Add(parACRegNo);

                SqlDataAdapter objDataAdapter = new SqlDataAdapter(objCommand);
                DataSet objDataSet = new DataSet();
                objDataAdapter.Fill(objDataSet, "Seatmaps");
                objDataAdapter.Dispose();

                return objDataSet;

            }
            catch (Exception ex)
            {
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
			// The reader is declared outside the try so the finally block can close it even when
			// ExecuteReader or a column read throws.
			SqlDataReader objReader = null;

			try {
                string strSQL =   "SELECT * FROM ACRegNoSeatmap "
								+ " WHERE ACRegNo = @ACRegNo"
								+ " AND Seatmap = @Seatmap";
				SqlCommand objCommand;
				SqlParameter parACRegNo ;
				SqlParameter parSeatmap ;
				objCommand = new SqlCommand(strSQL, cnnCls);

				parACRegNo = new SqlParameter("@ACRegNo", SqlDbType.VarChar, 10);
				parACRegNo.Value = mvarACRegNo;
				objCommand.Parameters.Add(parACRegNo);

				parSeatmap = new SqlParameter("@Seatmap", SqlDbType.VarChar, 20);
				parSeatmap.Value = mvarSeatmap;
				objCommand.Parameters.Add(parSeatmap);

				objReader = objCommand.ExecuteReader();
 
				int numberOfRecord = 0;
				// Each matching row overwrites all four fields, so with several matches the last
				// row read wins. Convert.ToString turns a database NULL into an empty string.
				while (objReader.Read()) {

					mvarACRegNo = Convert.ToString(objReader["ACRegNo"]);

					mvarSeatmap = Convert.ToString(objReader["Seatmap"]);

					mvarUserId = Convert.ToString(objReader["UserId"]);

					mvarStatus = Convert.ToString(objReader["Status"]);

					numberOfRecord = numberOfRecord + 1;
				}
				objCommand.Dispose();
				objReader.Close();
 
				// Returns true when at least one row matched. With none, the fields keep the
				// values they had before the call.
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
                // Returns true once the INSERT runs without an exception. Any SqlException, such
                // as one raised for a null field or a closed connection, is printed and yields
                // false.
                string strSQL =   "INSERT INTO ACRegNoSeatmap(ACRegNo, Seatmap, UserId, Status) "
								+ "VALUES(@ACRegNo, @Seatmap, @UserId, @Status)";
				SqlCommand objCommand;
                SqlParameter parACRegNo ;
                SqlParameter parSeatmap ;
                SqlParameter parUserId ;
                SqlParameter parStatus ;
                objCommand = new SqlCommand(strSQL, cnnCls);

                parACRegNo = new SqlParameter("@ACRegNo", SqlDbType.VarChar, 10);
				parACRegNo.Value = mvarACRegNo;
				objCommand.Parameters.Add(parACRegNo);

                parSeatmap = new SqlParameter("@Seatmap", SqlDbType.VarChar, 20);
				parSeatmap.Value = mvarSeatmap;
				objCommand.Parameters.Add(parSeatmap);

                parUserId = new SqlParameter("@UserId", SqlDbType.VarChar, 20);
				parUserId.Value = mvarUserId;
				objCommand.Parameters.Add(parUserId);

                parStatus = new SqlParameter("@Status", SqlDbType.VarChar, 2);
				parStatus.Value = mvarStatus;
				objCommand.Parameters.Add(parStatus);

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
                // The row count from ExecuteNonQuery is ignored, so true is returned even when no
                // row had this ACRegNo and Seatmap.
                string strSQL = "DELETE FROM ACRegNoSeatmap "
                                + " WHERE ACRegNo = @ACRegNo"
                                + " AND Seatmap = @Seatmap";
				SqlCommand objCommand;
                SqlParameter parACRegNo;
                SqlParameter parSeatmap;
                objCommand = new SqlCommand(strSQL, cnnCls);

                parACRegNo = new SqlParameter("@ACRegNo", SqlDbType.VarChar, 10);
				parACRegNo.Value = mvarACRegNo;
				objCommand.Parameters.Add(parACRegNo);

                parSeatmap = new SqlParameter("@Seatmap", SqlDbType.VarChar, 20);
				parSeatmap.Value = mvarSeatmap;
				objCommand.Parameters.Add(parSeatmap);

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
                // Only UserId and Status change, because ACRegNo and Seatmap form the WHERE key;
                // giving a registration another seatmap takes Delete followed by Add. Zero matched
                // rows still returns true.
                string strSQL =   "UPDATE ACRegNoSeatmap SET "
								+ " UserId = @UserId, "
								+ " Status = @Status"

								+ " WHERE ACRegNo = @ACRegNo"
								+ " AND Seatmap = @Seatmap";
				SqlCommand objCommand;
				SqlParameter parUserId ;
                SqlParameter parStatus;
                SqlParameter parACRegNo;
                SqlParameter parSeatmap;
                objCommand = new SqlCommand(strSQL, cnnCls);

				parUserId = new SqlParameter("@UserId", SqlDbType.VarChar, 20);
				parUserId.Value = mvarUserId;
				objCommand.Parameters.Add(parUserId);

				parStatus = new SqlParameter("@Status", SqlDbType.VarChar, 2);
				parStatus.Value = mvarStatus;
				objCommand.Parameters.Add(parStatus);

				parACRegNo = new SqlParameter("@ACRegNo", SqlDbType.VarChar, 10);
				parACRegNo.Value = mvarACRegNo;
				objCommand.Parameters.Add(parACRegNo);

				parSeatmap = new SqlParameter("@Seatmap", SqlDbType.VarChar, 20);
				parSeatmap.Value = mvarSeatmap;
				objCommand.Parameters.Add(parSeatmap);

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
			// Sets empty strings rather than null, so afterwards every command can send its
			// parameters; GetByKey would then look for a row with blank keys.
			mvarACRegNo = String.Empty;
			mvarSeatmap = String.Empty;
			mvarUserId = String.Empty;
			mvarStatus = String.Empty;
 
		}
	}
}

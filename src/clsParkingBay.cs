using System;
using System.Data;
using System.Data.SqlClient;


namespace ListDll 
{
	/// <summary>
	/// Database access methods for Parking Bay.
	/// </summary>
	public class clsParkingBay 
	{
        /// <summary>
        /// Constructor of the Parking Bay class
        /// </summary>
		public clsParkingBay()
		{
			
		}

        /// <summary>
        /// Database connection
        /// </summary>
        public SqlConnection cnnCls;

        /// <summary>
        /// Holds the value of the ParkingBay attribute
        /// </summary>
        private string mvarParkingBay;

        /// <summary>
        /// Holds the value of the PBB attribute
        /// </summary>
        private bool mvarPBB;

        /// <summary>
        /// Holds the value of the Closed attribute
        /// </summary>
        private bool mvarClosed;

        /// <summary>
        /// Holds the value of the Group attribute
        /// </summary>
        private string mvarGroup = string.Empty;

        /// <summary>
        /// Holds the value of the Wide attribute
        /// </summary>
        private int mvarWide;

        /// <summary>
        /// Holds the value of the Length attribute
        /// </summary>
        private int mvarLength;

        /// <summary>
        /// Holds the value of the CheckNext attribute
        /// </summary>
        private bool mvarCheckNext;

        /// <summary>
        /// Holds the value of the NextBay attribute
        /// </summary>
        private string mvarNextBay = string.Empty;

        /// <summary>
        /// Holds the value of the PriorityOrder attribute
        /// </summary>
        private int mvarPriorityOrder;

        /// <summary>
        /// Holds the value of the ReservedFrom attribute
        /// </summary>
        private string mvarReservedFrom = string.Empty;

        /// <summary>
        /// Holds the value of the ReservedTo attribute
        /// </summary>
        private string mvarReservedTo = string.Empty;

        /// <summary>
        /// Holds the value of the FlightType attribute
        /// </summary>
        private string mvarFlightType = string.Empty;
        
        // Getters and Setters
		public string ParkingBay
		{
			get
			{
				return mvarParkingBay;
			}
			set
			{
				mvarParkingBay = value;
			}
		}
        public bool PBB
        {
            get
            {
                return mvarPBB;
            }
            set
            {
                mvarPBB = value;
            }
        }
        public bool Closed
        {
            get
            {
                return mvarClosed;
            }
            set
            {
                mvarClosed = value;
            }
        }
        public string Group
        {
            get
            {
                return mvarGroup;
            }
            set
            {
                mvarGroup = value;
            }
        }
        public int Wide
        {
            get
            {
                return mvarWide;
            }
            set
            {
                mvarWide = value;
            }
        }
        public int Length
        {
            get
            {
                return mvarLength;
            }
            set
            {
                mvarLength = value;
            }
        }
        public bool CheckNext
        {
            get
            {
                return mvarCheckNext;
            }
            set
            {
                mvarCheckNext = value;
            }
        }
        public string NextBay
        {
            get
            {
                return mvarNextBay;
            }
            set
            {
                mvarNextBay = value;
            }
        }
        public int PriorityOrder
        {
            get
            {
                return mvarPriorityOrder;
            }
            set
            {
                mvarPriorityOrder = value;
            }
        }
        public string ReservedFrom
        {
            get
            {
                return mvarReservedFrom;
            }
            set
            {
                mvarReservedFrom = value;
            }
        }
        public string ReservedTo
        {
            get
            {
                return mvarReservedTo;
            }
            set
            {
                mvarReservedTo = value;
            }
        }
        public string FlightType
        {
            get
            {
                return mvarFlightType;
            }
            set
            {
                mvarFlightType = value;
            }
        }

        /// <summary>
        /// Returns all parking bay as a DataSet.
        /// </summary>
        /// <returns>DataSet</returns>
		public DataSet GetAll()
		{
			try
			{
                // The stored procedure's own column list decides the shape of the "ParkingBay"
                // table. Fill opens a closed connection and closes it again, so cnnCls only needs
                // to be constructed, not open.
                string strSql = "Sel_ParkingBay";

                SqlCommand cmdTmp = new SqlCommand(strSql, cnnCls);
                cmdTmp.CommandType = CommandType.StoredProcedure;

                SqlDataAdapter da = new SqlDataAdapter(cmdTmp);
				DataSet ds = new DataSet();

				// The table is named "ParkingBay", so callers can index ds.Tables["ParkingBay"] as
				// well as Tables[0].
				da.Fill(ds, "ParkingBay");
                da.Dispose();

				return ds;
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
				// Any failure, including an unset cnnCls, comes back as null rather than an
				// exception, so callers must check for null before use.
				return null;
			}
		}

        /// <summary>
        /// Retreives the matching row based on the value of the key.
        /// </summary>
        /// <returns>True: There is at least one record with the specified key.
        /// False: No record found with the specified key.</returns>
		public bool GetByKey()
		{
			// Declared outside the try so the finally block can close the reader on both the
			// success and the failure path.
			SqlDataReader dr = null;
			
			try
			{
                string strSql = "Sel_ParkingBayByKey";
                SqlCommand cmdTmp = new SqlCommand(strSql, cnnCls);
                cmdTmp.CommandType = CommandType.StoredProcedure;

                // ExecuteReader needs an open connection, unlike the adapter calls. The connection
                // is left open afterwards, which Add, Delete and Update rely on when called next.
                if (cnnCls.State == ConnectionState.Closed)
                    cnnCls.Open();

                SqlParameter objParam;

                // Only the key is sent. A key longer than 5 characters is cut to 5 before it
                // reaches the database, which can match a different bay.
                objParam = new SqlParameter("@ParkingBay", SqlDbType.VarChar, 5);
                objParam.Value = mvarParkingBay;
                cmdTmp.Parameters.Add(objParam);
                
                dr = cmdTmp.ExecuteReader();

                int intRecordCount = 0;

                // If the procedure returns more than one row, the fields end up holding the last
                // row read. The count still reports success.
                while (dr.Read())
                {
                    // Convert.ToString turns a database NULL into an empty string, so string
                    // fields are never null after a successful read.
                    mvarParkingBay = Convert.ToString(dr["ParkingBay"]);
                    // Convert.ToBoolean and Convert.ToInt32 throw on a database NULL. A NULL in
                    // any bit or int column makes the whole call return false, with the earlier
                    // fields already overwritten.
                    mvarPBB = Convert.ToBoolean(dr["PBB"]);
                    mvarClosed = Convert.ToBoolean(dr["Closed"]);
                    mvarGroup = Convert.ToString(dr["Group"]);
                    mvarWide = Convert.ToInt32(dr["Wide"]);
                    mvarLength = Convert.ToInt32(dr["Length"]);
                    mvarCheckNext = Convert.ToBoolean(dr["CheckNext"]);
                    mvarNextBay = Convert.ToString(dr["NextBay"]);
                    mvarPriorityOrder = Convert.ToInt32(dr["PriorityOrder"]);
                    mvarReservedFrom = Convert.ToString(dr["ReservedFrom"]);
                    mvarReservedTo = Convert.ToString(dr["ReservedTo"]);
                    mvarFlightType = Convert.ToString(dr["FlightType"]);

                    intRecordCount += 1;
                }

                cmdTmp.Dispose();
				dr.Close();
				// False means either no row matched or the read failed. The two cases are not told
				// apart.
				return intRecordCount > 0;
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
				// The exception text goes only to the console, so a Windows Forms caller sees just
				// the false result.
				return false;
			}
            finally
            {
                // Closing an already closed reader is allowed, so the second Close after the
                // success path does no harm.
                if (dr != null)
                    dr.Close();
            }
		}

        /// <summary>
        /// Inserts a new row to the table.
        /// </summary>
        /// <returns>True: The record is successfully inserted.
        /// False: Unknown errors were encountered while inserting the record.</returns>
		public bool Add()
		{
			// Add, Delete and Update call ExecuteNonQuery, which throws on a closed connection.
			// cnnCls must already be open, for example by an earlier GetByKey.
			try
			{
                string strSql = "Ins_ParkingBay";

                SqlCommand cmdTmp = new SqlCommand(strSql, cnnCls);
                cmdTmp.CommandType = CommandType.StoredProcedure;
                SqlParameter objParam;

                // VarChar sizes here match the sizes used in Update and GetByKey. Values longer
                // than a size are cut to that length when sent, such as a 7 character bay name
                // becoming 5.
                objParam = new SqlParameter("@ParkingBay", SqlDbType.VarChar, 5);
                // A null string Value makes SqlClient treat the parameter as not supplied, so
                // ParkingBay must be set. The other strings start empty, as after ResetAll.
                objParam.Value = mvarParkingBay;
                cmdTmp.Parameters.Add(objParam);

                objParam = new SqlParameter("@PBB", SqlDbType.Bit);
                objParam.Value = mvarPBB;
                cmdTmp.Parameters.Add(objParam);

                objParam = new SqlParameter("@Closed", SqlDbType.Bit);
                objParam.Value = mvarClosed;
                cmdTmp.Parameters.Add(objParam);

                objParam = new SqlParameter("@Group", SqlDbType.VarChar, 10);
                objParam.Value = mvarGroup;
                cmdTmp.Parameters.Add(objParam);

                objParam = new SqlParameter("@Wide", SqlDbType.Int);
                objParam.Value = mvarWide;
                cmdTmp.Parameters.Add(objParam);

                objParam = new SqlParameter("@Length", SqlDbType.Int);
                objParam.Value = mvarLength;
                cmdTmp.Parameters.Add(objParam);

                objParam = new SqlParameter("@CheckNext", SqlDbType.Bit);
                objParam.Value = mvarCheckNext;
                cmdTmp.Parameters.Add(objParam);

                objParam = new SqlParameter("@NextBay", SqlDbType.VarChar, 5);
                objParam.Value = mvarNextBay;
                cmdTmp.Parameters.Add(objParam);

                objParam = new SqlParameter("@PriorityOrder", SqlDbType.Int);
                objParam.Value = mvarPriorityOrder;
                cmdTmp.Parameters.Add(objParam);

                objParam = new SqlParameter("@ReservedFrom", SqlDbType.VarChar, 5);
                objParam.Value = mvarReservedFrom;
                cmdTmp.Parameters.Add(objParam);

                objParam = new SqlParameter("@ReservedTo", SqlDbType.VarChar, 5);
                objParam.Value = mvarReservedTo;
                cmdTmp.Parameters.Add(objParam);

                objParam = new SqlParameter("@FlightType", SqlDbType.VarChar, 3);
                objParam.Value = mvarFlightType;
                cmdTmp.Parameters.Add(objParam);
                
				// True only means the procedure ran without an exception. Duplicate keys or
				// constraint errors surface as exceptions and return false.
				cmdTmp.ExecuteNonQuery();
                cmdTmp.Dispose();
				return true;
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
				return false;
			}
		}

        /// <summary>
        /// Deletes a row from the table by the value of the key.
        /// </summary>
        /// <returns>True: The record is successfully deleted.
        /// False: Unknown errors is encountered while updating the record.</returns>
		public bool Delete()
		{
			try
			{
                string strSql = "Del_ParkingBay";

                SqlCommand cmdTmp = new SqlCommand(strSql, cnnCls);
                cmdTmp.CommandType = CommandType.StoredProcedure;
                SqlParameter objParam;

                // Only the key is read from the object. All other fields are ignored for a delete.
                objParam = new SqlParameter("@ParkingBay", SqlDbType.VarChar, 5);
                objParam.Value = mvarParkingBay;
                cmdTmp.Parameters.Add(objParam);

				cmdTmp.ExecuteNonQuery();
                cmdTmp.Dispose();
				// A key that matches no row still returns true, because the affected row count is
				// not checked.
				return true;
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
				return false;
			}
		}

        /// <summary>
        /// Modifies the values of the non-key columns.
        /// </summary>
        /// <returns>True: The record is successfully modified.
        /// False: Unknown errors were encountered while modifying the record</returns>
		public bool Update()
		{
			try
			{
                // Parameters of a stored procedure bind by name, so @ParkingBay being added last
                // does not affect which row is changed.
                string strSql = "Upd_ParkingBay";

                SqlCommand cmdTmp = new SqlCommand(strSql, cnnCls);
                cmdTmp.CommandType = CommandType.StoredProcedure;
                SqlParameter objParam;

                objParam = new SqlParameter("@PBB", SqlDbType.Bit);
                objParam.Value = mvarPBB;
                cmdTmp.Parameters.Add(objParam);
                
                objParam = new SqlParameter("@Closed", SqlDbType.Bit);
                objParam.Value = mvarClosed;
                cmdTmp.Parameters.Add(objParam);

                objParam = new SqlParameter("@Group", SqlDbType.VarChar, 10);
                objParam.Value = mvarGroup;
                cmdTmp.Parameters.Add(objParam);

                objParam = new SqlParameter("@Wide", SqlDbType.Int);
                objParam.Value = mvarWide;
                cmdTmp.Parameters.Add(objParam);

                objParam = new SqlParameter("@Length", SqlDbType.Int);
                objParam.Value = mvarLength;
                cmdTmp.Parameters.Add(objParam);

                objParam = new SqlParameter("@CheckNext", SqlDbType.Bit);
                objParam.Value = mvarCheckNext;
                cmdTmp.Parameters.Add(objParam);

                objParam = new SqlParameter("@NextBay", SqlDbType.VarChar, 5);
                objParam.Value = mvarNextBay;
                cmdTmp.Parameters.Add(objParam);

                objParam = new SqlParameter("@PriorityOrder", SqlDbType.Int);
                objParam.Value = mvarPriorityOrder;
                cmdTmp.Parameters.Add(objParam);

                objParam = new SqlParameter("@ReservedFrom", SqlDbType.VarChar, 5);
                objParam.Value = mvarReservedFrom;
                cmdTmp.Parameters.Add(objParam);

                objParam = new SqlParameter("@ReservedTo", SqlDbType.VarChar, 5);
                objParam.Value = mvarReservedTo;
                cmdTmp.Parameters.Add(objParam);

                objParam = new SqlParameter("@FlightType", SqlDbType.VarChar, 3);
                objParam.Value = mvarFlightType;
                cmdTmp.Parameters.Add(objParam);

                objParam = new SqlParameter("@ParkingBay", SqlDbType.VarChar, 5);
                objParam.Value = mvarParkingBay;
                cmdTmp.Parameters.Add(objParam);

				cmdTmp.ExecuteNonQuery();
				// As with Delete, true does not prove a row existed for the key.
				return true;
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
				return false;
			}
		}

        /// <summary>
        /// Sets all attributes (class-level variables) to Null.
        /// </summary>
        public void ResetAll()
        {
            // Strings are reset to empty rather than null, so a following Add or Update sends
            // every parameter.
            mvarParkingBay = string.Empty;
            mvarPBB = false;
            mvarClosed = false;
            mvarGroup = string.Empty;
            mvarWide = 0;
            mvarLength = 0;
            mvarCheckNext = false;
            mvarNextBay = string.Empty;
            mvarPriorityOrder = 0;
            mvarReservedFrom = string.Empty;
            mvarReservedTo = string.Empty;
            mvarFlightType = string.Empty;
        }

        /// <summary>
        /// Generate Parking Bay Allocation.
        /// </summary>
        /// <returns>Dataset: All parking bay allocation on tha day.</returns>
        public DataSet AllocateParkingBay(DateTime date, string baseStation)
        {
            // The allocation is computed by the database for one day and one base station. This
            // method only passes the inputs and returns the result sets.
            try
            {
                DataSet dsTmp = new DataSet();
                SqlCommand cmdTmp = new SqlCommand("Gen_ParkingBay", cnnCls);
                cmdTmp.CommandType = CommandType.StoredProcedure;

                SqlParameter objParam;
                objParam = new SqlParameter("@Date", SqlDbType.DateTime);
                objParam.Value = date;
                cmdTmp.Parameters.Add(objParam);

                // The base station is cut to 3 characters when sent.
                objParam = new SqlParameter("@BaseStation", SqlDbType.VarChar, 3);
                objParam.Value = baseStation;
                cmdTmp.Parameters.Add(objParam);

                SqlDataAdapter da = new SqlDataAdapter(cmdTmp);
                // Fill without a table name names the result sets "Table", "Table1" and so on, in
                // the order the procedure returns them.
                da.Fill(dsTmp);
                da.Dispose();

                return dsTmp;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                // Null signals failure. An empty DataSet or empty tables mean the procedure ran
                // but returned nothing.
                return null;
            }
        }		
	}
}

using System;
using System.Data;
using System.Data.SqlClient;

namespace ListDll 
{
	/// <summary>
	/// Database access methods for Service.
	/// </summary>
	public class clsService 
	{
        /// <summary>
        /// Constructor of the Service class
        /// </summary>
		public clsService()
		{
			
		}

        /// <summary>
        /// Database connection
        /// </summary>
        public SqlConnection cnnCls;

        /// <summary>
        /// Holds the value of the ServiceId attribute
        /// </summary>
        private int mvarServiceId;

        /// <summary>
        /// Holds the value of the ServiceCode attribute
        /// </summary>
        private string mvarServiceCode = string.Empty;

        /// <summary>
        /// Holds the value of the ServiceName attribute
        /// </summary>
        private string mvarServiceName = string.Empty;

        /// <summary>
        /// Holds the value of the Capacity attribute
        /// </summary>
        private string mvarCapacity = string.Empty;

        /// <summary>
        /// Holds the value of the ServiceKind attribute
        /// </summary>
        private string mvarServiceKind = string.Empty;

        /// <summary>
        /// Holds the value of the ShowInSMIS attribute
        /// </summary>
        private bool mvarShowInSMIS;

        /// <summary>
        /// Holds the value of the Unit attribute
        /// </summary>
        private string mvarUnit = string.Empty;

        /// <summary>
        /// Holds the value of the Price attribute
        /// </summary>
        private decimal mvarPrice;

        /// <summary>
        /// Holds the value of the Remarks attribute
        /// </summary>
        private string mvarRemarks = string.Empty;
        
        // Getters and Setters
		public int ServiceId
		{
			get
			{
				return mvarServiceId;
			}
			set
			{
				mvarServiceId = value;
			}
		}
        public string ServiceCode
        {
            get
            {
                return mvarServiceCode;
            }
            set
            {
                mvarServiceCode = value;
            }
        }
        public string ServiceName
        {
            get
            {
                return mvarServiceName;
            }
            set
            {
                mvarServiceName = value;
            }
        }
        public string Capacity
        {
            get
            {
                return mvarCapacity;
            }
            set
            {
                mvarCapacity = value;
            }
        }
        public string ServiceKind
        {
            get
            {
                return mvarServiceKind;
            }
            set
            {
                mvarServiceKind = value;
            }
        }
        public bool ShowInSMIS
        {
            get
            {
                return mvarShowInSMIS;
            }
            set
            {
                mvarShowInSMIS = value;
            }
        }
        public string Unit
        {
            get
            {
                return mvarUnit;
            }
            set
            {
                mvarUnit = value;
            }
        }
        public decimal Price
        {
            get
            {
                return mvarPrice;
            }
            set
            {
                mvarPrice = value;
            }
        }
        public string Remarks
        {
            get
            {
                return mvarRemarks;
            }
            set
            {
                mvarRemarks = value;
            }
        }

        /// <summary>
        /// Returns all service as a DataSet.
        /// </summary>
        /// <returns>DataSet</returns>
		public DataSet GetAll()
		{
			try
			{
                // Rows come sorted by ServiceName into a table named "Service". The adapter opens
                // and closes cnnCls itself.
                string strSql = "SELECT * FROM Service Order by ServiceName";

                SqlDataAdapter da = new SqlDataAdapter(strSql, cnnCls);
				DataSet ds = new DataSet();

				da.Fill(ds, "Service");
                da.Dispose();

				return ds;
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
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
			SqlDataReader dr = null;
			
			try
			{
                // The query selects by ServiceId, so at most one row is expected when ServiceId is
                // unique.
                string strSql = "SELECT * FROM Service WHERE ServiceId = @ServiceId";

                SqlCommand cmdTmp = new SqlCommand(strSql, cnnCls);
                SqlParameter objParam;

                objParam = new SqlParameter("@ServiceId", SqlDbType.Int);
                // Only ServiceId is read from the object. Set it before calling.
                objParam.Value = mvarServiceId;
                cmdTmp.Parameters.Add(objParam);
                
                // This reader call does not open the connection, so cnnCls must already be open or
                // the call returns false.
                dr = cmdTmp.ExecuteReader();

                int intRecordCount = 0;

                while (dr.Read())
                {
                    // Every field is overwritten from the row. A later Update writes back what was
                    // read plus any changes made since.
                    mvarServiceId = Convert.ToInt32(dr["ServiceId"]);
                    mvarServiceCode = Convert.ToString(dr["ServiceCode"]);
                    mvarServiceName = Convert.ToString(dr["ServiceName"]);
                    mvarCapacity = Convert.ToString(dr["Capacity"]);
                    mvarServiceKind = Convert.ToString(dr["ServiceKind"]);
                    // A NULL in ShowInSMIS or Price throws, and the method returns false with the
                    // earlier fields already replaced.
                    mvarShowInSMIS = Convert.ToBoolean(dr["ShowInSMIS"]);
                    mvarUnit = Convert.ToString(dr["Unit"]);
                    mvarPrice = Convert.ToDecimal(dr["Price"]);
                    mvarRemarks = Convert.ToString(dr["Remarks"]);

                    intRecordCount += 1;
                }

                cmdTmp.Dispose();
				dr.Close();
				// False covers both "not found" and "read failed".
				return intRecordCount > 0;
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
				return false;
			}
            finally
            {
                if (dr != null)
                    dr.Close();
            }
		}

        /// <summary>
        /// Returns the services of the current service kind as a DataSet.
        /// </summary>
        /// <returns>DataSet</returns>
        public DataSet GetByKind()
        {
            // Unlike the other methods of this class, this one runs a stored procedure.
            try
            {
                SqlCommand cmdTmp = new SqlCommand("Sel_ServiceByKind", cnnCls);
                cmdTmp.CommandType = CommandType.StoredProcedure;

                SqlParameter objParam;

                // Filters by the ServiceKind field. Set it before calling. Values over 20
                // characters are cut when sent.
                objParam = new SqlParameter("@ServiceKind", SqlDbType.VarChar, 20);
                objParam.Value = mvarServiceKind;
                cmdTmp.Parameters.Add(objParam);

                SqlDataAdapter da = new SqlDataAdapter(cmdTmp);
                DataSet ds = new DataSet();
                // The table is named "Service", matching GetAll, so the same binding code can use
                // either result.
                da.Fill(ds, "Service");

                da.Dispose();

                return ds;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                // Null means failure. A kind with no services gives an empty table instead.
                return null;
            }
        }

        /// <summary>
        /// Inserts a new row to the table.
        /// </summary>
        /// <returns>True: The record is successfully inserted.
        /// False: Unknown errors were encountered while inserting the record.</returns>
		public bool Add()
		{
			try
			{
                // ServiceId is supplied by the caller, not generated here. Inserting an id that
                // already exists fails and returns false when the column is unique.
                string strSql = "INSERT INTO Service(ServiceId, ServiceCode, ServiceName, Capacity, ServiceKind, ShowInSMIS, Unit, Price, Remarks) VALUES(@ServiceId, @ServiceCode, @ServiceName, @Capacity, @ServiceKind, @ShowInSMIS, @Unit, @Price, @Remarks)";

                // ExecuteNonQuery requires cnnCls to be open already.
                SqlCommand cmdTmp = new SqlCommand(strSql, cnnCls);
                SqlParameter objParam;

                objParam = new SqlParameter("@ServiceId", SqlDbType.Int);
                objParam.Value = mvarServiceId;
                cmdTmp.Parameters.Add(objParam);

                objParam = new SqlParameter("@ServiceCode", SqlDbType.VarChar, 10);
                objParam.Value = mvarServiceCode;
                cmdTmp.Parameters.Add(objParam);

                objParam = new SqlParameter("@ServiceName", SqlDbType.VarChar, 50);
                objParam.Value = mvarServiceName;
                cmdTmp.Parameters.Add(objParam);

                objParam = new SqlParameter("@Capacity", SqlDbType.VarChar, 50);
                objParam.Value = mvarCapacity;
                cmdTmp.Parameters.Add(objParam);

                objParam = new SqlParameter("@ServiceKind", SqlDbType.VarChar, 20);
                objParam.Value = mvarServiceKind;
                cmdTmp.Parameters.Add(objParam);

                objParam = new SqlParameter("@ShowInSMIS", SqlDbType.Bit);
                objParam.Value = mvarShowInSMIS;
                cmdTmp.Parameters.Add(objParam);

                objParam = new SqlParameter("@Unit", SqlDbType.VarChar, 10);
                objParam.Value = mvarUnit;
                cmdTmp.Parameters.Add(objParam);

                // No precision or scale is given, so these come from the decimal value being sent.
                objParam = new SqlParameter("@Price", SqlDbType.Decimal);
                objParam.Value = mvarPrice;
                cmdTmp.Parameters.Add(objParam);

                objParam = new SqlParameter("@Remarks", SqlDbType.VarChar, 100);
                objParam.Value = mvarRemarks;
                cmdTmp.Parameters.Add(objParam);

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
                // An id with no matching row still returns true.
                string strSql = "DELETE FROM Service WHERE ServiceId = @ServiceId";

                SqlCommand cmdTmp = new SqlCommand(strSql, cnnCls);
                SqlParameter objParam;

                objParam = new SqlParameter("@ServiceId", SqlDbType.Int);
                objParam.Value = mvarServiceId;
                cmdTmp.Parameters.Add(objParam);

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
        /// Modifies the values of the non-key columns.
        /// </summary>
        /// <returns>True: The record is successfully modified.
        /// False: Unknown errors were encountered while modifying the record</returns>
		public bool Update()
		{
			try
			{
                // All non-key columns are written, so fields not loaded first are stored as
                // whatever the object holds, such as empty strings after ResetAll.
                string strSql = "UPDATE Service SET  ServiceCode = @ServiceCode,  ServiceName = @ServiceName,  Capacity = @Capacity,  ServiceKind = @ServiceKind,  ShowInSMIS = @ShowInSMIS,  Unit = @Unit,  Price = @Price,  Remarks = @Remarks WHERE ServiceId = @ServiceId";

                SqlCommand cmdTmp = new SqlCommand(strSql, cnnCls);
                SqlParameter objParam;

                objParam = new SqlParameter("@ServiceCode", SqlDbType.VarChar, 10);
                objParam.Value = mvarServiceCode;
                cmdTmp.Parameters.Add(objParam);

                objParam = new SqlParameter("@ServiceName", SqlDbType.VarChar, 50);
                objParam.Value = mvarServiceName;
                cmdTmp.Parameters.Add(objParam);

                objParam = new SqlParameter("@Capacity", SqlDbType.VarChar, 50);
                objParam.Value = mvarCapacity;
                cmdTmp.Parameters.Add(objParam);

                objParam = new SqlParameter("@ServiceKind", SqlDbType.VarChar, 20);
                objParam.Value = mvarServiceKind;
                cmdTmp.Parameters.Add(objParam);

                objParam = new SqlParameter("@ShowInSMIS", SqlDbType.Bit);
                objParam.Value = mvarShowInSMIS;
                cmdTmp.Parameters.Add(objParam);

                objParam = new SqlParameter("@Unit", SqlDbType.VarChar, 10);
                objParam.Value = mvarUnit;
                cmdTmp.Parameters.Add(objParam);

                objParam = new SqlParameter("@Price", SqlDbType.Decimal);
                objParam.Value = mvarPrice;
                cmdTmp.Parameters.Add(objParam);

                objParam = new SqlParameter("@Remarks", SqlDbType.VarChar, 100);
                objParam.Value = mvarRemarks;
                cmdTmp.Parameters.Add(objParam);

                objParam = new SqlParameter("@ServiceId", SqlDbType.Int);
                objParam.Value = mvarServiceId;
                cmdTmp.Parameters.Add(objParam);

				// Success does not prove a row matched ServiceId.
				cmdTmp.ExecuteNonQuery();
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
            // An id of 0 after a reset is sent as a real key value by GetByKey, Delete and Update.
            mvarServiceId = 0;
            mvarServiceCode = string.Empty;
            mvarServiceName = string.Empty;
            mvarCapacity = string.Empty;
            mvarServiceKind = string.Empty;
            mvarShowInSMIS = false;
            mvarUnit = string.Empty;
            mvarPrice = 0;
            mvarRemarks = string.Empty;
        }		
	}
}

/*
 * Keeps one ListServiceUnit record (a unit key, its description and the service code it belongs
 * to) and transfers it to and from the database. GetAll and GetByServiceCode return DataSets, the
 * second filtered by the ServiceCode field. GetByKey, Add, Update and Delete work on the single
 * row whose Unit equals the Unit field. Set ServiceCode before GetByServiceCode and Unit before
 * the keyed methods. cnnCls is assigned by the caller and must be open for GetByKey, Add, Delete
 * and Update. Every database method catches exceptions, prints the message and returns null or
 * false.
 */
using System;
using System.Data.SqlClient;
using System.Data;

namespace ListDll
{
    public class clsListServiceUnit
    {
        #region "Connection Declaration and Property"
        /// <summary>
        /// Caller-owned connection; the two adapter-based reads open it if it is closed, the other
        /// methods do not.
        /// </summary>
        public SqlConnection cnnCls;
        #endregion

        #region "Private Variable"
        private string mvarUnit;
        private string mvarDescription;
        /// <summary>
        /// Links the unit to a service code; besides being row data, it serves as the filter for
        /// GetByServiceCode.
        /// </summary>
        private string mvarServiceCode;
        
        #endregion

        #region "Constructors"
        public clsListServiceUnit()
        {
        }
        #endregion

        #region "Public Property"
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
        public string Description
        {
            get
            {
                return mvarDescription;
            }
            set
            {
                mvarDescription = value;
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
        #endregion

        #region "Public Methods"
        /// <summary>
        /// Returns every unit regardless of service code, or null on error.
        /// </summary>
        public DataSet GetAll()
        {

            DataSet dstLoc;
            SqlDataAdapter adpList;
            string gstrSql;

            try
            {
                gstrSql = "SELECT * FROM ListServiceUnit";

                adpList = new SqlDataAdapter(gstrSql, cnnCls);
                dstLoc = new DataSet();

                adpList.Fill(dstLoc, "ListServiceUnit");
                adpList.Dispose();

                return dstLoc;
            }
            catch (Exception err)
            {
                Console.WriteLine(err.Message);
                return null;
            }
        }

        /// <summary>
        /// Lists units for the current ServiceCode field. For example, with ServiceCode set to a
        /// code that has no units, the result is a DataSet with an empty ListServiceUnit table, not
        /// null, so null signals only an error.
        /// </summary>
        public DataSet GetByServiceCode()
        {

            try
            {
                string gstrSql = "SELECT * FROM ListServiceUnit  WHERE ServiceCode = @ServiceCode";

                SqlCommand cmdList = new SqlCommand(gstrSql, cnnCls);

                SqlParameter parameter = new SqlParameter("@ServiceCode", SqlDbType.VarChar, 3);
                parameter.Value = mvarServiceCode;
                cmdList.Parameters.Add(parameter);

                // Built from the command rather than a SQL string, so the @ServiceCode parameter
                // travels with it; the adapter opens and closes cnnCls itself if it is closed.
                SqlDataAdapter adpList = new  SqlDataAdapter(cmdList);
                DataSet dstLoc = new DataSet();

                adpList.Fill(dstLoc, "ListServiceUnit");
                adpList.Dispose();

                return dstLoc;
            }
            catch (Exception err)
            {
                Console.WriteLine(err.Message);
                return null;
            }
        }

        /// <summary>
        /// Looks up by Unit and copies Unit, Description and ServiceCode into the fields, so a
        /// successful call also changes the ServiceCode filter used by GetByServiceCode.
        /// </summary>
        public bool GetByKey()
        {
            string gstrSql;
            SqlDataReader dtrList = null;

            SqlCommand cmdList;
            SqlParameter parameter;


            int intLoc;
            try
            {

                gstrSql = "SELECT * FROM ListServiceUnit WHERE Unit = @Unit";

                cmdList = new SqlCommand(gstrSql, cnnCls);

                // Unit keys are sent as varchar(10); longer values are truncated.
                parameter = new SqlParameter("@Unit", SqlDbType.VarChar, 10);
                parameter.Value = mvarUnit;
                cmdList.Parameters.Add(parameter);

                dtrList = cmdList.ExecuteReader();

                intLoc = 0;
                while (dtrList.Read())
                {
					mvarUnit = Convert.ToString(dtrList["Unit"]);
					mvarDescription = Convert.ToString(dtrList["Description"]);
					mvarServiceCode = Convert.ToString(dtrList["ServiceCode"]);
 
                    intLoc += 1;
                }

                cmdList.Dispose();
                dtrList.Close();

                // True when at least one row was read; with no match all three fields keep their
                // earlier values.
                return intLoc > 0;
            }
            catch (Exception err)
            {
                Console.WriteLine(err.Message);
                return false;
            }
            finally
            {
                // Makes sure the reader is closed when an exception interrupts the normal path.
                if (dtrList != null)
                    dtrList.Close();
            }
        }
		public bool Add()
        {
            string gstrSql;
            SqlCommand cmdList;
            SqlParameter parameter;

            try
            {

                gstrSql = "INSERT INTO ListServiceUnit(Unit, Description, ServiceCode) VALUES(@Unit, @Description, @ServiceCode)";

                cmdList = new SqlCommand(gstrSql, cnnCls);

                parameter = new SqlParameter("@Unit", SqlDbType.VarChar, 10);
                parameter.Value = mvarUnit;
                cmdList.Parameters.Add(parameter);

                // Description is limited to 30 characters here and in Update.
                parameter = new SqlParameter("@Description", SqlDbType.VarChar, 30);
                parameter.Value = mvarDescription;
                cmdList.Parameters.Add(parameter);

                parameter = new SqlParameter("@ServiceCode", SqlDbType.VarChar, 3);
                parameter.Value = mvarServiceCode;
                cmdList.Parameters.Add(parameter);

                cmdList.ExecuteNonQuery();
                cmdList.Dispose();

                return true;
            }
            catch (Exception err)
            {
                Console.WriteLine(err.Message);
                return false;
            }
        }
        /// <summary>
        /// Deletes by Unit alone and returns true even if no row matched.
        /// </summary>
        public bool Delete()
        {
            string gstrSql;
            SqlCommand cmdList;
            SqlParameter parameter;

            try
            {

                gstrSql = "DELETE FROM ListServiceUnit WHERE Unit = @Unit";

                cmdList = new SqlCommand(gstrSql, cnnCls);

                parameter = new SqlParameter("@Unit", SqlDbType.VarChar, 10);
                parameter.Value = mvarUnit;
                cmdList.Parameters.Add(parameter);

                cmdList.ExecuteNonQuery();
                cmdList.Dispose();

                return true;
            }
            catch (Exception err)
            {
                Console.WriteLine(err.Message);
                return false;
            }
        }
        /// <summary>
        /// Rewrites Description and ServiceCode for the row keyed by Unit, so this is how a unit
        /// moves to another service code; the Unit key itself stays.
        /// </summary>
        public bool Update()
        {
            string gstrSql;
            SqlCommand cmdList;
            SqlParameter parameter;

            try
            {

                gstrSql = "UPDATE ListServiceUnit SET  Description = @Description,  ServiceCode = @ServiceCode WHERE Unit = @Unit";

                cmdList = new SqlCommand(gstrSql, cnnCls);

                parameter = new SqlParameter("@Description", SqlDbType.VarChar, 30);
                parameter.Value = mvarDescription;
                cmdList.Parameters.Add(parameter);

                parameter = new SqlParameter("@ServiceCode", SqlDbType.VarChar, 3);
                parameter.Value = mvarServiceCode;
                cmdList.Parameters.Add(parameter);

                parameter = new SqlParameter("@Unit", SqlDbType.VarChar, 10);
                parameter.Value = mvarUnit;
                cmdList.Parameters.Add(parameter);

                cmdList.ExecuteNonQuery();

                return true;
            }
            catch (Exception err)
            {
                Console.WriteLine(err.Message);
                return false;
            }
        }
        /// <summary>
        /// Empties all three fields, including the ServiceCode filter used by GetByServiceCode.
        /// </summary>
        public void ResetAll()
        {
			mvarUnit = string.Empty;
			mvarDescription = string.Empty;
			mvarServiceCode = string.Empty;
 
        }

        #endregion

    }
}

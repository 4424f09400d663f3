/*
 * Moves one ListServiceCode record, a code and its description, between two fields and the
 * database. GetByKey loads by code, Add inserts, Update rewrites the description, Delete removes,
 * and GetAll lists the whole table. The caller sets cnnCls and must open it before any method
 * other than GetAll, whose adapter handles opening itself. Each method traps its own exceptions
 * and returns null or false after printing the message.
 */
using System;
using System.Data.SqlClient;
using System.Data;

namespace ListDll
{
    public class clsListServiceCode
    {
        #region "Connection Declaration and Property"
        /// <summary>
        /// Set from outside; the class never opens or closes it.
        /// </summary>
        public SqlConnection cnnCls;
        #endregion

        #region "Private Variable"
        /// <summary>
        /// Null until assigned or reset; GetByKey replaces it with the stored value.
        /// </summary>
        private string mvarServiceCode;
        private string mvarDescription;
        
        #endregion

        #region "Constructors"
        public clsListServiceCode()
        {
        }
        #endregion

        #region "Public Property"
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
        #endregion

        #region "Public Methods"
        /// <summary>
        /// Returns all rows in a table named ListServiceCode, or null on failure.
        /// </summary>
        public DataSet GetAll()
        {

            DataSet dstLoc;
            SqlDataAdapter adpList;
            string gstrSql;

            try
            {
                gstrSql = "SELECT * FROM ListServiceCode";

                adpList = new SqlDataAdapter(gstrSql, cnnCls);
                dstLoc = new DataSet();

                adpList.Fill(dstLoc, "ListServiceCode");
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
        /// Returns true when a row with the ServiceCode key exists, after copying it into the
        /// fields; with no match both fields keep their previous values.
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

                gstrSql = "SELECT * FROM ListServiceCode WHERE ServiceCode = @ServiceCode";

                cmdList = new SqlCommand(gstrSql, cnnCls);

                // Size 3 means only the first three characters of the code are sent.
                parameter = new SqlParameter("@ServiceCode", SqlDbType.VarChar, 3);
                parameter.Value = mvarServiceCode;
                cmdList.Parameters.Add(parameter);

                dtrList = cmdList.ExecuteReader();

                intLoc = 0;
                while (dtrList.Read())
                {
					mvarServiceCode = Convert.ToString(dtrList["ServiceCode"]);
					// A NULL description becomes an empty string through Convert.ToString.
					mvarDescription = Convert.ToString(dtrList["Description"]);
 
                    intLoc += 1;
                }

                cmdList.Dispose();
                dtrList.Close();

                return intLoc > 0;
            }
            catch (Exception err)
            {
                Console.WriteLine(err.Message);
                return false;
            }
            finally
            {
                // Makes sure the reader is closed on the error path, since an open reader blocks
                // the connection for other commands.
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

                gstrSql = "INSERT INTO ListServiceCode(ServiceCode, Description) VALUES(@ServiceCode, @Description)";

                cmdList = new SqlCommand(gstrSql, cnnCls);

                parameter = new SqlParameter("@ServiceCode", SqlDbType.VarChar, 3);
                parameter.Value = mvarServiceCode;
                cmdList.Parameters.Add(parameter);

                // Description goes as nvarchar(100), so non-ASCII text is sent as Unicode; the
                // other list classes use varchar.
                parameter = new SqlParameter("@Description", SqlDbType.NVarChar, 100);
                parameter.Value = mvarDescription;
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
        /// Returns true once the delete runs, even if no row had this code.
        /// </summary>
        public bool Delete()
        {
            string gstrSql;
            SqlCommand cmdList;
            SqlParameter parameter;

            try
            {

                gstrSql = "DELETE FROM ListServiceCode WHERE ServiceCode = @ServiceCode";

                cmdList = new SqlCommand(gstrSql, cnnCls);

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
        /// Rewrites Description for the given code; the code itself stays, and a missing row still
        /// yields true.
        /// </summary>
        public bool Update()
        {
            string gstrSql;
            SqlCommand cmdList;
            SqlParameter parameter;

            try
            {

                gstrSql = "UPDATE ListServiceCode SET  Description = @Description WHERE ServiceCode = @ServiceCode";

                cmdList = new SqlCommand(gstrSql, cnnCls);

                // Same type and size as in Add, so inserts and updates truncate and encode
                // descriptions alike.
                parameter = new SqlParameter("@Description", SqlDbType.NVarChar, 100);
                parameter.Value = mvarDescription;
                cmdList.Parameters.Add(parameter);

                parameter = new SqlParameter("@ServiceCode", SqlDbType.VarChar, 3);
                parameter.Value = mvarServiceCode;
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
        /// Empties both fields; it does not change the database or cnnCls.
        /// </summary>
        public void ResetAll()
        {
			mvarServiceCode = string.Empty;
			mvarDescription = string.Empty;
 
        }

        #endregion

    }
}

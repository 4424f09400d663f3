/*
 * Reads and writes rows of the ListFlightStatus table through one in-memory record of a status
 * code and its description. Three read methods return DataSets that differ only in their row
 * filter. GetByKey, Add, Update and Delete work on the single row named by the FlightStatus
 * property. cnnCls comes from the caller: the adapter-based reads open a closed connection
 * themselves, but the command-based methods need it open. Every database method turns any
 * exception into a console message and a null or false result.
 */
using System;
using System.Data.SqlClient;
using System.Data;

namespace ListDll
{
    public class clsListFlightStatus
    {
        #region "Connection Declaration and Property"
        /// <summary>
        /// Connection owned by the caller and shared by all seven database methods.
        /// </summary>
        public SqlConnection cnnCls;
        #endregion

        #region "Private Variable"
        /// <summary>
        /// Null until assigned or reset; used as the key parameter and overwritten by a successful
        /// GetByKey.
        /// </summary>
        private string mvarFlightStatus;
        private string mvarDescription;
        
        #endregion

        #region "Constructors"
        public clsListFlightStatus()
        {
        }
        #endregion

        #region "Public Property"
        public string FlightStatus
        {
            get
            {
                return mvarFlightStatus;
            }
            set
            {
                mvarFlightStatus = value;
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
        /// Returns every row, including any that GetAllNotDelete leaves out; null on error.
        /// </summary>
        public DataSet GetAll()
        {

            DataSet dstLoc;
            SqlDataAdapter adpList;
            string gstrSql;

            try
            {
                gstrSql = "SELECT * FROM ListFlightStatus";

                adpList = new SqlDataAdapter(gstrSql, cnnCls);
                dstLoc = new DataSet();

                adpList.Fill(dstLoc, "ListFlightStatus");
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
        /// Same as GetAll except that rows whose code is the literal 'XXX' are left out; the table
        /// in the DataSet keeps the name ListFlightStatus.
        /// </summary>
        public DataSet GetAllNotDelete()
        {

            DataSet dstLoc;
            SqlDataAdapter adpList;
            string gstrSql;

            try
            {
                gstrSql = "SELECT * FROM ListFlightStatus where FlightStatus<>'XXX'";

                adpList = new SqlDataAdapter(gstrSql, cnnCls);
                dstLoc = new DataSet();

                adpList.Fill(dstLoc, "ListFlightStatus");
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
        /// Returns only the rows whose code is 'OPN' or 'CLS', under the same table name, so code
        /// that reads the result by table name works for all three read methods.
        /// </summary>
        public DataSet GetOpenClose()
        {

            DataSet dstLoc;
            SqlDataAdapter adpList;
            string gstrSql;

            try
            {
                gstrSql = "SELECT * FROM ListFlightStatus where FlightStatus in ('OPN', 'CLS')";

                adpList = new SqlDataAdapter(gstrSql, cnnCls);
                dstLoc = new DataSet();

                adpList.Fill(dstLoc, "ListFlightStatus");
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
        /// Copies the matching row into both fields and returns true if at least one row was read.
        /// On no match the fields are unchanged; on an error the result is false.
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

                gstrSql = "SELECT * FROM ListFlightStatus WHERE FlightStatus = @FlightStatus";

                cmdList = new SqlCommand(gstrSql, cnnCls);

                // The key parameter is varchar of size 3, so only the first three characters of a
                // longer code are compared.
                parameter = new SqlParameter("@FlightStatus", SqlDbType.VarChar, 3);
                parameter.Value = mvarFlightStatus;
                cmdList.Parameters.Add(parameter);

                dtrList = cmdList.ExecuteReader();

                intLoc = 0;
                while (dtrList.Read())
                {
					mvarFlightStatus = Convert.ToString(dtrList["FlightStatus"]);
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
                // Runs on every exit path, so an exception cannot leave the reader open and the
                // connection blocked.
                if (dtrList != null)
                    dtrList.Close();
            }
        }
		/// <summary>
		/// Inserts the two fields as a new row; true means the statement ran, false that an
		/// exception was caught and printed.
		/// </summary>
		public bool Add()
        {
            string gstrSql;
            SqlCommand cmdList;
            SqlParameter parameter;

            try
            {

                gstrSql = "INSERT INTO ListFlightStatus(FlightStatus, Description) VALUES(@FlightStatus, @Description)";

                cmdList = new SqlCommand(gstrSql, cnnCls);

                parameter = new SqlParameter("@FlightStatus", SqlDbType.VarChar, 3);
                parameter.Value = mvarFlightStatus;
                cmdList.Parameters.Add(parameter);

                // Description is limited to 50 characters here and in Update; longer text is
                // truncated when sent.
                parameter = new SqlParameter("@Description", SqlDbType.VarChar, 50);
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
        /// Deletes the row keyed by FlightStatus; returns true even when nothing was deleted,
        /// because the row count is ignored.
        /// </summary>
        public bool Delete()
        {
            string gstrSql;
            SqlCommand cmdList;
            SqlParameter parameter;

            try
            {

                gstrSql = "DELETE FROM ListFlightStatus WHERE FlightStatus = @FlightStatus";

                cmdList = new SqlCommand(gstrSql, cnnCls);

                parameter = new SqlParameter("@FlightStatus", SqlDbType.VarChar, 3);
                parameter.Value = mvarFlightStatus;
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
        /// Only Description is written; the key is used solely to find the row, and true does not
        /// prove one was found.
        /// </summary>
        public bool Update()
        {
            string gstrSql;
            SqlCommand cmdList;
            SqlParameter parameter;

            try
            {

                gstrSql = "UPDATE ListFlightStatus SET  Description = @Description WHERE FlightStatus = @FlightStatus";

                cmdList = new SqlCommand(gstrSql, cnnCls);

                parameter = new SqlParameter("@Description", SqlDbType.VarChar, 50);
                parameter.Value = mvarDescription;
                cmdList.Parameters.Add(parameter);

                // SqlClient binds parameters by name, so adding @FlightStatus after @Description
                // has no effect on the result.
                parameter = new SqlParameter("@FlightStatus", SqlDbType.VarChar, 3);
                parameter.Value = mvarFlightStatus;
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
        /// Sets both fields to empty strings, so a following Add sends empty values rather than
        /// nulls.
        /// </summary>
        public void ResetAll()
        {
			mvarFlightStatus = string.Empty;
			mvarDescription = string.Empty;
 
        }

        #endregion

    }
}

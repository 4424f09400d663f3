/*
 * Reads and writes rows of the ListFlightNature table through one in-memory record. Property
 * setters or GetByKey fill the two string fields, and Add, Update and Delete send them as SQL
 * parameters. The caller owns the connection in cnnCls. GetAll uses a data adapter, which opens a
 * closed connection itself, while the other database methods need the connection already open.
 * Each database method catches any exception, prints its message to the console and reports
 * failure as null or false.
 */
using System;
using System.Data.SqlClient;
using System.Data;

namespace ListDll
{
    public class clsListFlightNature
    {
        #region "Connection Declaration and Property"
        /// <summary>
        /// Supplied and owned by the caller; this class never opens, closes or disposes it.
        /// </summary>
        public SqlConnection cnnCls;
        #endregion

        #region "Private Variable"
        /// <summary>
        /// Null until set or until ResetAll assigns empty strings; GetByKey overwrites it with the
        /// stored value.
        /// </summary>
        private string mvarFlightNature;
        private string mvarDescription;
        
        #endregion

        #region "Constructors"
        public clsListFlightNature()
        {
        }
        #endregion

        #region "Public Property"
        public string FlightNature
        {
            get
            {
                return mvarFlightNature;
            }
            set
            {
                mvarFlightNature = value;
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
        /// Returns all rows in a DataSet with one table named ListFlightNature, or null on any
        /// error, so callers must check for null.
        /// </summary>
        public DataSet GetAll()
        {

            DataSet dstLoc;
            SqlDataAdapter adpList;
            string gstrSql;

            try
            {
                gstrSql = "SELECT * FROM ListFlightNature";

                adpList = new SqlDataAdapter(gstrSql, cnnCls);
                dstLoc = new DataSet();

                adpList.Fill(dstLoc, "ListFlightNature");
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
        /// Loads the row whose key equals FlightNature into both fields and returns true if at
        /// least one row matched. With several matches the last one read wins; with none the fields
        /// keep their old values.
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

                gstrSql = "SELECT * FROM ListFlightNature WHERE FlightNature = @FlightNature";

                cmdList = new SqlCommand(gstrSql, cnnCls);

                // Size 3 caps what is sent, so a longer key is cut to its first three characters.
                parameter = new SqlParameter("@FlightNature", SqlDbType.VarChar, 3);
                parameter.Value = mvarFlightNature;
                cmdList.Parameters.Add(parameter);

                dtrList = cmdList.ExecuteReader();

                intLoc = 0;
                while (dtrList.Read())
                {
					// Convert.ToString turns a NULL column into an empty string.
					mvarFlightNature = Convert.ToString(dtrList["FlightNature"]);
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
                // Closes the reader on the exception path as well, since an open reader blocks
                // further commands on the same connection.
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

                gstrSql = "INSERT INTO ListFlightNature(FlightNature, Description) VALUES(@FlightNature, @Description)";

                cmdList = new SqlCommand(gstrSql, cnnCls);

                parameter = new SqlParameter("@FlightNature", SqlDbType.VarChar, 3);
                parameter.Value = mvarFlightNature;
                cmdList.Parameters.Add(parameter);

                parameter = new SqlParameter("@Description", SqlDbType.VarChar, 100);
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
        /// Returns true whenever the statement runs, even if no row matched, because the
        /// affected-row count is not checked.
        /// </summary>
        public bool Delete()
        {
            string gstrSql;
            SqlCommand cmdList;
            SqlParameter parameter;

            try
            {

                gstrSql = "DELETE FROM ListFlightNature WHERE FlightNature = @FlightNature";

                cmdList = new SqlCommand(gstrSql, cnnCls);

                parameter = new SqlParameter("@FlightNature", SqlDbType.VarChar, 3);
                parameter.Value = mvarFlightNature;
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
        /// Changes only Description for the row keyed by FlightNature; as with Delete, true does
        /// not prove a row was found.
        /// </summary>
        public bool Update()
        {
            string gstrSql;
            SqlCommand cmdList;
            SqlParameter parameter;

            try
            {

                gstrSql = "UPDATE ListFlightNature SET  Description = @Description WHERE FlightNature = @FlightNature";

                cmdList = new SqlCommand(gstrSql, cnnCls);

                parameter = new SqlParameter("@Description", SqlDbType.VarChar, 100);
                parameter.Value = mvarDescription;
                cmdList.Parameters.Add(parameter);

                parameter = new SqlParameter("@FlightNature", SqlDbType.VarChar, 3);
                parameter.Value = mvarFlightNature;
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
        /// Empties both fields, for example before building a new record for Add; cnnCls is left as
        /// is.
        /// </summary>
        public void ResetAll()
        {
			mvarFlightNature = string.Empty;
			mvarDescription = string.Empty;
 
        }

        #endregion

    }
}

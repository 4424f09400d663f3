/*
 * Keeps one ListFlightType record in two string fields and moves it to and from the database.
 * GetByKey loads it by its type code, Add inserts it, Update rewrites its description and Delete
 * removes it, while GetAll returns the whole table. The caller must set cnnCls and open it for
 * every method except GetAll, whose adapter opens it as needed. Failures are caught inside each
 * method and show up only as a console line and a null or false return.
 */
using System;
using System.Data.SqlClient;
using System.Data;

namespace ListDll
{
    public class clsListFlightType
    {
        #region "Connection Declaration and Property"
        /// <summary>
        /// Not created here; all five database methods use whatever connection the caller assigned.
        /// </summary>
        public SqlConnection cnnCls;
        #endregion

        #region "Private Variable"
        /// <summary>
        /// Unlike the other list classes, this key is sent as varchar(20), in lookup, insert,
        /// update and delete alike.
        /// </summary>
        private string mvarFlightType;
        private string mvarDescription;
        
        #endregion

        #region "Constructors"
        public clsListFlightType()
        {
        }
        #endregion

        #region "Public Property"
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
        /// Returns the whole table as a DataSet table named ListFlightType, or null if the query or
        /// connection fails.
        /// </summary>
        public DataSet GetAll()
        {
            DataSet dstLoc;
            SqlDataAdapter adpList;
            string gstrSql;

            try
            {
                gstrSql = "SELECT * FROM ListFlightType";

                adpList = new SqlDataAdapter(gstrSql, cnnCls);
                dstLoc = new DataSet();

                adpList.Fill(dstLoc, "ListFlightType");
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
        /// Returns true when at least one row has the FlightType key, after copying it into the
        /// fields; for duplicate keys the last row read wins.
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

                gstrSql = "SELECT * FROM ListFlightType WHERE FlightType = @FlightType";

                cmdList = new SqlCommand(gstrSql, cnnCls);

                parameter = new SqlParameter("@FlightType", SqlDbType.VarChar, 20);
                parameter.Value = mvarFlightType;
                cmdList.Parameters.Add(parameter);

                // Needs cnnCls open; a closed connection throws here and the method returns false.
                dtrList = cmdList.ExecuteReader();

                intLoc = 0;
                while (dtrList.Read())
                {
					// Overwriting the key gives back its stored form, which may differ from the
					// search value in trailing spaces, since SQL Server ignores them when
					// comparing strings.
					mvarFlightType = Convert.ToString(dtrList["FlightType"]);
					mvarDescription = Convert.ToString(dtrList["Description"]);
 
                    intLoc += 1;
                }

                // The reader is closed here on success and again in finally; the second close has
                // no effect.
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
                if (dtrList != null)
                    dtrList.Close();
            }
        }
		/// <summary>
		/// Inserts both fields; returns false, with the message printed, if the insert throws.
		/// </summary>
		public bool Add()
        {
            string gstrSql;
            SqlCommand cmdList;
            SqlParameter parameter;

            try
            {

                gstrSql = "INSERT INTO ListFlightType(FlightType, Description) VALUES(@FlightType, @Description)";

                cmdList = new SqlCommand(gstrSql, cnnCls);

                parameter = new SqlParameter("@FlightType", SqlDbType.VarChar, 20);
                parameter.Value = mvarFlightType;
                cmdList.Parameters.Add(parameter);

                // A description longer than 50 characters is truncated by the parameter size.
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
        /// Returns true once the delete runs, whether or not a row matched.
        /// </summary>
        public bool Delete()
        {
            string gstrSql;
            SqlCommand cmdList;
            SqlParameter parameter;

            try
            {

                gstrSql = "DELETE FROM ListFlightType WHERE FlightType = @FlightType";

                cmdList = new SqlCommand(gstrSql, cnnCls);

                parameter = new SqlParameter("@FlightType", SqlDbType.VarChar, 20);
                parameter.Value = mvarFlightType;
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
        /// Writes Description to the row with the FlightType key; the key is not changed and the
        /// affected-row count is ignored.
        /// </summary>
        public bool Update()
        {
            string gstrSql;
            SqlCommand cmdList;
            SqlParameter parameter;

            try
            {

                gstrSql = "UPDATE ListFlightType SET  Description = @Description WHERE FlightType = @FlightType";

                cmdList = new SqlCommand(gstrSql, cnnCls);

                parameter = new SqlParameter("@Description", SqlDbType.VarChar, 50);
                parameter.Value = mvarDescription;
                cmdList.Parameters.Add(parameter);

                parameter = new SqlParameter("@FlightType", SqlDbType.VarChar, 20);
                parameter.Value = mvarFlightType;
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
        /// Resets both fields to empty strings without touching the database.
        /// </summary>
        public void ResetAll()
        {
			mvarFlightType = string.Empty;
			mvarDescription = string.Empty;
 
        }

        #endregion

    }
}

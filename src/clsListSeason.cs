/*
 * Keeps one ListSeason record (a season code, its name, and a first and last date) and transfers
 * it to and from the database with parameterized commands. GetByKey fills the fields from the row
 * matching the Season code. Add writes all four fields, Update only the two dates, Delete removes
 * by code, and GetAll returns the table with names uppercased. cnnCls is set by the caller and
 * must be open for every method except GetAll. Errors are printed to the console and surface only
 * as null or false.
 */
using System;
using System.Data.SqlClient;
using System.Data;

namespace ListDll
{
    public class clsListSeason
    {
        #region "Connection Declaration and Property"
        /// <summary>
        /// Caller-owned connection shared by the five database methods.
        /// </summary>
        public SqlConnection cnnCls;
        #endregion

        #region "Private Variable"
        private string mvarSeason;
        private string mvarSeasonName;
        /// <summary>
        /// DateTime fields hold DateTime.MinValue until set, loaded or reset. That value lies
        /// before the earliest date SQL Server's datetime type accepts, so Add or Update with unset
        /// dates fails and returns false.
        /// </summary>
        private DateTime mvarFirstDate;
        private DateTime mvarLastDate;
        
        #endregion

        #region "Constructors"
        public clsListSeason()
        {
        }
        #endregion

        #region "Public Property"
        public string Season
        {
            get
            {
                return mvarSeason;
            }
            set
            {
                mvarSeason = value;
            }
        }
        public string SeasonName
        {
            get
            {
                return mvarSeasonName;
            }
            set
            {
                mvarSeasonName = value;
            }
        }
        public DateTime FirstDate
        {
            get
            {
                return mvarFirstDate;
            }
            set
            {
                mvarFirstDate = value;
            }
        }
        public DateTime LastDate
        {
            get
            {
                return mvarLastDate;
            }
            set
            {
                mvarLastDate = value;
            }
        }
        #endregion

        #region "Public Methods"
        public DataSet GetAll()
        {

            DataSet dstLoc;
            SqlDataAdapter adpList;
            string gstrSql;

            try
            {
                // SeasonName is uppercased in this result only; GetByKey returns the name as
                // stored.
                gstrSql = "SELECT Season, UPPER(SeasonName) SeasonName, FirstDate, LastDate FROM ListSeason";

                adpList = new SqlDataAdapter(gstrSql, cnnCls);
                dstLoc = new DataSet();

                adpList.Fill(dstLoc, "ListSeason");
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
        /// Loads the matching row into all four fields and returns true if at least one row was
        /// read; when several match, the last wins.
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

                gstrSql = "SELECT * FROM ListSeason WHERE Season = @Season";

                cmdList = new SqlCommand(gstrSql, cnnCls);

                // Season codes are sent as varchar(4); a longer value is truncated to four
                // characters.
                parameter = new SqlParameter("@Season", SqlDbType.VarChar, 4);
                parameter.Value = mvarSeason;
                cmdList.Parameters.Add(parameter);

                dtrList = cmdList.ExecuteReader();

                intLoc = 0;
                while (dtrList.Read())
                {
					mvarSeason = Convert.ToString(dtrList["Season"]);
					mvarSeasonName = Convert.ToString(dtrList["SeasonName"]);
					// Convert.ToDateTime throws on a NULL column, so a row with a missing date
					// makes the method return false after Season and SeasonName have already been
					// overwritten.
					mvarFirstDate = Convert.ToDateTime(dtrList["FirstDate"]);
					mvarLastDate = Convert.ToDateTime(dtrList["LastDate"]);
 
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
                // Closes the reader even when an exception skipped the close above, freeing the
                // connection for other commands.
                if (dtrList != null)
                    dtrList.Close();
            }
        }
		/// <summary>
		/// Inserts all four fields. For example, calling ResetAll and then setting Season and
		/// SeasonName inserts a season that starts and ends today.
		/// </summary>
		public bool Add()
        {
            string gstrSql;
            SqlCommand cmdList;
            SqlParameter parameter;

            try
            {

                gstrSql = "INSERT INTO ListSeason(Season, SeasonName, FirstDate, LastDate) VALUES(@Season, @SeasonName, @FirstDate, @LastDate)";

                cmdList = new SqlCommand(gstrSql, cnnCls);

                parameter = new SqlParameter("@Season", SqlDbType.VarChar, 4);
                parameter.Value = mvarSeason;
                cmdList.Parameters.Add(parameter);

                // Names longer than 20 characters are truncated by this size.
                parameter = new SqlParameter("@SeasonName", SqlDbType.VarChar, 20);
                parameter.Value = mvarSeasonName;
                cmdList.Parameters.Add(parameter);

                parameter = new SqlParameter("@FirstDate", SqlDbType.DateTime);
                parameter.Value = mvarFirstDate;
                cmdList.Parameters.Add(parameter);

                parameter = new SqlParameter("@LastDate", SqlDbType.DateTime);
                parameter.Value = mvarLastDate;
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
        /// Deletes by Season code and returns true whether or not a row existed.
        /// </summary>
        public bool Delete()
        {
            string gstrSql;
            SqlCommand cmdList;
            SqlParameter parameter;

            try
            {

                gstrSql = "DELETE FROM ListSeason WHERE Season = @Season";

                cmdList = new SqlCommand(gstrSql, cnnCls);

                parameter = new SqlParameter("@Season", SqlDbType.VarChar, 4);
                parameter.Value = mvarSeason;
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
        /// Updates only FirstDate and LastDate; SeasonName is never written here, so a changed
        /// SeasonName on the record is not saved.
        /// </summary>
        public bool Update()
        {
            string gstrSql;
            SqlCommand cmdList;
            SqlParameter parameter;

            try
            {

                gstrSql = "UPDATE ListSeason SET  FirstDate = @FirstDate,  LastDate = @LastDate WHERE Season = @Season";

                cmdList = new SqlCommand(gstrSql, cnnCls);

                parameter = new SqlParameter("@FirstDate", SqlDbType.DateTime);
                parameter.Value = mvarFirstDate;
                cmdList.Parameters.Add(parameter);

                parameter = new SqlParameter("@LastDate", SqlDbType.DateTime);
                parameter.Value = mvarLastDate;
                cmdList.Parameters.Add(parameter);

                parameter = new SqlParameter("@Season", SqlDbType.VarChar, 4);
                parameter.Value = mvarSeason;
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
        public void ResetAll()
        {
			mvarSeason = string.Empty;
			mvarSeasonName = string.Empty;
			// Both dates become today's date at midnight, a value SQL Server's datetime accepts,
			// unlike the DateTime.MinValue default.
			mvarFirstDate = DateTime.Today;
			mvarLastDate = DateTime.Today;
 
        }

        #endregion

    }
}

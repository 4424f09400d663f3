/*
 * Reads and writes rows of the ListNatureOfFlight table through the connection the caller assigns
 * to cnnCls. An instance holds one record's key and description in its fields. GetByKey loads a
 * matching row into those fields, while Add, Update and Delete send the current field values to
 * the database. Each method catches every exception, writes its message to the console, and
 * reports failure as null or false instead of throwing.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace ListDll
{
	public class clsListNatureOfFlight
    {
        /// <summary>
        /// The caller must assign this before any method runs. GetByKey, Add, Delete and Update
        /// execute commands directly on it, and ADO.NET requires the connection to be open for
        /// that. The adapter in GetAll opens and closes a closed connection itself.
        /// </summary>
        public SqlConnection cnnCls;
        /// <summary>
        /// Record key. GetByKey, Delete and Update match rows on it, and GetByKey overwrites it
        /// with the stored value. It stays null until it is set or ResetAll runs.
        /// </summary>
        private string mvarNatureOfFlight;
        private string mvarDescription = string.Empty;
       
        #region Properties
        
        public string NatureOfFlight
        {
            get { return mvarNatureOfFlight; }
            set { mvarNatureOfFlight = value; }
        }
        
        public string Description
        {
            get { return mvarDescription; }
            set { mvarDescription = value; }
        }
        
        #endregion

   
        #region GetAll
        
        /// <summary>
        /// Gets all the records in List of Nature Of Flight.
        /// </summary>
        /// <returns>DataSet with all Nature Of Flight records, or null on error.</returns>
        
        public DataSet GetAll()
        {
            try
            {
                string strSQLCom = "SELECT * FROM ListNatureOfFlight";

                SqlDataAdapter adsItemCommandGetAll = new SqlDataAdapter(strSQLCom, cnnCls);
                DataSet dtsItemCommandGetAll = new DataSet();

                // The filled table is named ListNatureOfFlight, so callers can reach it by that
                // name or as Tables[0].
                adsItemCommandGetAll.Fill(dtsItemCommandGetAll, "ListNatureOfFlight");
                adsItemCommandGetAll.Dispose();
                return dtsItemCommandGetAll;

            }
            catch (Exception oEX)
            {
                Console.WriteLine(oEX.Message);
                // A failed query gives null rather than an empty DataSet, so callers must check
                // for null before reading Tables.
                return null;
            }
        }

        #endregion

      
        #region GetByKey
        
        /// <summary>
        /// Get a specified record in List of Nature Of Flight.
        /// </summary>
        /// <returns>
        /// true if a record with the current NatureOfFlight was found and loaded into the properties.
        /// </returns>

        public bool GetByKey()
        {

            SqlDataReader drdItemCommandGetByKey = null;

            try
            {

                string strSQLCom = "SELECT * FROM ListNatureOfFlight WHERE NatureOfFlight = @NatureOfFlight";

                SqlCommand cmbItemCommandGetByKey = new SqlCommand(strSQLCom, cnnCls);
                // The key is sent as VarChar with size 20, the same as in Add, Delete and Update.
                SqlParameter prmA = new SqlParameter("@NatureOfFlight", SqlDbType.VarChar , 20);
                prmA.Value = mvarNatureOfFlight;
                cmbItemCommandGetByKey.Parameters.Add(prmA);

                drdItemCommandGetByKey = cmbItemCommandGetByKey.ExecuteReader();

                // Counts the rows read. If several rows match, the fields end with the last row's
                // values. If none match, the fields keep what they held and the method returns
                // false.
                int intRecord=0;

                while (drdItemCommandGetByKey.Read())
                {
                    // Convert.ToString turns a DBNull column into an empty string, so a null
                    // Description loads as "".
                    mvarNatureOfFlight = Convert.ToString(drdItemCommandGetByKey["NatureOfFlight"]);
                    mvarDescription = Convert.ToString(drdItemCommandGetByKey["Description"]);
                    intRecord++;
                }

                cmbItemCommandGetByKey.Dispose();
                // Closing here frees the connection for the next command. The second Close in
                // finally does no harm on a reader that is already closed.
                drdItemCommandGetByKey.Close();

                if (intRecord > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }

            }
            catch (Exception oEX)
            {
                Console.WriteLine(oEX.Message);
                return false;
            }
            finally
            {
                // Covers the case where ExecuteReader succeeded but reading then threw. Without it
                // the reader would stay open and block later commands on the same connection.
                if (drdItemCommandGetByKey != null)
                    drdItemCommandGetByKey.Close();
            }
        }

        #endregion

        #region Add
        
        /// <summary>
        /// Inserts a new record in the database.
        /// </summary>
        /// <returns>bool if the operation is successful or not.</returns>
        
        public bool Add()
        {
            try
            {

                string strSQLCom = "" + 
                    "INSERT INTO ListNatureOfFlight(NatureOfFlight, Description) " +
                    "VALUES(@NatureOfFlight, @Description)";

                SqlCommand cmbItemCommandAdd = new SqlCommand(strSQLCom, cnnCls);
                SqlParameter prmNatureOfFlight = new SqlParameter("@NatureOfFlight", SqlDbType.VarChar ,20);
                prmNatureOfFlight.Value = mvarNatureOfFlight;
                cmbItemCommandAdd.Parameters.Add(prmNatureOfFlight);
                SqlParameter prmDescription = new SqlParameter("@Description", SqlDbType.VarChar ,50);
                prmDescription.Value = mvarDescription;
                cmbItemCommandAdd.Parameters.Add(prmDescription);

                // Success means only that no exception occurred. A duplicate key or any other
                // constraint failure throws, so the method returns false.
                cmbItemCommandAdd.ExecuteNonQuery();
                cmbItemCommandAdd.Dispose();
                return true;

            }
            catch (Exception oEX)
            {
                Console.WriteLine(oEX.Message);
                return false;
            }
        }

        #endregion

        #region Delete
        
        /// <summary>
        /// Deletes the record from the database.
        /// </summary>
        /// <returns>bool if the operation is successful or not.</returns>
        
        public bool Delete()
        {
            try
            {
               
                string strSQLCom = "DELETE FROM ListNatureOfFlight WHERE NatureOfFlight = @NatureOfFlight";

                SqlCommand cmbItemCommandDelete = new SqlCommand(strSQLCom, cnnCls);
                SqlParameter prmA = new SqlParameter("@NatureOfFlight", SqlDbType.VarChar , 20);
                prmA.Value = mvarNatureOfFlight;
                cmbItemCommandDelete.Parameters.Add(prmA);

                // The affected-row count is ignored, so the method returns true even when no row
                // has the key.
                cmbItemCommandDelete.ExecuteNonQuery();
                cmbItemCommandDelete.Dispose();
                return true;

            }
            catch (Exception oEX)
            {
                Console.WriteLine(oEX.Message);
                return false;
            }
        }

        #endregion

        #region Update
        
        /// <summary>
        /// Updates the record based on the submitted values.
        /// </summary>
        /// <returns>bool if the operation is successful or not.</returns>
        
        public bool Update()
        {
            try
            {
                             
                // Only Description is changed. A key cannot be renamed this way, and the method
                // returns true even when no row matches the key.
                string strSQLCom = "" + 
                    "UPDATE ListNatureOfFlight " +
                    "SET " +
                    " Description = @Description " +
                    "WHERE " +
                    "NatureOfFlight = @NatureOfFlight";

                SqlCommand cmbItemCommandUpdate = new SqlCommand(strSQLCom, cnnCls);
                SqlParameter prmDescription = new SqlParameter("@Description", SqlDbType.VarChar ,50);
                prmDescription.Value = mvarDescription;
                cmbItemCommandUpdate.Parameters.Add(prmDescription);
                SqlParameter prmNatureOfFlight = new SqlParameter("@NatureOfFlight", SqlDbType.VarChar ,20);
                prmNatureOfFlight.Value = mvarNatureOfFlight;
                cmbItemCommandUpdate.Parameters.Add(prmNatureOfFlight);
                
                cmbItemCommandUpdate.ExecuteNonQuery();
                cmbItemCommandUpdate.Dispose();
                return true;

            }
            catch (Exception oEX)
            {
                Console.WriteLine(oEX.Message);
                return false;
            }
        }

        #endregion

        public void ResetAll()
        {
            // The key becomes an empty string rather than null, so a GetByKey call right after
            // this searches for an empty key.
            mvarNatureOfFlight = string.Empty;
            mvarDescription = string.Empty;
   
        }

    }
}

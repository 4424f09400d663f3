using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace ListDll
{
    /// <summary>
    /// Encapsulates queries for the list of SitaTex Type.
    /// </summary>
    /// <remarks>
    /// <list type="table">
    /// <listheader>
    /// <term>Operation</term>
    /// <description>Expected results</description>
    /// </listheader>
    /// <item>
    /// <term>GetAll</term>
    /// <description>GetAll Method selects all the available list of SitaTex Type.</description>
    /// </item>
    /// <item>
    /// <term>GetByStatement</term>
    /// <description>GetByStatement Method selects records based on a string representation of the SQL Statement.</description>
    /// </item>
    /// <item>
    /// <term>GetAllUse</term>
    /// <description>Selects all active list of SitaTex Type.</description>
    /// </item>
    /// <item>
    /// <term>GetByKey</term>
    /// <description>GetByKey Method returns a record based from the passed key field/s.</description>
    /// </item>
    /// <item>
    /// <term>Add</term>
    /// <description>Inserts a new record in the database.</description>
    /// </item>
    /// <item>
    /// <term>Delete</term>
    /// <description>Deletes the record from the database.</description>
    /// </item>
    /// <item>
    /// <term>Update</term>
    /// <description>Updates the record based on the submitted values.</description>
    /// </item>
    /// </list>
    /// </remarks>

    public class clsListSitatexType
    {
        
        /// <summary>
        /// Must be set to an open connection before any query method is called; no method here
        /// opens or closes it.
        /// </summary>
        public SqlConnection cnnCls;
        /// <summary>
        /// Holds the key value used by GetByKey, Delete and Update; it is sent as a VarChar(4)
        /// parameter.
        /// </summary>
        private string mvarName;
        private string mvarDescription;
        private bool mvarUsed;
        private bool mvarShowed;
       
        #region Properties
        
        public string Name
        {
            get { return mvarName; }
            set { mvarName = value; }
        }
        
        public string Description
        {
            get { return mvarDescription; }
            set { mvarDescription = value; }
        }
        
        public bool Used
        {
            get { return mvarUsed; }
            set { mvarUsed = value; }
        }
        
        public bool Showed
        {
            get { return mvarShowed; }
            set { mvarShowed = value; }
        }
        
        #endregion

   
        #region GetAll
        
        /// <summary>
        /// Gets all the records in List of SitaTex Type.
        /// </summary>
        /// <returns>DataSet with all SitaTex Type records, or null on error.</returns>
        
        public DataSet GetAll()
        {
            try
            {
                string strSQLCom = "SELECT * FROM ListSitatexType";

                SqlDataAdapter adsItemCommandGetAll = new SqlDataAdapter(strSQLCom, cnnCls);
                DataSet dtsItemCommandGetAll = new DataSet();

                adsItemCommandGetAll.Fill(dtsItemCommandGetAll, "ListSitatexType");
                adsItemCommandGetAll.Dispose();
                return dtsItemCommandGetAll;

            }
            catch (Exception oEX)
            {
                Console.WriteLine(oEX.Message);
                return null;
            }
        }

        #endregion

        #region GetByStatement
        
        /// <summary>
        /// Gets the all records by SQL Statement in List of SitaTex Type.
        /// </summary>
        /// <param name="strSQL">The SQL statement to run.</param>
        /// <returns>DataSet with the selected records, or null on error.</returns>
        
        public DataSet GetByStatement(string strSQL)
        {
            try
            {
                // The statement text is run exactly as given, and the resulting table is always
                // named ListSitatexType, whatever tables the statement reads.
                SqlDataAdapter adsItemCommandGetAll = new SqlDataAdapter(strSQL, cnnCls);
                DataSet dtsItemCommandGetAll = new DataSet();

                adsItemCommandGetAll.Fill(dtsItemCommandGetAll, "ListSitatexType");
                adsItemCommandGetAll.Dispose();
                return dtsItemCommandGetAll;

            }
            catch (Exception oEX)
            {
                Console.WriteLine(oEX.Message);
                return null;
            }
        }

        #endregion

        public DataSet GetAllUse()
        {
            // Selects only rows flagged as used, with every column of the table.
            return GetByStatement("Select * From ListSitatexType Where Used = 1");
           
        }

        public DataSet GetAllUseDCS()
        {
            // Returns two columns, Name and a Description rebuilt as "Name - Description", so a
            // row with Name "ABC" and Description "Test" shows "ABC - Test". The filter is on
            // UseDCS, a column that this class never reads or writes.
            return GetByStatement("Select [Name], ([Name] + ' - ' + Description) as Description From ListSitatexType Where UseDCS = 1");

        }

        public DataSet GetAllShow1()
        {
            // A row appears here only when both flags are set; Used alone is not enough.
            return GetByStatement("Select * From ListSitatexType Where Used = 1 And Showed = 1");

        }

        #region GetByKey
        
        /// <summary>
        /// Get a specified record in List of SitaTex Type.
        /// </summary>
        /// <returns>
        /// true if a record with the current Name was found and loaded into the properties.
        /// </returns>

        public bool GetByKey()
        {

            SqlDataReader drdItemCommandGetByKey = null;

            try
            {

                string strSQLCom = "SELECT * FROM ListSitatexType WHERE Name = @Name";

                SqlCommand cmbItemCommandGetByKey = new SqlCommand(strSQLCom, cnnCls);
                // The parameter size is 4, so any longer Name value is cut to its first 4
                // characters before the lookup.
                SqlParameter prmA = new SqlParameter("@Name", SqlDbType.VarChar , 4);
                prmA.Value = mvarName;
                cmbItemCommandGetByKey.Parameters.Add(prmA);

                drdItemCommandGetByKey = cmbItemCommandGetByKey.ExecuteReader();

                int intRecord=0;

                // When more than one row matches, the properties keep the values of the last row
                // read.
                while (drdItemCommandGetByKey.Read())
                {
                    
                    mvarName = Convert.ToString(drdItemCommandGetByKey["Name"]);
                    mvarDescription = Convert.ToString(drdItemCommandGetByKey["Description"]);
                    // A NULL in Used or Showed converts to false, because Convert.ToBoolean treats
                    // DBNull as false.
                    mvarUsed = Convert.ToBoolean(drdItemCommandGetByKey["Used"]);
                    mvarShowed = Convert.ToBoolean(drdItemCommandGetByKey["Showed"]);
                    intRecord++;
                }

                cmbItemCommandGetByKey.Dispose();
                // The reader is closed here and again in finally; closing an already closed reader
                // has no effect.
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
                // A failed query and a missing record both return false, so the caller cannot tell
                // them apart.
                return false;
            }
            finally
            {
                if (drdItemCommandGetByKey != null)
                    drdItemCommandGetByKey.Close();
            }
        }

        #endregion

        #region Add
        
        /// <summary>
        /// Inserts a new record in the database.
        /// </summary>
        /// <returns>
        /// Returns<c>bool</c> if the operation is successful or not.
        /// </returns>
        
        public bool Add()
        {
            try
            {

                // Name is the key column used by GetByKey, Delete and Update; inserting a Name
                // that already exists may fail or create duplicates, depending on how the table is
                // defined.
                string strSQLCom = "" + 
                    "INSERT INTO ListSitatexType(Name, Description, Used, Showed)" +
                    "VALUES(@Name, @Description, @Used, @Showed)";

                SqlCommand cmbItemCommandAdd = new SqlCommand(strSQLCom, cnnCls);
                SqlParameter prmName = new SqlParameter("@Name", SqlDbType.VarChar ,4);
                prmName.Value = mvarName;
                cmbItemCommandAdd.Parameters.Add(prmName);
                SqlParameter prmDescription = new SqlParameter("@Description", SqlDbType.VarChar ,50);
                prmDescription.Value = mvarDescription;
                cmbItemCommandAdd.Parameters.Add(prmDescription);
                SqlParameter prmUsed = new SqlParameter("@Used", SqlDbType.Bit);
                prmUsed.Value = mvarUsed;
                cmbItemCommandAdd.Parameters.Add(prmUsed);
                SqlParameter prmShowed = new SqlParameter("@Showed", SqlDbType.Bit);
                prmShowed.Value = mvarShowed;
                cmbItemCommandAdd.Parameters.Add(prmShowed);

                // Any database error, such as a constraint violation, is caught below and reported
                // only as false.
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
        /// <returns>
        /// Returns<c>bool</c> if the operation is successful or not.
        /// </returns>
        
        public bool Delete()
        {
            try
            {
               
                string strSQLCom = "DELETE FROM ListSitatexType WHERE Name = @Name";

                SqlCommand cmbItemCommandDelete = new SqlCommand(strSQLCom, cnnCls);
                SqlParameter prmA = new SqlParameter("@Name", SqlDbType.VarChar , 4);
                prmA.Value = mvarName;
                cmbItemCommandDelete.Parameters.Add(prmA);

                // Returns true even when no row matched the Name, since the number of affected
                // rows is ignored.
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
        /// <returns>
        /// Returns<c>bool</c> if the operation is successful or not.
        /// </returns>
        
        public bool Update()
        {
            try
            {
                             
                // Name is used only to locate the row, so a record's key cannot be changed through
                // Update.
                string strSQLCom = "" + 
                    "UPDATE ListSitatexType " +
                    "SET " +
                    " Description = @Description, " +
                    "Used = @Used, " +
                    "Showed = @Showed " +
                    "WHERE " +
                    "Name = @Name";

                SqlCommand cmbItemCommandUpdate = new SqlCommand(strSQLCom, cnnCls);
                SqlParameter prmDescription = new SqlParameter("@Description", SqlDbType.VarChar ,50);
                prmDescription.Value = mvarDescription;
                cmbItemCommandUpdate.Parameters.Add(prmDescription);
                SqlParameter prmName = new SqlParameter("@Name", SqlDbType.VarChar ,4);
                prmName.Value = mvarName;
                cmbItemCommandUpdate.Parameters.Add(prmName);
                SqlParameter prmUsed = new SqlParameter("@Used", SqlDbType.Bit);
                prmUsed.Value = mvarUsed;
                cmbItemCommandUpdate.Parameters.Add(prmUsed);
                SqlParameter prmShowed = new SqlParameter("@Showed", SqlDbType.Bit);
                prmShowed.Value = mvarShowed;
                cmbItemCommandUpdate.Parameters.Add(prmShowed);

                // Returns true even when no row has the given Name.
                cmbItemCommandUpdate.ExecuteNonQuery();
                return true;

            }
            catch (Exception oEX)
            {
                Console.WriteLine(oEX.Message);
                return false;
            }
        }

        #endregion
       

        /// <summary>
        /// Clears the fields so that a following Add or GetByKey does not pick up values left from
        /// an earlier record.
        /// </summary>
        public void ResetAll()
        {
            mvarName = string.Empty;
            mvarDescription = string.Empty;
            mvarUsed = false;
            mvarShowed = false;
        }

    }
}

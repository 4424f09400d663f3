using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace ListDll
{
    /// <summary>
    /// Encapsulates queries for the list of Task.
    /// </summary>
    /// <remarks>
    /// <list type="table">
    /// <listheader>
    /// <term>Operation</term>
    /// <description>Expected results</description>
    /// </listheader>
    /// <item>
    /// <term>GetAll</term>
    /// <description>GetAll Method selects all the available list of Task.</description>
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
    

    public class clsListTask
    {

        /// <summary>
        /// Must be set to an open connection before any query method is called; no method here
        /// opens or closes it.
        /// </summary>
        public SqlConnection cnnCls;
        private string mvarTaskId;
        private string mvarTaskName;
        #region Properties
       
        public string TaskId
        {
            get { return mvarTaskId; }
            set { mvarTaskId = value; }
        }
       
        public string TaskName
        {
            get { return mvarTaskName; }
            set { mvarTaskName = value; }
        }

        #endregion

        #region GetAll
        
        /// <summary>
        /// Gets all the records in List of Task.
        /// </summary>
        /// <returns>DataSet with all Task records, or null on error.</returns>
        
        public DataSet GetAll()
        {
            try
            {
                string strSQLCom = "SELECT * FROM ListTask";

                SqlDataAdapter adsItemCommandGetAll = new SqlDataAdapter(strSQLCom, cnnCls);
                DataSet dtsItemCommandGetAll = new DataSet();

                adsItemCommandGetAll.Fill(dtsItemCommandGetAll, "ListTask");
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

        
        #region GetByKey
        
        /// <summary>
        /// Get a specified record in List of Task.
        /// </summary>
        /// <returns>
        /// true if a record with the current TaskId was found and loaded into the properties.
        /// </returns>

        public bool GetByKey()
        {

            SqlDataReader drdItemCommandGetByKey = null;

            try
            {

                string strSQLCom = "SELECT * FROM ListTask WHERE TaskId = @TaskId";

                SqlCommand cmbItemCommandGetByKey = new SqlCommand(strSQLCom, cnnCls);
                // The parameter size is 20, so any longer TaskId is cut to 20 characters before
                // the lookup.
                SqlParameter prmA = new SqlParameter("@TaskId", SqlDbType.VarChar , 20);
                prmA.Value = mvarTaskId;
                cmbItemCommandGetByKey.Parameters.Add(prmA);

                drdItemCommandGetByKey = cmbItemCommandGetByKey.ExecuteReader();

                int intRecord=0;

                // When more than one row matches, the properties keep the values of the last row
                // read.
                while (drdItemCommandGetByKey.Read())
                {
                    
                    mvarTaskId = Convert.ToString(drdItemCommandGetByKey["TaskId"]);
                    // A NULL TaskName becomes an empty string, because Convert.ToString returns an
                    // empty string for DBNull.
                    mvarTaskName = Convert.ToString(drdItemCommandGetByKey["TaskName"]);
                    intRecord++;
                }

                cmbItemCommandGetByKey.Dispose();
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
                // A failed query and a missing record both return false.
                return false;
            }
            finally
            {
                if (drdItemCommandGetByKey != null)
                    drdItemCommandGetByKey.Close();
            }
        }

        /// <summary>
        /// Returns the TaskId of every task whose AssignMethod is exactly 'Free Text'. The result
        /// is an empty array, never null, when nothing matches or an error occurs.
        /// </summary>
        public string[] GetFreeTextAssgnedTask()
        {
            string[] strTasklist = new string[0];

            try
            {

                string strSQLCom = "SELECT * FROM ListTask WHERE AssignMethod = 'Free Text'";

                SqlDataAdapter adsItemCommandGetAll = new SqlDataAdapter(strSQLCom, cnnCls);
                DataSet dtsItemCommandGetAll = new DataSet();

                adsItemCommandGetAll.Fill(dtsItemCommandGetAll, "ListTask");
                adsItemCommandGetAll.Dispose();

                // Fill always adds the named table, so when nothing matches this check still
                // passes and an empty array comes back.
                if (dtsItemCommandGetAll != null && dtsItemCommandGetAll.Tables.Count > 0)
                {
                    try
                    {
                        strTasklist = new string[dtsItemCommandGetAll.Tables[0].Rows.Count];
                        for (int intCntr = 0; intCntr < dtsItemCommandGetAll.Tables[0].Rows.Count; intCntr++)
                        {
                            // Each row contributes its TaskId; a NULL TaskId becomes an empty
                            // string.
                            strTasklist[intCntr] = dtsItemCommandGetAll.Tables[0].Rows[intCntr]["TaskId"].ToString();
                        }
                    }
                    catch
                    {

                    }

                }
                return strTasklist;

            }
            catch (Exception oEX)
            {
                Console.WriteLine(oEX.Message);
                return new string[0];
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

                // AssignMethod is not set by this insert, so a new task is left out of
                // GetFreeTextAssgnedTask unless the database gives that column a default of 'Free
                // Text'.
                string strSQLCom = "" + 
                    "INSERT INTO ListTask(TaskId, TaskName) " +
                    "VALUES(@TaskId, @TaskName)";

                SqlCommand cmbItemCommandAdd = new SqlCommand(strSQLCom, cnnCls);
                SqlParameter prmTaskId = new SqlParameter("@TaskId", SqlDbType.VarChar ,20);
                prmTaskId.Value = mvarTaskId;
                cmbItemCommandAdd.Parameters.Add(prmTaskId);
                SqlParameter prmTaskName = new SqlParameter("@TaskName", SqlDbType.VarChar ,50);
                prmTaskName.Value = mvarTaskName;
                cmbItemCommandAdd.Parameters.Add(prmTaskName);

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
               
                string strSQLCom = "DELETE FROM ListTask WHERE TaskId = @TaskId";

                SqlCommand cmbItemCommandDelete = new SqlCommand(strSQLCom, cnnCls);
                SqlParameter prmA = new SqlParameter("@TaskId", SqlDbType.VarChar , 20);
                prmA.Value = mvarTaskId;
                cmbItemCommandDelete.Parameters.Add(prmA);

                // Returns true even when no row had the given TaskId.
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
                             
                // TaskId is used only to locate the row and is never changed by Update.
                string strSQLCom = "" + 
                    "UPDATE ListTask " +
                    "SET " +
                    " TaskName = @TaskName " +
                    "WHERE " +
                    "TaskId = @TaskId";

                SqlCommand cmbItemCommandUpdate = new SqlCommand(strSQLCom, cnnCls);
                SqlParameter prmTaskName = new SqlParameter("@TaskName", SqlDbType.VarChar ,50);
                prmTaskName.Value = mvarTaskName;
                cmbItemCommandUpdate.Parameters.Add(prmTaskName);
                SqlParameter prmTaskId = new SqlParameter("@TaskId", SqlDbType.VarChar ,20);
                prmTaskId.Value = mvarTaskId;
                cmbItemCommandUpdate.Parameters.Add(prmTaskId);

                // Returns true even when no row matched.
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
            mvarTaskId = string.Empty;
            mvarTaskName = string.Empty;
        }
    }
}

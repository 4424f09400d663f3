using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace ListDll
{
    /// <summary>
    /// Encapsulates queries for the list of Unit.
    /// </summary>
    /// <remarks>
    /// <list type="table">
    /// <listheader>
    /// <term>Operation</term>
    /// <description>Expected results</description>
    /// </listheader>
    /// <item>
    /// <term>GetAll</term>
    /// <description>GetAll Method selects all the available list of Unit.</description>
    /// </item>
    /// <item>
    /// <term>GetByServiceCode</term>
    /// <description>Selects all Unit based on service code.</description>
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
    

    public class clsListUnit
    {
        

        /// <summary>
        /// Must be set to an open connection before any query method is called; no method here
        /// opens or closes it.
        /// </summary>
        public SqlConnection cnnCls;
        private string mvarUnit;
        /// <summary>
        /// The spelling "Desciption" matches the column name used in every SQL statement in this
        /// class, so renaming it here alone would break the queries.
        /// </summary>
        private string mvarDesciption;
        private string mvarServiceCode;

        #region Properties
       
        public string Unit
        {
            get { return mvarUnit; }
            set { mvarUnit = value; }
        }
       
        public string Desciption
        {
            get { return mvarDesciption; }
            set { mvarDesciption = value; }
        }
        
        public string ServiceCode
        {
            get { return mvarServiceCode; }
            set { mvarServiceCode = value; }
        }
        
        #endregion

        #region GetAll
        
        /// <summary>
        /// Gets all the records in List of Unit.
        /// </summary>
        /// <returns>DataSet with all Unit records, or null on error.</returns>
        
        public DataSet GetAll()
        {
            try
            {
                string strSQLCom = "SELECT * FROM ListUnit";

                SqlDataAdapter adsItemCommandGetAll = new SqlDataAdapter(strSQLCom, cnnCls);
                DataSet dtsItemCommandGetAll = new DataSet();

                adsItemCommandGetAll.Fill(dtsItemCommandGetAll, "ListUnit");
                adsItemCommandGetAll.Dispose();
                return dtsItemCommandGetAll;

            }
            catch (Exception oEX)
            {
                Console.WriteLine(oEX.Message);
                return null;
            }
        }

        /// <summary>
        /// Filters on the ServiceCode property, which must be set before the call. A null
        /// ServiceCode matches no rows, because comparing with NULL in SQL is never true.
        /// </summary>
        public DataSet GetByServiceCode()
        {
            try
            {

                string strSQLCom = "SELECT * FROM ListUnit " +
                                    " WHERE ServiceCode = @ServiceCode";

                SqlCommand cmbItemCommandGetByKey = new SqlCommand(strSQLCom, cnnCls);
                // The parameter size is 3, so any longer code is cut to 3 characters before the
                // comparison.
                SqlParameter prmA = new SqlParameter("@ServiceCode", SqlDbType.VarChar, 3);
                prmA.Value = mvarServiceCode;
                cmbItemCommandGetByKey.Parameters.Add(prmA);


                // The adapter runs the parameterised command, unlike GetAll, which runs plain SQL
                // text.
                SqlDataAdapter adsItemCommandGetAll = new SqlDataAdapter(cmbItemCommandGetByKey);
                DataSet dtsItemCommandGetAll = new DataSet();

                adsItemCommandGetAll.Fill(dtsItemCommandGetAll, "ListUnit");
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
        /// Get a specified record in List of Unit.
        /// </summary>
        /// <returns>
        /// true if a record with the current Unit was found and loaded into the properties.
        /// </returns>

        public bool GetByKey()
        {

            SqlDataReader drdItemCommandGetByKey = null;

            try
            {

                string strSQLCom = "SELECT * FROM ListUnit WHERE Unit = @Unit";

                SqlCommand cmbItemCommandGetByKey = new SqlCommand(strSQLCom, cnnCls);
                // The parameter size is 10, so any longer Unit value is cut to 10 characters
                // before the lookup.
                SqlParameter prmA = new SqlParameter("@Unit", SqlDbType.VarChar , 10);
                prmA.Value = mvarUnit;
                cmbItemCommandGetByKey.Parameters.Add(prmA);

                drdItemCommandGetByKey = cmbItemCommandGetByKey.ExecuteReader();

                int intRecord=0;

                // When more than one row matches, the properties keep the values of the last row
                // read.
                while (drdItemCommandGetByKey.Read())
                {
                    
                    mvarUnit = Convert.ToString(drdItemCommandGetByKey["Unit"]);
                    // A NULL value in either text column becomes an empty string.
                    mvarDesciption = Convert.ToString(drdItemCommandGetByKey["Desciption"]);
                    mvarServiceCode = Convert.ToString(drdItemCommandGetByKey["ServiceCode"]);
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

                string strSQLCom = "" + 
                    "INSERT INTO ListUnit(Unit, Desciption, ServiceCode) " +
                    "VALUES(@Unit, @Desciption, @ServiceCode)";

                SqlCommand cmbItemCommandAdd = new SqlCommand(strSQLCom, cnnCls);
                SqlParameter prmUnit = new SqlParameter("@Unit", SqlDbType.VarChar ,10);
                prmUnit.Value = mvarUnit;
                cmbItemCommandAdd.Parameters.Add(prmUnit);
                // The description is limited to 30 characters here, shorter than the 50 allowed in
                // the other list classes.
                SqlParameter prmDesciption = new SqlParameter("@Desciption", SqlDbType.VarChar ,30);
                prmDesciption.Value = mvarDesciption;
                cmbItemCommandAdd.Parameters.Add(prmDesciption);
                SqlParameter prmServiceCode = new SqlParameter("@ServiceCode", SqlDbType.VarChar, 3);
                prmServiceCode.Value = mvarServiceCode;
                cmbItemCommandAdd.Parameters.Add(prmServiceCode);

                // Any constraint or duplicate-key error is caught below and reported only as
                // false.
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
               
                string strSQLCom = "DELETE FROM ListUnit WHERE Unit = @Unit";

                SqlCommand cmbItemCommandDelete = new SqlCommand(strSQLCom, cnnCls);
                SqlParameter prmA = new SqlParameter("@Unit", SqlDbType.VarChar , 10);
                prmA.Value = mvarUnit;
                cmbItemCommandDelete.Parameters.Add(prmA);

                // Returns true even when no row had the given Unit.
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
                             
                // Both Desciption and ServiceCode are overwritten, so a caller that changes only
                // one must first load the other, for example with GetByKey.
                string strSQLCom = "" + 
                    "UPDATE ListUnit " +
                    "SET " +
                    " Desciption = @Desciption, " +
                    " ServiceCode = @ServiceCode " +
                    "WHERE " +
                    "Unit = @Unit";

                SqlCommand cmbItemCommandUpdate = new SqlCommand(strSQLCom, cnnCls);
                SqlParameter prmDesciption = new SqlParameter("@Desciption", SqlDbType.VarChar ,30);
                prmDesciption.Value = mvarDesciption;
                cmbItemCommandUpdate.Parameters.Add(prmDesciption);
                SqlParameter prmServiceCode = new SqlParameter("@ServiceCode", SqlDbType.VarChar, 3);
                prmServiceCode.Value = mvarServiceCode;
                cmbItemCommandUpdate.Parameters.Add(prmServiceCode);
                SqlParameter prmUnit = new SqlParameter("@Unit", SqlDbType.VarChar ,10);
                prmUnit.Value = mvarUnit;
                cmbItemCommandUpdate.Parameters.Add(prmUnit);              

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
            mvarUnit = string.Empty;
            mvarDesciption = string.Empty;
            mvarServiceCode = string.Empty;
        }
    }
}

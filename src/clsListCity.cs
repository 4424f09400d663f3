/*
 * Reads and maintains the ListCity table, where each row ties a city code to a name and a country
 * code, and runs two city stored procedures, all over the public cnnCls connection. The City,
 * CityName and Country fields hold one record: the write methods bind them as parameters and
 * GetByKey fills them from the database. Failures are printed to the console and returned as null,
 * false or an empty string, and write failures are also passed to clsListGeneral.WriteErrLogFile.
 */
using System;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Data;

namespace ListDll
{ 
    public class clsListCity
    {
        //	Public
        public SqlConnection cnnCls;

        //	Private
        private string mvarCity;
        private string mvarCityName;
        private string mvarCountry;

        public string City
        {
            get { return mvarCity; }
            set { mvarCity = value; }
        }

        public string CityName
        {
            get { return mvarCityName; }
            set { mvarCityName = value; }
        }

        public string Country
        {
            get { return mvarCountry; }
            set { mvarCountry = value; }
        }

        /// <summary>
        /// Returns every ListCity row, in no set order, in a table named ListCity, or null on
        /// failure.
        /// </summary>
        public DataSet GetAll()
        {
            try
            {
                // 	Fetch recordset
                string strSQLComm = "SELECT * FROM ListCity";
                SqlDataAdapter objAdapter = new SqlDataAdapter(strSQLComm, cnnCls);
                DataSet objDataSet = new DataSet();
                objAdapter.Fill(objDataSet, "ListCity");
                objAdapter.Dispose();
                return objDataSet;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Runs Sel_CityLocalAirport with no parameters and returns its rows in a table named City,
        /// or null on failure.
        /// </summary>
        public DataSet GetLocalAirports()
        {
            try
            {
                SqlCommand cmdCommand = new SqlCommand("Sel_CityLocalAirport", cnnCls);
                cmdCommand.CommandType = CommandType.StoredProcedure;
                SqlDataAdapter objAdapter = new SqlDataAdapter(cmdCommand);
                DataSet objDataSet = new DataSet();
                objAdapter.Fill(objDataSet, "City");
                objAdapter.Dispose();
                return objDataSet;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Sends the route string to Sel_ListCityRouteType and returns the first column of the
        /// first row as text. If the procedure returns no rows, ExecuteScalar yields null and
        /// ToString throws, so the catch returns an empty string, the same value as any other
        /// failure. A NULL column value also becomes an empty string through DBNull.ToString.
        /// </summary>
        public string GetRouteType(string route)
        {
            try
            {
                SqlCommand cmdCommand = new SqlCommand("Sel_ListCityRouteType", cnnCls);
                cmdCommand.CommandType = CommandType.StoredProcedure;
                // The route text is capped at 30 characters by the parameter size.
                SqlParameter pRoute = new SqlParameter("@Route", SqlDbType.VarChar, 30);
                pRoute.Value = route;
                cmdCommand.Parameters.Add(pRoute);
                SqlDataAdapter objAdapter = new SqlDataAdapter(cmdCommand);
                return cmdCommand.ExecuteScalar().ToString();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return "";
            }
        }

        /// <summary>
        /// Fills all three fields from the row whose City matches the current City field, and
        /// returns true if at least one row was read. With no match the fields keep their previous
        /// values.
        /// </summary>
        public bool GetByKey()
        {
            SqlDataReader dtrView = null;
            try
            {
                string strSQLComm = "SELECT * FROM ListCity WHERE City = @City";
                SqlCommand cmdCommand = new SqlCommand(strSQLComm, cnnCls);
                SqlParameter p1 = new SqlParameter("@City", SqlDbType.VarChar, 3);
                p1.Value = mvarCity;
                cmdCommand.Parameters.Add(p1);
                dtrView = cmdCommand.ExecuteReader();
                int n = 0;
                while (dtrView.Read())
                {
                    mvarCity = Convert.ToString(dtrView["City"]);
                    mvarCityName = Convert.ToString(dtrView["CityName"]);
                    mvarCountry = Convert.ToString(dtrView["Country"]);
                    n++;
                }

                cmdCommand.Dispose();
                dtrView.Close();
                return (n > 0);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return false;
            }
            finally
            {
                if (dtrView != null)
                    dtrView.Close();
            }
        }

        /// <summary>
        /// Inserts the three fields as a new row. A duplicate code or any other rejection is logged
        /// and returned as false rather than thrown.
        /// </summary>
        public bool Add()
        {
            try
            {
                string strSQLComm = "INSERT INTO ListCity(City, CityName, Country) VALUES(@City, @CityName, @Country)";
                SqlCommand cmdCommand = new SqlCommand(strSQLComm, cnnCls);
                SqlParameter p1 = new SqlParameter("@City", SqlDbType.VarChar, 3);
                p1.Value = mvarCity;
                cmdCommand.Parameters.Add(p1);
                SqlParameter p2 = new SqlParameter("@CityName", SqlDbType.VarChar, 50);
                p2.Value = mvarCityName;
                cmdCommand.Parameters.Add(p2);
                SqlParameter p3 = new SqlParameter("@Country", SqlDbType.VarChar, 2);
                p3.Value = mvarCountry;
                cmdCommand.Parameters.Add(p3);
                cmdCommand.ExecuteNonQuery();
                cmdCommand.Dispose();
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                clsListGeneral.WriteErrLogFile(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Unlike the carrier Delete, this removes the row outright, and returns true even when no
        /// row had that code.
        /// </summary>
        public bool Delete()
        {
            try
            {
                string strSQLComm = "DELETE FROM ListCity WHERE City = @City";
                SqlCommand cmdCommand = new SqlCommand(strSQLComm, cnnCls);
                SqlParameter p1 = new SqlParameter("@City", SqlDbType.VarChar, 3);
                p1.Value = mvarCity;
                cmdCommand.Parameters.Add(p1);
                cmdCommand.ExecuteNonQuery();
                cmdCommand.Dispose();
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                clsListGeneral.WriteErrLogFile(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Changes the name and country of the row keyed by the current City; the code itself
        /// serves only as the filter and is not changed.
        /// </summary>
        public bool Update()
        {
            try
            {
                string strSQLComm = "UPDATE ListCity SET  CityName = @CityName,  Country = @Country WHERE City = @City";
                SqlCommand cmdCommand = new SqlCommand(strSQLComm, cnnCls);
                SqlParameter p1 = new SqlParameter("@CityName", SqlDbType.VarChar, 50);
                p1.Value = mvarCityName;
                cmdCommand.Parameters.Add(p1);
                SqlParameter p2 = new SqlParameter("@Country", SqlDbType.VarChar, 2);
                p2.Value = mvarCountry;
                cmdCommand.Parameters.Add(p2);
                SqlParameter p3 = new SqlParameter("@City", SqlDbType.VarChar, 3);
                p3.Value = mvarCity;
                cmdCommand.Parameters.Add(p3);
                cmdCommand.ExecuteNonQuery();
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                clsListGeneral.WriteErrLogFile(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Resets the record to empty strings so that later writes send '' rather than parameters
        /// with no value.
        /// </summary>
        public void ResetAll()
        {
            mvarCity = string.Empty;
            mvarCityName = string.Empty;
            mvarCountry = string.Empty;
        }

    }
}

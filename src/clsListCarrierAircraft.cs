/*
 * Maintains the ListCarrierAircraft link table, which pairs a carrier code with an aircraft code,
 * over the public cnnCls connection. The Carrier and Aircraft fields hold one pair. Callers set
 * them and call a lookup or write method that binds them as parameters, and the two reader lookups
 * copy the found pair back into them. GetByCarrier joins the links to ListAircraft to return full
 * aircraft rows for one carrier. Failures are caught, printed to the console and returned as null
 * or false, and the write methods also hand the message to clsListGeneral.WriteErrLogFile.
 */
using System;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Data;

namespace ListDll
{ 
    public class clsListCarrierAircraft
    {
        //	Public
        public SqlConnection cnnCls;

        //	Private
        private string mvarCarrier;
        private string mvarAircraft;

        public string Carrier
        {
            get { return mvarCarrier; }
            set { mvarCarrier = value; }
        }

        public string Aircraft
        {
            get { return mvarAircraft; }
            set { mvarAircraft = value; }
        }

        /// <summary>
        /// Builds the adapter straight from the SQL text, so no parameters are bound; rows come
        /// back sorted by Aircraft in a table named ListCarrierAircraft.
        /// </summary>
        public DataSet GetAll()
        {
            try
            {
                // 	Fetch recordset
                string strSQLComm = "SELECT * FROM ListCarrierAircraft Order By Aircraft";
                SqlDataAdapter objAdapter = new SqlDataAdapter(strSQLComm, cnnCls);
                DataSet objDataSet = new DataSet();
                objAdapter.Fill(objDataSet, "ListCarrierAircraft");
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
        /// Returns one row per link of the current Carrier, each with every ListAircraft column for
        /// that aircraft, in a table named CarrierAircraft. Because the join is an inner join, a
        /// link whose aircraft has no ListAircraft row is left out.
        /// </summary>
        public DataSet GetByCarrier()
        {
            try
            {
                // 	Fetch recordset
                string strSQLComm = "SELECT a.Carrier, b.*  FROM ListCarrierAircraft a, ListAircraft b " +
                                    " WHERE a.Aircraft = b.Aircraft " +
                                    " AND Carrier = @Carrier Order By a.Aircraft";
                SqlCommand cmdCommand = new SqlCommand(strSQLComm, cnnCls);
                SqlParameter pCarrier = new SqlParameter("@Carrier", SqlDbType.VarChar, 2);
                pCarrier.Value = mvarCarrier;
                cmdCommand.Parameters.Add(pCarrier);
                SqlDataAdapter objAdapter = new SqlDataAdapter(cmdCommand);
                DataSet objDataSet = new DataSet();
                objAdapter.Fill(objDataSet, "CarrierAircraft");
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
        /// Looks up by Aircraft alone, so it finds which carrier holds the current aircraft and
        /// writes that carrier into the Carrier field. If the aircraft is linked to several
        /// carriers, each row overwrites the fields and the last row read wins. With zero rows both
        /// fields stay unchanged and the result is false.
        /// </summary>
        public bool GetByKey()
        {
            SqlDataReader dtrView = null;
            try
            {
                string strSQLComm = "SELECT * FROM ListCarrierAircraft WHERE Aircraft = @Aircraft";
                SqlCommand cmdCommand = new SqlCommand(strSQLComm, cnnCls);
                SqlParameter p1 = new SqlParameter("@Aircraft", SqlDbType.VarChar, 10);
                p1.Value = mvarAircraft;
                cmdCommand.Parameters.Add(p1);
                dtrView = cmdCommand.ExecuteReader();
                int n = 0;
                while (dtrView.Read())
                {
                    mvarCarrier = Convert.ToString(dtrView["Carrier"]);
                    mvarAircraft = Convert.ToString(dtrView["Aircraft"]);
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
        /// Tests whether the exact pair in the two fields exists. On a match the fields are
        /// refilled from the stored row, so the bool is the main result.
        /// </summary>
        public bool GetByCarrierAircraft()
        {
            SqlDataReader dtrView = null;
            try
            {
                string strSQLComm = "SELECT * FROM ListCarrierAircraft" +
                                    " WHERE Carrier = @Carrier And Aircraft = @Aircraft";
                SqlCommand cmdCommand = new SqlCommand(strSQLComm, cnnCls);
                SqlParameter p1 = new SqlParameter("@Carrier", SqlDbType.VarChar, 2);
                p1.Value = mvarCarrier;
                cmdCommand.Parameters.Add(p1);
                SqlParameter p2 = new SqlParameter("@Aircraft", SqlDbType.VarChar, 10);
                p2.Value = mvarAircraft;
                cmdCommand.Parameters.Add(p2);
                dtrView = cmdCommand.ExecuteReader();
                int n = 0;
                while (dtrView.Read())
                {
                    mvarCarrier = Convert.ToString(dtrView["Carrier"]);
                    mvarAircraft = Convert.ToString(dtrView["Aircraft"]);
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
        /// Inserts the pair as it stands. Any rejection by the database is logged and comes back as
        /// false rather than an exception.
        /// </summary>
        public bool Add()
        {
            try
            {
                string strSQLComm = "INSERT INTO ListCarrierAircraft(Carrier, Aircraft) " +
                                    "VALUES(@Carrier, @Aircraft)";
                SqlCommand cmdCommand = new SqlCommand(strSQLComm, cnnCls);
                SqlParameter p1 = new SqlParameter("@Carrier", SqlDbType.VarChar, 2);
                p1.Value = mvarCarrier;
                cmdCommand.Parameters.Add(p1);
                SqlParameter p2 = new SqlParameter("@Aircraft", SqlDbType.VarChar, 10);
                p2.Value = mvarAircraft;
                cmdCommand.Parameters.Add(p2);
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
        /// Removes only the row matching both fields, and returns true even when nothing matched.
        /// </summary>
        public bool Delete()
        {
            try
            {
                string strSQLComm = "DELETE FROM ListCarrierAircraft WHERE Carrier = @Carrier AND Aircraft = @Aircraft ";
                SqlCommand cmdCommand = new SqlCommand(strSQLComm, cnnCls);
                SqlParameter p1 = new SqlParameter("@Carrier", SqlDbType.VarChar, 2);
                p1.Value = mvarCarrier;
                cmdCommand.Parameters.Add(p1);
                SqlParameter p2 = new SqlParameter("@Aircraft", SqlDbType.VarChar, 10);
                p2.Value = mvarAircraft;
                cmdCommand.Parameters.Add(p2);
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
        /// Removes every link of the current Carrier, whatever the Aircraft field holds. For
        /// example, a carrier linked to three aircraft loses all three rows in this one statement.
        /// </summary>
        public bool DeleteByCarrier()
        {
            try
            {
                string strSQLComm = "DELETE FROM ListCarrierAircraft WHERE Carrier = @Carrier";
                SqlCommand cmdCommand = new SqlCommand(strSQLComm, cnnCls);
                SqlParameter p1 = new SqlParameter("@Carrier", SqlDbType.VarChar, 2);
                p1.Value = mvarCarrier;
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
        /// Moves the current Aircraft to the current Carrier by giving every link row with that
        /// aircraft the new carrier. An aircraft listed under two carriers therefore ends up with
        /// two rows under the same carrier.
        /// </summary>
        public bool Update()
        {
            try
            {
                string strSQLComm = "UPDATE ListCarrierAircraft SET  Carrier = @Carrier WHERE Aircraft = @Aircraft";
                SqlCommand cmdCommand = new SqlCommand(strSQLComm, cnnCls);
                SqlParameter p1 = new SqlParameter("@Carrier", SqlDbType.VarChar, 2);
                p1.Value = mvarCarrier;
                cmdCommand.Parameters.Add(p1);
                SqlParameter p2 = new SqlParameter("@Aircraft", SqlDbType.VarChar, 10);
                p2.Value = mvarAircraft;
                cmdCommand.Parameters.Add(p2);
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
        /// Sets both fields to empty strings so that later calls send '' instead of a parameter
        /// with no value.
        /// </summary>
        public void ResetAll()
        {
            mvarCarrier = string.Empty;
            mvarAircraft = string.Empty;
        }

    }
}

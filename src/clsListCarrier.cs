/*
 * Reads and writes rows of the ListCarrier table and runs several carrier stored procedures over
 * one SqlConnection held in the public cnnCls field. Callers set cnnCls and the properties, then
 * call a method. GetByKey, Add, Update, Delete and CheckGhldCustomer bind the private fields as
 * parameters, and GetByKey also copies the found row back into them. List and report methods
 * return a DataSet holding one named table, and the rest report success as a bool. Every method
 * catches its own exceptions, prints the message to the console and returns null or false instead
 * of throwing; Add, Update and Delete also pass the message to clsListGeneral.WriteErrLogFile.
 */
using System;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Data;

namespace ListDll
{ 
    /// <summary>
    /// Each instance holds one carrier record in its fields, and cnnCls must be assigned before any
    /// call. Methods that call ExecuteReader, ExecuteScalar or ExecuteNonQuery need the connection
    /// already open, while SqlDataAdapter.Fill opens and closes a closed connection by itself.
    /// </summary>
    public class clsListCarrier
    {
        //	Public
        public SqlConnection cnnCls;

        //	Private
        private string mvarCarrier;
        private string mvarCode3;
        private string mvarCarrierName;
        private string mvarNumericCode;

        public string Carrier
        {
            get { return mvarCarrier; }
            set { mvarCarrier = value; }
        }

        public string Code3
        {
            get { return mvarCode3; }
            set { mvarCode3 = value; }
        }

        public string CarrierName
        {
            get { return mvarCarrierName; }
            set { mvarCarrierName = value; }
        }

        public string NumericCode
        {
            get { return mvarNumericCode; }
            set { mvarNumericCode = value; }
        }

        /// <summary>
        /// Runs Sel_ListCarrierAll with no parameters and returns its rows in a table named
        /// ListCarrier; any failure returns null, so callers must check before reading Tables.
        /// </summary>
        public DataSet GetAll()
        {
            try
            {
                // 	Fetch recordset
                SqlCommand cmdCommand = new SqlCommand("Sel_ListCarrierAll", cnnCls);
                cmdCommand.CommandType = CommandType.StoredProcedure;
                SqlDataAdapter objAdapter = new SqlDataAdapter(cmdCommand);
                DataSet objDataSet = new DataSet();
                objAdapter.Fill(objDataSet, "ListCarrier");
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
        /// Same pattern as GetAll, but the rows land in a table named Carrier, not ListCarrier, so
        /// callers must index the result by that name.
        /// </summary>
        public DataSet GetVietnameseCarriers()
        {
            try
            {
                SqlCommand cmdCommand = new SqlCommand("Sel_CarrierVietnam", cnnCls);
                cmdCommand.CommandType = CommandType.StoredProcedure;
                SqlDataAdapter objAdapter = new SqlDataAdapter(cmdCommand);
                DataSet objDataSet = new DataSet();
                objAdapter.Fill(objDataSet, "Carrier");
                objAdapter.Dispose();
                return objDataSet;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return null;
            }
        }

        public DataSet GetSagsGhldCarriers(DateTime date)
        {
            try
            {
                SqlCommand cmdCommand = new SqlCommand("Sel_ListCarrierSagsGhld", cnnCls);
                cmdCommand.CommandType = CommandType.StoredProcedure;
                // Only @Date is sent, with its time part; the carrier fields play no part in this
                // query.
                SqlParameter pDate = new SqlParameter("@Date", SqlDbType.DateTime);
                pDate.Value = date;
                cmdCommand.Parameters.Add(pDate);
                SqlDataAdapter objAdapter = new SqlDataAdapter(cmdCommand);
                DataSet objDataSet = new DataSet();
                objAdapter.Fill(objDataSet, "Carrier");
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
        /// Asks Chk_SagsCustomer about the current Carrier field on the given date and turns the
        /// single scalar into a bool. Convert.ToBoolean gives false for a null result and true for
        /// any nonzero number. A DBNull, or a string other than True or False, throws, and the
        /// catch turns that into false. So false can mean either a negative answer or an error.
        /// </summary>
        public bool CheckGhldCustomer(DateTime date)
        {
            try
            {
                SqlCommand cmdCommand = new SqlCommand("Chk_SagsCustomer", cnnCls);
                cmdCommand.CommandType = CommandType.StoredProcedure;
                // VarChar size 2 caps the carrier code sent, so a longer value is cut to its first
                // two characters.
                SqlParameter pCarrier = new SqlParameter("@Carrier", SqlDbType.VarChar, 2);
                pCarrier.Value = mvarCarrier;
                cmdCommand.Parameters.Add(pCarrier);
                SqlParameter pDate = new SqlParameter("@Date", SqlDbType.DateTime);
                pDate.Value = date;
                cmdCommand.Parameters.Add(pDate);
                return Convert.ToBoolean(cmdCommand.ExecuteScalar());
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Loads the row whose Carrier equals the current Carrier field into all four fields. n
        /// counts the rows read; with zero rows the fields keep their old values and the result is
        /// false. If several rows matched, each overwrites the last and the final row wins.
        /// Convert.ToString turns a NULL column (DBNull) into an empty string.
        /// </summary>
        public bool GetByKey()
        {
            SqlDataReader dtrView = null;
            try
            {
                string strSQLComm = "SELECT * FROM ListCarrier WHERE Carrier = @Carrier";
                SqlCommand cmdCommand = new SqlCommand(strSQLComm, cnnCls);
                SqlParameter p1 = new SqlParameter("@Carrier", SqlDbType.VarChar, 2);
                p1.Value = mvarCarrier;
                cmdCommand.Parameters.Add(p1);
                dtrView = cmdCommand.ExecuteReader();
                int n = 0;
                while (dtrView.Read())
                {
                    mvarCarrier = Convert.ToString(dtrView["Carrier"]);
                    mvarCode3 = Convert.ToString(dtrView["Code3"]);
                    mvarCarrierName = Convert.ToString(dtrView["CarrierName"]);
                    mvarNumericCode = Convert.ToString(dtrView["NumericCode"]);
                    n++;
                }

                // Closes the reader on the success path. The finally block exists for the case
                // where an exception skips this line, and calling Close again there has no effect.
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
        /// Inserts the four fields as a new ListCarrier row. A duplicate key or any other rejection
        /// raises an exception, which is logged and returned as false. A field that was never set
        /// is null and leaves its parameter without a value, which also fails; ResetAll avoids this
        /// by setting every field to an empty string.
        /// </summary>
        public bool Add()
        {
            try
            {
                string strSQLComm = "INSERT INTO ListCarrier(Carrier, Code3, CarrierName, NumericCode) VALUES(@Carrier, @Code3, @CarrierName, @NumericCode)";
                SqlCommand cmdCommand = new SqlCommand(strSQLComm, cnnCls);
                SqlParameter p1 = new SqlParameter("@Carrier", SqlDbType.VarChar, 2);
                p1.Value = mvarCarrier;
                cmdCommand.Parameters.Add(p1);
                SqlParameter p2 = new SqlParameter("@Code3", SqlDbType.VarChar, 3);
                p2.Value = mvarCode3;
                cmdCommand.Parameters.Add(p2);
                SqlParameter p3 = new SqlParameter("@CarrierName", SqlDbType.VarChar, 50);
                p3.Value = mvarCarrierName;
                cmdCommand.Parameters.Add(p3);
                SqlParameter p4 = new SqlParameter("@NumericCode", SqlDbType.VarChar, 5);
                p4.Value = mvarNumericCode;
                cmdCommand.Parameters.Add(p4);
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
        /// Does not remove the row: it sets Status to 'XXX' for the current Carrier. It returns
        /// true even when no row matched, because the affected-row count from ExecuteNonQuery is
        /// not checked.
        /// </summary>
        public bool Delete()
        {
            try
            {
                string strSQLComm = "UPDATE ListCarrier SET Status = 'XXX' WHERE Carrier = @Carrier";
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
        /// Rewrites Code3, CarrierName and NumericCode in the row keyed by the current Carrier, so
        /// the key itself cannot change here. As with Delete, zero matched rows still yields true.
        /// </summary>
        public bool Update()
        {
            try
            {
                string strSQLComm = "UPDATE ListCarrier SET  Code3 = @Code3,  CarrierName = @CarrierName, " +
                                    "NumericCode = @NumericCode WHERE Carrier = @Carrier";
                SqlCommand cmdCommand = new SqlCommand(strSQLComm, cnnCls);
                SqlParameter p1 = new SqlParameter("@Code3", SqlDbType.VarChar, 3);
                p1.Value = mvarCode3;
                cmdCommand.Parameters.Add(p1);
                SqlParameter p2 = new SqlParameter("@CarrierName", SqlDbType.VarChar, 50);
                p2.Value = mvarCarrierName;
                cmdCommand.Parameters.Add(p2);
                SqlParameter p3 = new SqlParameter("@NumericCode", SqlDbType.VarChar, 5);
                p3.Value = mvarNumericCode;
                cmdCommand.Parameters.Add(p3);
                SqlParameter p4 = new SqlParameter("@Carrier", SqlDbType.VarChar, 2);
                p4.Value = mvarCarrier;
                cmdCommand.Parameters.Add(p4);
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
        /// Passes the three strings unchanged to SMIS_Sel_AirlinesReport. Each is capped at ten
        /// characters by its VarChar size. Returns the rows in a table named Airlines, or null on
        /// any failure.
        /// </summary>
        public DataSet AirlinesReport(string FromSeason, string ToSeason, string Filter)
        {
            try
            {
                // 	Fetch recordset
                SqlCommand cmdCommand = new SqlCommand("SMIS_Sel_AirlinesReport", cnnCls);
                cmdCommand.CommandType = CommandType.StoredProcedure;
                SqlParameter Season1Param = new SqlParameter("@FromSeason", SqlDbType.VarChar, 10);
                Season1Param.Value = FromSeason;
                cmdCommand.Parameters.Add(Season1Param);
                SqlParameter Season2Param = new SqlParameter("@ToSeason", SqlDbType.VarChar, 10);
                Season2Param.Value = ToSeason;
                cmdCommand.Parameters.Add(Season2Param);
                SqlParameter FilterParam = new SqlParameter("@Filter", SqlDbType.VarChar, 10);
                FilterParam.Value = Filter;
                cmdCommand.Parameters.Add(FilterParam);
                SqlDataAdapter objAdapter = new SqlDataAdapter(cmdCommand);
                DataSet objDataSet = new DataSet();
                objAdapter.Fill(objDataSet, "Airlines");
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
        /// Clears the record to empty strings rather than null, so a following Add or Update sends
        /// '' for untouched fields; cnnCls is left as it is.
        /// </summary>
        public void ResetAll()
        {
            mvarCarrier = string.Empty;
            mvarCode3 = string.Empty;
            mvarCarrierName = string.Empty;
            mvarNumericCode = string.Empty;
        }

    }
}

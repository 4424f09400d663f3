/*
 * Maps ListAircraftGroup rows, keyed by the integer AircraftGroupId, onto one object holding a
 * code, a description, an order value and two minimum times. GetAll returns the whole table sorted
 * by Odr, and GetByKey loads one row into the fields by AircraftGroupId through cnnCls. Fields
 * start as empty strings and zeros rather than null.
 */
using System;
using System.Data.SqlClient;
using System.Data;

namespace ListDll
{
    public class clsListAircraftGroup
    {
        /// <summary>
        /// GetByKey calls ExecuteReader, which needs this connection open; GetAll's adapter opens
        /// and closes it itself when it is closed.
        /// </summary>
        public SqlConnection cnnCls;

        private string _code = "";
        public string Code
        {
            get { return _code; }
            set { _code = value; }
        }

        private string _description = "";
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        private int _odr = 0;
        public int Odr
        {
            get { return _odr; }
            set { _odr = value; }
        }

        /// <summary>
        /// MinPushTime, MinParkTime and AircraftGroupId start at 0.
        /// </summary>
        int _minPushTime = 0;
        public int MinPushTime
        {
            get { return _minPushTime; }
            set { _minPushTime = value; }
        }

        int _minParkTime = 0;
        public int MinParkTime
        {
            get { return _minParkTime; }
            set { _minParkTime = value; }
        }

        int _aircraftGroupId = 0;
        public int AircraftGroupId
        {
            get { return _aircraftGroupId; }
            set { _aircraftGroupId = value; }
        }

        /// <summary>
        /// Get all records ordered by Odr.
        /// </summary>
        /// <returns></returns>
        public DataTable GetAll()
        {
            try
            {
                DataSet dsData = new DataSet();
                // Fill without a table name creates a table named "Table", which Tables[0]
                // returns. Exceptions are swallowed without any console output and give null.
                SqlCommand cmdData = new SqlCommand("Select * from ListAircraftGroup Order By Odr", cnnCls);
                cmdData.CommandType = CommandType.Text;
                SqlDataAdapter daData = new SqlDataAdapter(cmdData);
                daData.Fill(dsData);
                daData.Dispose();
                return dsData.Tables[0];
            }
            catch
            {
                return null;
            }
        }

        public bool GetByKey()
        {
            SqlDataReader dtrItem = null;
            try
            {
                string strSQL = "SELECT * FROM ListAircraftGroup "
                                + " WHERE AircraftGroupId = @AircraftGroupId";
                SqlCommand cmdItem;
                SqlParameter parAircraftGroupId;
                cmdItem = new SqlCommand(strSQL, cnnCls);

                // The key is sent as Int straight from the field, which starts at 0, so on a fresh
                // object the query looks for AircraftGroupId 0.
                parAircraftGroupId = new SqlParameter("@AircraftGroupId", SqlDbType.Int);
                parAircraftGroupId.Value = _aircraftGroupId;
                cmdItem.Parameters.Add(parAircraftGroupId);

                dtrItem = cmdItem.ExecuteReader();

                // Only the first row is read. If no row matches, the fields keep their earlier
                // values and the method returns false.
                bool blnFound = dtrItem.Read();
                if (blnFound)
                {
                    // Each column sits in its own empty catch. A missing column, or a NULL in one
                    // of the integer columns, leaves that field unchanged while the rest still
                    // load. AircraftGroupId itself is never overwritten.
                    try
                    {
                        _code = dtrItem["Code"].ToString();
                    }
                    catch { }

                    try
                    {
                        _description = dtrItem["Description"].ToString();
                    }
                    catch { }
                    try
                    {
                        _odr = Convert.ToInt32(dtrItem["Odr"]);
                    }
                    catch { }
                    try
                    {
                        _minPushTime = Convert.ToInt32(dtrItem["MinPushTime"]);
                    }
                    catch { }
                    try
                    {
                        _minParkTime = Convert.ToInt32(dtrItem["MinParkTime"]);
                    }
                    catch { }
                }
                // The reader is closed here and again in finally; the finally covers the paths
                // where an exception skips this line.
                cmdItem.Dispose();
                dtrItem.Close();
                return blnFound;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return false;
            }
            finally
            {
                if (dtrItem != null)
                    dtrItem.Close();
            }
        }

    }
}

/*
 * Keeps one ListClassDefine row (Carrier, Master and Equivalent) in private fields and moves it to
 * and from SQL Server over the caller's connection in cnnCls. Reads either fill a DataSet or, in
 * GetByKey, copy the matched row back into the fields. Writes call stored procedures with the
 * current field values plus a user id passed in. The caller sets cnnCls and the key properties
 * first, then calls a method, and can use ResetAll to blank the fields between records. Every
 * method catches its own exceptions, writes the message to the console and returns null or false
 * instead of throwing.
 */
using System;
using System.Data.SqlClient;
using System.Data;

namespace ListDll
{
	public class clsListClassDefine
	{
		/// <summary>
		/// Must be assigned before any call. GetAll and GetByCarrier use SqlDataAdapter.Fill, which
		/// opens a closed connection and closes it again. GetByKey and the write methods call
		/// ExecuteReader or ExecuteNonQuery, which need the connection already open.
		/// </summary>
		public SqlConnection cnnCls;

		public String Carrier
		{
			get{return mvarCarrier;}
			set{mvarCarrier = value;}
		}
		private string mvarCarrier;

		public String Master
		{
			get{return mvarMaster;}
			set{mvarMaster = value;}
		}
		private string mvarMaster;


		public String Equivalent
		{
			get{return mvarEquivalent;}
			set{mvarEquivalent = value;}
		}
		private string mvarEquivalent;


		/// <summary>
		/// Construction
		/// </summary>
		public clsListClassDefine() 
		{	
		}

		/// <returns>DataSet</returns>
		public DataSet GetAll()
		{
			// On any error the message goes to the console and null is returned, so callers must
			// check for null before reading tables.
			try
			{
				string sSql = "SELECT * FROM ListClassDefine"; 
			
				SqlDataAdapter dtsSql = new SqlDataAdapter(sSql, cnnCls);
				DataSet dstSql = new DataSet();
				// The table inside the DataSet is named "ListClassDefine", and callers look it up
				// by that name.
				dtsSql.Fill(dstSql, "ListClassDefine");
				dtsSql.Dispose();
				return dstSql;
			}
			catch (Exception err) 
			{
				Console.WriteLine(err.Message);
				return null;
			}
		}

		/// <summary>
		/// Filters on the Carrier property, so set it before calling.
		/// </summary>
		public DataSet GetByCarrier()
		{
			try
			{
				// Rows sort by Master with 'F' first, then 'C', then every other value in no fixed
				// order. For Master values C, X, F the result is F, C, X.
				string sSql = "SELECT * FROM ListClassDefine " +
							"WHERE Carrier = @Carrier " +
                            " ORDER BY case when Master = 'F' then 1 when Master = 'C' then 2 else 3 end";
				SqlCommand cmdSql = new SqlCommand(sSql, cnnCls);
				SqlParameter parCarrier = new SqlParameter("@Carrier", SqlDbType.VarChar, 2);
				parCarrier.Value = mvarCarrier;
				cmdSql.Parameters.Add(parCarrier);
				

				SqlDataAdapter dtsSql = new SqlDataAdapter(cmdSql);
				DataSet dstSql = new DataSet();
				dtsSql.Fill(dstSql, "ListClassDefine");
				dtsSql.Dispose();

				return dstSql;
			}
			catch (Exception err) 
			{
				Console.WriteLine(err.Message);
				return null;
			}
		}
		/// <returns>True/False</returns>
		public bool GetByKey()
		{
			// Starts as null outside the try so the finally block can tell whether ExecuteReader
			// was reached. It then closes the reader even after an exception, which frees cnnCls
			// for later commands.
			SqlDataReader dtrSql = null;
			try
			{
				string sSql = "SELECT * FROM ListClassDefine " +
					"WHERE Carrier = @Carrier AND Master = @Master";
				SqlCommand cmdSql = new SqlCommand(sSql, cnnCls);
				SqlParameter parCarrier = new SqlParameter("@Carrier", SqlDbType.VarChar, 2);
				parCarrier.Value = mvarCarrier;
				cmdSql.Parameters.Add(parCarrier);
				SqlParameter parMaster = new SqlParameter("@Master", SqlDbType.VarChar, 1);
				parMaster.Value = mvarMaster;
				cmdSql.Parameters.Add(parMaster);

				dtrSql = cmdSql.ExecuteReader();
				int iFound = 0;
				// Each matched row overwrites all three fields, so if several rows came back the
				// last one read stays. With no match the fields keep what the caller set.
				while (dtrSql.Read())
				{
					// Convert.ToString turns a database NULL into an empty string.
					mvarCarrier = Convert.ToString(dtrSql["Carrier"]);
					mvarMaster = Convert.ToString(dtrSql["Master"]);
					mvarEquivalent = Convert.ToString(dtrSql["Equivalent"]);

					iFound ++;
				}
				
				cmdSql.Dispose();
				dtrSql.Close();

				// True only when at least one row matched the Carrier and Master pair.
				return iFound > 0;
			}
			catch (Exception err) 
			{
				Console.WriteLine(err.Message);
				return false;
			}
			finally
			{
				if (dtrSql != null) dtrSql.Close();
			}
		}

		/// <returns>True/False</returns>
		public bool Add(string strUserId)
		{
			// Sends Carrier, Master, Equivalent and the caller's user id to Ins_ListClassDefine.
			// True means only that no exception was raised, since the row count from
			// ExecuteNonQuery is not read.
			try
			{
				string sSql = "Ins_ListClassDefine";
				
				SqlCommand cmdSql = new SqlCommand(sSql, cnnCls);
                cmdSql.CommandType = CommandType.StoredProcedure;
				SqlParameter parCarrier = new SqlParameter("@Carrier", SqlDbType.VarChar, 2);
				parCarrier.Value = mvarCarrier;
				cmdSql.Parameters.Add(parCarrier);
				SqlParameter parMaster = new SqlParameter("@Master", SqlDbType.VarChar, 1);
				parMaster.Value = mvarMaster;
				cmdSql.Parameters.Add(parMaster);
				SqlParameter parEquivalent = new SqlParameter("@Equivalent", SqlDbType.VarChar, 50);
				parEquivalent.Value = mvarEquivalent;
				cmdSql.Parameters.Add(parEquivalent);
                SqlParameter parUserId = new SqlParameter("@UserId", SqlDbType.VarChar, 20);
                parUserId.Value = strUserId;
                cmdSql.Parameters.Add(parUserId);
				
				cmdSql.ExecuteNonQuery();
				cmdSql.Dispose();
				return true;
			}
			catch (Exception err) 
			{
				Console.WriteLine(err.Message);
				return false;
			}
		}


		/// <summary>
		/// Sends the Carrier and Master pair with the user id to Del_ListClassDefine. It returns
		/// true whenever nothing throws, including when no row matched.
		/// </summary>
		public bool Delete(string strUserId)
		{
			try
			{
				string sSql = "Del_ListClassDefine"; 

				SqlCommand cmdSql = new SqlCommand(sSql, cnnCls);
                cmdSql.CommandType = CommandType.StoredProcedure;
				SqlParameter parCarrier = new SqlParameter("@Carrier", SqlDbType.VarChar, 2);
				parCarrier.Value = mvarCarrier;
				cmdSql.Parameters.Add(parCarrier);
				SqlParameter parMaster = new SqlParameter("@Master", SqlDbType.VarChar, 1);
				parMaster.Value = mvarMaster;
				cmdSql.Parameters.Add(parMaster);
                SqlParameter parUserId = new SqlParameter("@UserId", SqlDbType.VarChar, 20);
                parUserId.Value = strUserId;
                cmdSql.Parameters.Add(parUserId);

                cmdSql.ExecuteNonQuery();
				cmdSql.Dispose();
				return true;
			}
			catch (Exception err) 
			{
				Console.WriteLine(err.Message);
				return false;
			}
		}

        /// <summary>
        /// Unlike Delete, this passes no Master to its procedure, only Carrier and the user id.
        /// </summary>
        public bool DeleteByCarrier(string strUserId)
		{
			try
			{
                string sSql = "Del_ListClassDefineByCarrier";

				SqlCommand cmdSql = new SqlCommand(sSql, cnnCls);
                cmdSql.CommandType = CommandType.StoredProcedure;
				SqlParameter parCarrier = new SqlParameter("@Carrier", SqlDbType.VarChar, 2);
				parCarrier.Value = mvarCarrier;
				cmdSql.Parameters.Add(parCarrier);
                SqlParameter parUserId = new SqlParameter("@UserId", SqlDbType.VarChar, 20);
                parUserId.Value = strUserId;
                cmdSql.Parameters.Add(parUserId);

                cmdSql.ExecuteNonQuery();
				cmdSql.Dispose();
				return true;
			}
			catch (Exception err) 
			{
				Console.WriteLine(err.Message);
				return false;
			}
		}

		/// <summary>
		/// Sends all three fields and the user id to Upd_ListClassDefine. As with Add, true reports
		/// only that no exception occurred.
		/// </summary>
		public bool Update(string strUserId)
		{
			try
			{
                string sSql = "Upd_ListClassDefine";
				
				SqlCommand cmdSql = new SqlCommand(sSql, cnnCls);
                cmdSql.CommandType = CommandType.StoredProcedure;
				SqlParameter parEquivalent = new SqlParameter("@Equivalent", SqlDbType.VarChar, 50);
				parEquivalent.Value = mvarEquivalent;
				cmdSql.Parameters.Add(parEquivalent);
				SqlParameter parCarrier = new SqlParameter("@Carrier", SqlDbType.VarChar, 2);
				parCarrier.Value = mvarCarrier;
				cmdSql.Parameters.Add(parCarrier);
				SqlParameter parMaster = new SqlParameter("@Master", SqlDbType.VarChar, 1);
				parMaster.Value = mvarMaster;
				cmdSql.Parameters.Add(parMaster);
                SqlParameter parUserId = new SqlParameter("@UserId", SqlDbType.VarChar, 20);
                parUserId.Value = strUserId;
                cmdSql.Parameters.Add(parUserId);

				cmdSql.ExecuteNonQuery();
				return true;
			}
			catch (Exception err) 
			{
				Console.WriteLine(err.Message);
				return false;
			}
		}



		/// <summary>
		/// Sets the fields to empty strings rather than null, so a following call sends empty
		/// values instead of unset ones.
		/// </summary>
		public void ResetAll()
		{
			mvarCarrier = string.Empty;
			mvarMaster = string.Empty;
			mvarEquivalent = string.Empty;
		}
	}
}

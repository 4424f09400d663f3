/*
 * Holds one ListDelayReason row: the NumericCode key, AlphabeticCode, DelayReason, Description,
 * their Vn counterparts and an integer DelayGroup. GetAll returns every reason joined to
 * ListDelayReasonGroup for a GroupName, and GetByKey loads one row into the fields by NumericCode.
 * Add, Update and Delete write the fields back with parameterized SQL over cnnCls. Update takes
 * the previous NumericCode separately so the key itself can be changed. Errors go to the console
 * and return null or false.
 */
using System;
using System.Data.SqlClient;
using System.Data;

namespace ListDll
{
	public class clsListDelayReason
	{
		/// <summary>
		/// Must be set before use. GetAll's Fill opens a closed connection, but GetByKey and the
		/// writes need it open.
		/// </summary>
		public SqlConnection cnnCls;

		public String DelayReason
		{
			get{return mvarDelayReason;}
			set{mvarDelayReason = value;}
		}
		private string mvarDelayReason;


		public String Description
		{
			get{return mvarDescription;}
			set{mvarDescription = value;}
		}
		private string mvarDescription;

		public String DelayReasonVn
		{
			get{return mvarDelayReasonVn;}
			set{mvarDelayReasonVn = value;}
		}
		private string mvarDelayReasonVn;


		public String DescriptionVn
		{
			get{return mvarDescriptionVn;}
			set{mvarDescriptionVn = value;}
		}
		private string mvarDescriptionVn;


		public String NumericCode
		{
			get{return mvarNumericCode;}
			set{mvarNumericCode = value;}
		}
		private string mvarNumericCode;


		public String AlphabeticCode
		{
			get{return mvarAlphabeticCode;}
			set{mvarAlphabeticCode = value;}
		}
		private string mvarAlphabeticCode;


		/// <summary>
		/// Zero is the value for no group. GetByKey stores 0 for a database NULL, ResetAll sets 0,
		/// and an unset int field is also 0. Add and Update send the value as it is.
		/// </summary>
		public int DelayGroup
		{
			get{return mvarDelayGroup;}
			set{mvarDelayGroup = value;}
		}
		private int mvarDelayGroup;


		/// <summary>
		/// Construction
		/// </summary>
		public clsListDelayReason() 
		{	
		}

		/// <returns>DataSet</returns>
		public DataSet GetAll()
		{
			try
			{
				// The left join keeps reasons whose DelayGroup matches no GroupId, giving them a
				// NULL GroupName. Rows sort by NumericCode as text, so "10" comes before "9".
				string sSql = "SELECT a.*, b.GroupName FROM ListDelayReason a left join ListDelayReasonGroup b On a.DelayGroup = b.GroupId Order By a.NumericCode"; 
			
				SqlDataAdapter dtsSql = new SqlDataAdapter(sSql, cnnCls);
				DataSet dstSql = new DataSet();
				dtsSql.Fill(dstSql, "ListDelayReason");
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
			// Starts as null so the finally block closes the reader only when ExecuteReader was
			// reached, including after an exception.
			SqlDataReader dtrSql = null;
			try
			{
				// The lookup key is NumericCode, not DelayReason, so set NumericCode before
				// calling.
				string sSql = "SELECT * FROM ListDelayReason " +
					"WHERE NumericCode = @NumericCode";
				SqlCommand cmdSql = new SqlCommand(sSql, cnnCls);
				SqlParameter parNumericCode = new SqlParameter("@NumericCode", SqlDbType.VarChar, 2);
				parNumericCode.Value = mvarNumericCode;
				cmdSql.Parameters.Add(parNumericCode);

				dtrSql = cmdSql.ExecuteReader();
				int iFound = 0;
				// Every matched row overwrites all seven fields, so the last row read wins. With
				// no match the fields are unchanged and false is returned.
				while (dtrSql.Read())
				{
					mvarDelayReason = Convert.ToString(dtrSql["DelayReason"]);
					mvarDescription = Convert.ToString(dtrSql["Description"]);
					mvarAlphabeticCode = Convert.ToString(dtrSql["AlphabeticCode"]);
					mvarNumericCode = Convert.ToString(dtrSql["NumericCode"]);
					mvarDelayReasonVn = Convert.ToString(dtrSql["DelayReasonVn"]);
					mvarDescriptionVn = Convert.ToString(dtrSql["DescriptionVn"]);

					// This check is needed because Convert.ToInt32 throws on a database NULL.
					// Without it, a row with no group would land in the catch and return false
					// despite the match.
					if (dtrSql["DelayGroup"] != System.DBNull.Value) mvarDelayGroup = Convert.ToInt32(dtrSql["DelayGroup"]);
					else mvarDelayGroup = 0;

					iFound ++;
				}
				
				cmdSql.Dispose();
				dtrSql.Close();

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
		public bool Add()
		{
			try
			{
				// Inserts all seven fields. Description, DelayReasonVn and DescriptionVn are sent
				// as nvarchar, and the codes and DelayReason as varchar.
				string sSql = "INSERT INTO ListDelayReason" +
					"(DelayReason, Description, NumericCode, AlphabeticCode, DelayGroup, DelayReasonVn, DescriptionVn) " +
					"VALUES(@DelayReason, @Description, @NumericCode, @AlphabeticCode, @DelayGroup, @DelayReasonVn, @DescriptionVn)";
				
				SqlCommand cmdSql = new SqlCommand(sSql, cnnCls);
				SqlParameter parDelayReason = new SqlParameter("@DelayReason", SqlDbType.VarChar, 100);
				parDelayReason.Value = mvarDelayReason;
				cmdSql.Parameters.Add(parDelayReason);
				SqlParameter parDescription = new SqlParameter("@Description", SqlDbType.NVarChar, 50);
				parDescription.Value = mvarDescription;
				cmdSql.Parameters.Add(parDescription);
				SqlParameter parNumericCode = new SqlParameter("@NumericCode", SqlDbType.VarChar, 2);
				parNumericCode.Value = mvarNumericCode;
				cmdSql.Parameters.Add(parNumericCode);
				SqlParameter parAlphabeticCode = new SqlParameter("@AlphabeticCode", SqlDbType.VarChar, 2);
				parAlphabeticCode.Value = mvarAlphabeticCode;
				cmdSql.Parameters.Add(parAlphabeticCode);
				// Sent as int, so a DelayGroup that was never set inserts 0.
				SqlParameter parDelayGroup = new SqlParameter("@DelayGroup", SqlDbType.Int);
				parDelayGroup.Value = mvarDelayGroup;
				cmdSql.Parameters.Add(parDelayGroup);
				SqlParameter parDelayReasonVn = new SqlParameter("@DelayReasonVn", SqlDbType.NVarChar, 200);
				parDelayReasonVn.Value = mvarDelayReasonVn;
				cmdSql.Parameters.Add(parDelayReasonVn);
				SqlParameter parDescriptionVn = new SqlParameter("@DescriptionVn", SqlDbType.NVarChar, 200);
				parDescriptionVn.Value = mvarDescriptionVn;
				cmdSql.Parameters.Add(parDescriptionVn);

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

		
		/// <returns>True/False</returns>
		public bool Delete()
		{
			try
			{
				// Deletes by NumericCode and returns true whether or not a row matched.
				string sSql = "DELETE FROM ListDelayReason WHERE NumericCode = @NumericCode"; 

				SqlCommand cmdSql = new SqlCommand(sSql, cnnCls);
				SqlParameter parNumericCode = new SqlParameter("@NumericCode", SqlDbType.VarChar, 2);
				parNumericCode.Value = mvarNumericCode;
				cmdSql.Parameters.Add(parNumericCode);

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

		/// <returns>True/False</returns>
		public bool Update(string oldNumericCode)
		{
			try
			{
				// SET writes the NumericCode field while WHERE uses the oldNumericCode argument,
				// which lets the key be renamed. For example, load "01", set NumericCode to "02"
				// and call Update("01"). Passing the current code keeps the key unchanged. If no
				// row has oldNumericCode nothing changes, yet true is returned.
				string sSql = "UPDATE ListDelayReason SET " +
					" Description = @Description, " +
					" NumericCode = @NumericCode, " +
					" AlphabeticCode = @AlphabeticCode, " +
					" DelayReason = @DelayReason, " +
					" DelayGroup = @DelayGroup, " +
					" DelayReasonVn = @DelayReasonVn, " +
					" DescriptionVn = @DescriptionVn " +
					" WHERE " +
					" NumericCode = @OldNumericCode";
				
				SqlCommand cmdSql = new SqlCommand(sSql, cnnCls);
				SqlParameter parDelayReason = new SqlParameter("@DelayReason", SqlDbType.VarChar, 100);
				parDelayReason.Value = mvarDelayReason;
				cmdSql.Parameters.Add(parDelayReason);
				SqlParameter parDescription = new SqlParameter("@Description", SqlDbType.NVarChar, 50);
				parDescription.Value = mvarDescription;
				cmdSql.Parameters.Add(parDescription);
				SqlParameter parNumericCode = new SqlParameter("@NumericCode", SqlDbType.VarChar, 2);
				parNumericCode.Value = mvarNumericCode;
				cmdSql.Parameters.Add(parNumericCode);
				SqlParameter parAlphabeticCode = new SqlParameter("@AlphabeticCode", SqlDbType.VarChar, 2);
				parAlphabeticCode.Value = mvarAlphabeticCode;
				cmdSql.Parameters.Add(parAlphabeticCode);
				// The order of parameters in the collection does not matter, because SqlClient
				// binds them by name.
				SqlParameter parOldNumericCode = new SqlParameter("@OldNumericCode", SqlDbType.VarChar, 2);
				parOldNumericCode.Value = oldNumericCode;
				cmdSql.Parameters.Add(parOldNumericCode);
				SqlParameter parDelayGroup = new SqlParameter("@DelayGroup", SqlDbType.Int);
				parDelayGroup.Value = mvarDelayGroup;
				cmdSql.Parameters.Add(parDelayGroup);
				SqlParameter parDelayReasonVn = new SqlParameter("@DelayReasonVn", SqlDbType.NVarChar, 200);
				parDelayReasonVn.Value = mvarDelayReasonVn;
				cmdSql.Parameters.Add(parDelayReasonVn);
				SqlParameter parDescriptionVn = new SqlParameter("@DescriptionVn", SqlDbType.NVarChar, 200);
				parDescriptionVn.Value = mvarDescriptionVn;
				cmdSql.Parameters.Add(parDescriptionVn);
				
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
		/// Resets the strings to empty and DelayGroup to 0, which is the same value GetByKey uses
		/// for a NULL group.
		/// </summary>
		public void ResetAll()
		{
			mvarDelayReason = string.Empty;
			mvarDescription = string.Empty;
			mvarNumericCode = string.Empty;
			mvarAlphabeticCode = string.Empty;
			mvarDelayGroup = 0;
			mvarDelayReasonVn = string.Empty;
			mvarDescriptionVn = string.Empty;
		}
	}
}

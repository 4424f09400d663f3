/*
 * Wraps one ListCrewInfo row (a CrewInfo key of up to 10 characters and a Description) and loads
 * or saves it with parameterized SQL over cnnCls. GetByKey copies a matched row into the fields,
 * and Add, Update and Delete write the current field values back. Errors are written to the
 * console and returned as null or false.
 */
using System;
using System.Data.SqlClient;
using System.Data;

namespace ListDll
{
	public class clsListCrewInfo
	{
		/// <summary>
		/// Must be set before use. GetAll's Fill can open it itself, but the other methods need it
		/// open already.
		/// </summary>
		public SqlConnection cnnCls;

		public String CrewInfo
		{
			get{return mvarCrewInfo;}
			set{mvarCrewInfo = value;}
		}
		private string mvarCrewInfo;


		public String Description
		{
			get{return mvarDescription;}
			set{mvarDescription = value;}
		}
		private string mvarDescription;


		/// <summary>
		/// Construction
		/// </summary>
		public clsListCrewInfo() 
		{	
		}

		/// <returns>DataSet</returns>
		public DataSet GetAll()
		{
			try
			{
				string sSql = "SELECT * FROM ListCrewInfo"; 
			
				SqlDataAdapter dtsSql = new SqlDataAdapter(sSql, cnnCls);
				DataSet dstSql = new DataSet();
				dtsSql.Fill(dstSql, "ListCrewInfo");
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
			// Starts as null so the finally block can close a reader that was opened before an
			// exception, keeping cnnCls usable for the next command.
			SqlDataReader dtrSql = null;
			try
			{
				string sSql = "SELECT * FROM ListCrewInfo " +
					"WHERE CrewInfo = @CrewInfo";
				SqlCommand cmdSql = new SqlCommand(sSql, cnnCls);
				SqlParameter parCrewInfo = new SqlParameter("@CrewInfo", SqlDbType.VarChar, 10);
				parCrewInfo.Value = mvarCrewInfo;
				cmdSql.Parameters.Add(parCrewInfo);

				dtrSql = cmdSql.ExecuteReader();
				int iFound = 0;
				// Every matched row overwrites both fields, so the last row read stays. With no
				// rows the fields are unchanged and false is returned.
				while (dtrSql.Read())
				{
					mvarCrewInfo = Convert.ToString(dtrSql["CrewInfo"]);
					mvarDescription = Convert.ToString(dtrSql["Description"]);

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
				// Inserts CrewInfo and Description as a new row. Any database error, such as a
				// duplicate key, returns false.
				string sSql = "INSERT INTO ListCrewInfo" +
					"(CrewInfo, Description) " +
					"VALUES(@CrewInfo, @Description)";
				
				SqlCommand cmdSql = new SqlCommand(sSql, cnnCls);
				SqlParameter parCrewInfo = new SqlParameter("@CrewInfo", SqlDbType.VarChar, 10);
				parCrewInfo.Value = mvarCrewInfo;
				cmdSql.Parameters.Add(parCrewInfo);
				SqlParameter parDescription = new SqlParameter("@Description", SqlDbType.VarChar, 50);
				parDescription.Value = mvarDescription;
				cmdSql.Parameters.Add(parDescription);
				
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
				// Deletes by CrewInfo. It returns true even when nothing matched, because the
				// affected row count is not checked.
				string sSql = "DELETE FROM ListCrewInfo WHERE CrewInfo = @CrewInfo"; 

				SqlCommand cmdSql = new SqlCommand(sSql, cnnCls);
				SqlParameter parCrewInfo = new SqlParameter("@CrewInfo", SqlDbType.VarChar, 10);
				parCrewInfo.Value = mvarCrewInfo;
				cmdSql.Parameters.Add(parCrewInfo);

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
		public bool Update()
		{
			try
			{
				// Only Description is written. CrewInfo is used just to find the row and cannot be
				// changed here.
				string sSql = "UPDATE ListCrewInfo SET " +
					" Description = @Description " +
					"WHERE CrewInfo = @CrewInfo";
				
				SqlCommand cmdSql = new SqlCommand(sSql, cnnCls);
				SqlParameter parDescription = new SqlParameter("@Description", SqlDbType.VarChar, 50);
				parDescription.Value = mvarDescription;
				cmdSql.Parameters.Add(parDescription);
				SqlParameter parCrewInfo = new SqlParameter("@CrewInfo", SqlDbType.VarChar, 10);
				parCrewInfo.Value = mvarCrewInfo;
				cmdSql.Parameters.Add(parCrewInfo);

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
		/// Blanks both fields to empty strings.
		/// </summary>
		public void ResetAll()
		{
			mvarCrewInfo = string.Empty;
			mvarDescription = string.Empty;
		}
	}
}

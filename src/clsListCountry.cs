/*
 * Holds one ListCountry record (the two-letter Country key, Code3 and CountryName) and reads or
 * writes it with parameterized SQL on the connection in cnnCls. GetByKey and GetByCode3 load a row
 * into the fields by either code, and Add, Update and Delete write the current field values. Read
 * failures go only to the console, while write failures are also passed to
 * clsListGeneral.WriteErrLogFile. Failures return null or false rather than throwing.
 */
using System;
using System.Data.SqlClient;
using System.Data;

namespace ListDll
{
	public class clsListCountry
	{
		/// <summary>
		/// Must be set before use. GetAll's Fill opens a closed connection itself, but the lookups
		/// and writes need it open beforehand.
		/// </summary>
		public SqlConnection cnnCls;

		public String Country
		{
			get{return mvarCountry;}
			set{mvarCountry = value;}
		}
		private string mvarCountry;


		public String Code3
		{
			get{return mvarCode3;}
			set{mvarCode3 = value;}
		}
		private string mvarCode3;

		public String CountryName
		{
			get{return mvarCountryName;}
			set{mvarCountryName = value;}
		}
		private string mvarCountryName;


		/// <summary>
		/// Construction
		/// </summary>
		public clsListCountry() 
		{	
		}

		/// <returns>DataSet</returns>
		public DataSet GetAll()
		{
			try
			{
				string sSql = "SELECT * FROM ListCountry"; 
			
				SqlDataAdapter dtsSql = new SqlDataAdapter(sSql, cnnCls);
				DataSet dstSql = new DataSet();
				dtsSql.Fill(dstSql, "ListCountry");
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
			// Starts as null so the finally block closes the reader only if ExecuteReader got that
			// far. On the normal path the reader is closed twice, which SqlDataReader allows.
			SqlDataReader dtrSql = null;
			try
			{
				string sSql = "SELECT * FROM ListCountry " +
					"WHERE Country = @Country";
				SqlCommand cmdSql = new SqlCommand(sSql, cnnCls);
				SqlParameter parCountry = new SqlParameter("@Country", SqlDbType.VarChar, 2);
				parCountry.Value = mvarCountry;
				cmdSql.Parameters.Add(parCountry);

				dtrSql = cmdSql.ExecuteReader();
				int iFound = 0;
				// Each matched row overwrites all three fields, so after a hit Code3 and
				// CountryName hold the database values. On false the fields are left as they were.
				while (dtrSql.Read())
				{
					mvarCountry = Convert.ToString(dtrSql["Country"]);
					mvarCode3 = Convert.ToString(dtrSql["Code3"]);
					mvarCountryName = Convert.ToString(dtrSql["CountryName"]);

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
		public bool GetByCode3()
		{
			// Works like GetByKey but matches on Code3. Setting Code3 and calling this fills in
			// Country and CountryName.
			SqlDataReader dtrSql = null;
			try
			{
				string sSql = "SELECT * FROM ListCountry " +
								"WHERE Code3 = @Code3";
				SqlCommand cmdSql = new SqlCommand(sSql, cnnCls);
				SqlParameter parCode3 = new SqlParameter("@Code3", SqlDbType.VarChar, 3);
				parCode3.Value = mvarCode3;
				cmdSql.Parameters.Add(parCode3);

				dtrSql = cmdSql.ExecuteReader();
				int iFound = 0;
				// If several rows share the Code3, the last one read wins.
				while (dtrSql.Read())
				{
					mvarCountry = Convert.ToString(dtrSql["Country"]);
					mvarCode3 = Convert.ToString(dtrSql["Code3"]);
					mvarCountryName = Convert.ToString(dtrSql["CountryName"]);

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
				// Inserts the three fields as a new row. A duplicate key or any other database
				// error shows up only as false plus the logged message.
				string sSql = "INSERT INTO ListCountry" +
					"(Country, Code3, CountryName) " +
					"VALUES(@Country, @Code3, @CountryName)";
				
				SqlCommand cmdSql = new SqlCommand(sSql, cnnCls);
				SqlParameter parCountry = new SqlParameter("@Country", SqlDbType.VarChar, 2);
				parCountry.Value = mvarCountry;
				cmdSql.Parameters.Add(parCountry);
				SqlParameter parCode3 = new SqlParameter("@Code3", SqlDbType.VarChar, 3);
				parCode3.Value = mvarCode3;
				cmdSql.Parameters.Add(parCode3);
				SqlParameter parCountryName = new SqlParameter("@CountryName", SqlDbType.VarChar, 50);
				parCountryName.Value = mvarCountryName;
				cmdSql.Parameters.Add(parCountryName);
				
				cmdSql.ExecuteNonQuery();
				cmdSql.Dispose();
				return true;
			}
			catch (Exception err) 
			{
				Console.WriteLine(err.Message);
				clsListGeneral.WriteErrLogFile(err.Message);
				return false;
			}
		}

		
		/// <returns>True/False</returns>
		public bool Delete()
		{
			try
			{
				// Deletes by Country only. It returns true even when no row had that code, because
				// the affected row count is not read.
				string sSql = "DELETE FROM ListCountry WHERE Country = @Country"; 

				SqlCommand cmdSql = new SqlCommand(sSql, cnnCls);
				SqlParameter parCountry = new SqlParameter("@Country", SqlDbType.VarChar, 2);
				parCountry.Value = mvarCountry;
				cmdSql.Parameters.Add(parCountry);

				cmdSql.ExecuteNonQuery();
				cmdSql.Dispose();
				return true;
			}
			catch (Exception err) 
			{
				Console.WriteLine(err.Message);
				clsListGeneral.WriteErrLogFile(err.Message);
				return false;
			}
		}

		/// <returns>True/False</returns>
		public bool Update()
		{
			try
			{
				// Country appears only in the WHERE clause, so it selects the row and is never
				// changed by this update.
				string sSql = "UPDATE ListCountry SET " +
					" Code3 = @Code3, " +
					" CountryName = @CountryName " +
					"WHERE Country = @Country";
				
				SqlCommand cmdSql = new SqlCommand(sSql, cnnCls);
				SqlParameter parCode3 = new SqlParameter("@Code3", SqlDbType.VarChar, 3);
				parCode3.Value = mvarCode3;
				cmdSql.Parameters.Add(parCode3);
				SqlParameter parCountryName = new SqlParameter("@CountryName", SqlDbType.VarChar, 50);
				parCountryName.Value = mvarCountryName;
				cmdSql.Parameters.Add(parCountryName);
				SqlParameter parCountry = new SqlParameter("@Country", SqlDbType.VarChar, 2);
				parCountry.Value = mvarCountry;
				cmdSql.Parameters.Add(parCountry);

				cmdSql.ExecuteNonQuery();
				return true;
			}
			catch (Exception err) 
			{
				Console.WriteLine(err.Message);
				clsListGeneral.WriteErrLogFile(err.Message);
				return false;
			}
		}



		/// <summary>
		/// Uses empty strings, not null, for all three fields.
		/// </summary>
		public void ResetAll()
		{
			mvarCountry = string.Empty;
			mvarCode3 = string.Empty;
			mvarCountryName = string.Empty;
		}
	}
}

/*
 * Loads and saves ListBagType rows, keyed by a two-character BagType, through the BagType and
 * Description properties. A caller sets BagType, calls GetByKey to load Description, and writes
 * back with Add, Update or Delete. Queries run on the caller's cnnCls, which must be open for all
 * but GetAll. Add, Update and Delete write errors both to the console and to clsListGeneral's
 * error log, while the lookups write only to the console; every method reports failure as false or
 * null.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace ListDll
{
	public class clsListBagType
	{
		public SqlConnection cnnCls;
		//local variable(s) to hold property value(s)
		private string mvarBagType; //local copy
		private string mvarDescription; //local copy

		public clsListBagType()
		{
		}
		public string BagType
		{
			set
			{
				mvarBagType =  value;
			}
			get
			{
				return mvarBagType;
			}
		}
		public string Description
		{
			set
			{
				mvarDescription =  value;
			}
			get
			{
				return mvarDescription;
			}
		}

		/// <summary>
		/// Fill opens a closed connection itself; an error returns null, not an empty DataSet.
		/// </summary>
		public DataSet GetAll()
		{
			try
			{				
				string cmd = "SELECT * FROM ListBagType";
				SqlDataAdapter da = new SqlDataAdapter(cmd, cnnCls);
				DataSet ds = new DataSet();
				da.Fill(ds, "ListBagType");
				da.Dispose();
				return ds;
			}
			catch(Exception ex)
			{
				System.Console.WriteLine(ex.Message);
				return null;
			}
		}

		/// <summary>
		/// Returns true if at least one row has this BagType; with several rows, the last one's
		/// Description is kept. With no match, the fields are left unchanged.
		/// </summary>
		public bool GetByKey()
		{
			SqlDataReader rdr = null;
			try
			{
				string cmd = "SELECT * FROM ListBagType WHERE BagType = @BagType";
				SqlCommand sqlCommand = new SqlCommand(cmd, cnnCls);
				// With size 2, only the first two characters of mvarBagType are compared.
				SqlParameter prm = new SqlParameter("@BagType", SqlDbType.VarChar, 2);
				prm.Value = mvarBagType;
				sqlCommand.Parameters.Add(prm);
				rdr = sqlCommand.ExecuteReader();
				int i = 0;
				while(rdr.Read())
				{
					mvarBagType = Convert.ToString(rdr["BagType"]);
					mvarDescription = Convert.ToString(rdr["Description"]);
					i++;
				}
				sqlCommand.Dispose();
				rdr.Close();
				return(i > 0);
			}
			catch(Exception ex)
			{
				System.Console.WriteLine(ex.Message);
				return false;
			}
		}

		public bool Add()
		{
			try
			{
				string cmd = "INSERT INTO ListBagType(BagType, Description) VALUES(@BagType, @Description)";
				SqlCommand sqlCommand = new SqlCommand(cmd, cnnCls);
				SqlParameter prm1 = new SqlParameter("@BagType", SqlDbType.VarChar, 2);
				prm1.Value = mvarBagType;
				sqlCommand.Parameters.Add(prm1);
				// With size 50, a longer Description is cut to 50 characters when stored; Update
				// uses the same limit.
				SqlParameter prm2 = new SqlParameter("@Description", SqlDbType.VarChar, 50);
				prm2.Value = mvarDescription;
				sqlCommand.Parameters.Add(prm2);
				sqlCommand.ExecuteNonQuery();				
				sqlCommand.Dispose();
				return true;
			}
			catch(Exception ex)
			{
				System.Console.WriteLine(ex.Message);
				clsListGeneral.WriteErrLogFile(ex.Message);
                return false;
			}
		}

		public bool Delete()
		{
			try
			{
				string cmd = "DELETE FROM ListBagType WHERE BagType = @BagType";
				SqlCommand sqlCommand = new SqlCommand(cmd, cnnCls);
				SqlParameter prm = new SqlParameter("@BagType", SqlDbType.VarChar, 2);
				prm.Value = mvarBagType;
				sqlCommand.Parameters.Add(prm);
				sqlCommand.ExecuteNonQuery();			
				sqlCommand.Dispose();
				return true;
			}
			catch(Exception ex)
			{
				System.Console.WriteLine(ex.Message);
				clsListGeneral.WriteErrLogFile(ex.Message);
                return false;
			}
		}

		/// <summary>
		/// Changes only Description, and returns true even when no row has that BagType, because
		/// the affected-row count is ignored.
		/// </summary>
		public bool Update()
		{
			try
			{
				string cmd = "UPDATE ListBagType SET " 
					+ " Description = @Description "
					+ "WHERE"
					+ " BagType = @BagType";
				SqlCommand sqlCommand = new SqlCommand(cmd, cnnCls);
				SqlParameter prm2 = new SqlParameter("@Description", SqlDbType.VarChar, 50);
				prm2.Value = mvarDescription;
				sqlCommand.Parameters.Add(prm2);
				SqlParameter prm1 = new SqlParameter("@BagType", SqlDbType.VarChar, 2);
				prm1.Value = mvarBagType;
				sqlCommand.Parameters.Add(prm1);
				sqlCommand.ExecuteNonQuery();
				return true;
			}
			catch(Exception ex)
			{
				System.Console.WriteLine(ex.Message);
				clsListGeneral.WriteErrLogFile(ex.Message);
				return false;
			}
		}

		/// <summary>
		/// Sets both fields to empty strings before loading or entering another bag type.
		/// </summary>
		public void ResetAll()
		{
			mvarBagType = string.Empty;
			mvarDescription = string.Empty;
		}	
	}
}

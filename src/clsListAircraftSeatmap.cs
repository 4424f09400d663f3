/*
 * Maps ListAircraftSeatmap rows, keyed by Aircraft, onto two fields with a set-key, load, edit,
 * save pattern. GetByKey fills Seatmap for the current Aircraft, Add, Update and Delete write from
 * the fields, and GetAll and GetByAircraft return DataSets. All of them use the caller's cnnCls.
 * The adapter-based methods open a closed connection themselves, while GetByKey, Add, Update and
 * Delete need it already open. Errors go only to the console and come back as null or false.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace ListDll
{
	public class clsListAircraftSeatmap
	{
		/// <summary>
		/// Supplied by the caller, and disposed by Dispose(bool) whenever one is set.
		/// </summary>
		public SqlConnection cnnCls;
		//local variable(s) to hold property value(s)
		private string mvarAircraft; //local copy
		private string mvarSeatmap; //local copy

		public clsListAircraftSeatmap()
		{
		}
		
		protected void Dispose(bool disposing)
		{
			if(cnnCls != null)
			{
				cnnCls.Dispose();
			}
		}
		public string Aircraft
		{
			set
			{
				mvarAircraft =  value;
			}
			get
			{
				return mvarAircraft;
			}
		}
		public string Seatmap
		{
			set
			{
				mvarSeatmap =  value;
			}
			get
			{
				return mvarSeatmap;
			}
		}
		public DataSet GetAll()
		{
			try
			{				
				string cmd = "SELECT * FROM ListAircraftSeatmap";
				SqlDataAdapter da = new SqlDataAdapter(cmd, cnnCls);
				DataSet ds = new DataSet();
				da.Fill(ds, "ListAircraftSeatmap");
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
		/// Runs the same query as GetByKey but returns every matching row in a DataSet instead of
		/// loading the fields, so several rows for one Aircraft stay visible here.
		/// </summary>
		public DataSet GetByAircraft()
		{
			try
			{				
				string cmd = "SELECT * FROM ListAircraftSeatmap WHERE Aircraft = @Aircraft";
				SqlCommand sqlCommand = new SqlCommand(cmd, cnnCls);
				// With size 3, only the first three characters of mvarAircraft take part in the
				// match.
				SqlParameter prm = new SqlParameter("@Aircraft", SqlDbType.VarChar, 3);
				prm.Value = mvarAircraft;
				sqlCommand.Parameters.Add(prm);
				SqlDataAdapter da = new SqlDataAdapter(sqlCommand);
				DataSet ds = new DataSet();
				da.Fill(ds, "ListAircraftSeatmap");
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
		/// Returns true if at least one row matched, and the fields take the last row's values.
		/// cnnCls must already be open.
		/// </summary>
		public bool GetByKey()
		{
			SqlDataReader rdr = null;
			try
			{
				string cmd = "SELECT * FROM ListAircraftSeatmap WHERE Aircraft = @Aircraft";
				SqlCommand sqlCommand = new SqlCommand(cmd, cnnCls);
				SqlParameter prm = new SqlParameter("@Aircraft", SqlDbType.VarChar, 3);
				prm.Value = mvarAircraft;
				sqlCommand.Parameters.Add(prm);
				rdr = sqlCommand.ExecuteReader();
				int i = 0;
				while(rdr.Read())
				{
					mvarAircraft = Convert.ToString(rdr["Aircraft"]);
					mvarSeatmap = Convert.ToString(rdr["Seatmap"]);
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
			finally
			{
				if(rdr != null)
					rdr.Close();
			}
		}

		public bool Add()
		{
			try
			{
				string cmd = "INSERT INTO ListAircraftSeatmap(Aircraft, Seatmap) VALUES(@Aircraft, @Seatmap)";
				SqlCommand sqlCommand = new SqlCommand(cmd, cnnCls);

				SqlParameter prm1 = new SqlParameter("@Aircraft", SqlDbType.VarChar, 3);
				prm1.Value = mvarAircraft;
				sqlCommand.Parameters.Add(prm1);

				// With size 20, a longer Seatmap is cut to its first 20 characters before it is
				// stored.
				SqlParameter prm2 = new SqlParameter("@Seatmap", SqlDbType.VarChar, 20);
				prm2.Value = mvarSeatmap;
				sqlCommand.Parameters.Add(prm2);

				sqlCommand.ExecuteNonQuery();				
				sqlCommand.Dispose();
				return true;
			}
			catch(Exception ex)
			{
				System.Console.WriteLine(ex.Message);
                return false;
			}
		}

		/// <summary>
		/// Returns true even when no row matched, since the affected-row count is not checked.
		/// </summary>
		public bool Delete()
		{
			try
			{
				string cmd = "DELETE FROM ListAircraftSeatmap WHERE Aircraft = @Aircraft";
				SqlCommand sqlCommand = new SqlCommand(cmd, cnnCls);
				SqlParameter prm = new SqlParameter("@Aircraft", SqlDbType.VarChar, 3);
				prm.Value = mvarAircraft;
				sqlCommand.Parameters.Add(prm);
				sqlCommand.ExecuteNonQuery();			
				sqlCommand.Dispose();
				return true;
			}
			catch(Exception ex)
			{
				System.Console.WriteLine(ex.Message);
                return false;
			}
		}

		/// <summary>
		/// Changes only Seatmap for the current Aircraft, and returns true whether or not a row was
		/// found.
		/// </summary>
		public bool Update()
		{
			try
			{
				string cmd = "UPDATE ListAircraftSeatmap SET " 
					+ " Seatmap = @Seatmap "
					+ "WHERE "
					+ " Aircraft = @Aircraft";
				SqlCommand sqlCommand = new SqlCommand(cmd, cnnCls);

				SqlParameter prm2 = new SqlParameter("@Seatmap", SqlDbType.VarChar, 20);
				prm2.Value = mvarSeatmap;
				sqlCommand.Parameters.Add(prm2);
												
				SqlParameter prm1 = new SqlParameter("@Aircraft", SqlDbType.VarChar, 3);
				prm1.Value = mvarAircraft;
				sqlCommand.Parameters.Add(prm1);

				sqlCommand.ExecuteNonQuery();

				return true;
			}
			catch(Exception ex)
			{
				System.Console.WriteLine(ex.Message);
                return false;
			}
		}

		/// <summary>
		/// Empties both fields so the object can be filled for another record.
		/// </summary>
		public void ResetAll()
		{
			mvarAircraft = string.Empty;
			mvarSeatmap = string.Empty;
		}
	}
}

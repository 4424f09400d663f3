/*
 * Maps one row of the ListAircraft table onto private fields exposed as properties. A caller sets
 * a key property, calls GetByKey or GetByKeyICAO to load the other fields, edits them, and saves
 * with Add, Update or UpdateAircraftGroup. Every query goes through the public cnnCls connection,
 * which the caller supplies. GetByKeyICAO opens it itself, and the adapter-based methods open a
 * closed connection during Fill. GetByKey, Add, Delete, Update and UpdateAircraftGroup need it
 * already open. Failures do not propagate: they come back as false or null, with the message
 * written to the console and, for Add, Delete and Update, to clsListGeneral's error log.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace ListDll
{
	public class clsListAircraft
	{
		/// <summary>
		/// Set by the caller and never created here; Dispose(bool) disposes it, which also ends it
		/// for any other object given the same connection.
		/// </summary>
		public SqlConnection cnnCls;
		
		//local variable(s) to hold property value(s)
		private string mvarAircraft; //local copy
		private string mvarAircraftICAO; //local copy
		private string mvarDescription; //local copy
		private int mvarCapacity; //local copy
		/// <summary>
		/// Stored as byte to match the TinyInt parameters of Add and Update, so values run 0 to
		/// 255. A stored value outside that range makes Convert.ToByte in the lookups throw, and
		/// the lookup returns false.
		/// </summary>
		private byte mvarMaxRows; //local copy
		private byte mvarMaxColumns; //local copy
		private int mvarMTOW; //local copy
		private string mvarWakeCategory; //local copy
		private string mvarFamily; //local copy
		
		private int mvarWing;
		private int mvarLength;
		/// <summary>
		/// A new instance starts at false, but the lookups (for NULL) and ResetAll both use true.
		/// </summary>
		private bool mvarFwdDoor;
		private int mvarBodyType;
		/// <summary>
		/// Loaded by the lookups but sent only by UpdateAircraftGroup; Add and Update leave it out.
		/// </summary>
		private int mvarAircraftGroupId;

		public clsListAircraft()
		{
		}

		/// <summary>
		/// Ignores the disposing flag and disposes the shared connection whenever one is set.
		/// </summary>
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

		public string AircraftICAO
		{
			set
			{
				mvarAircraftICAO =  value;
			}
			get
			{
				return mvarAircraftICAO;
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
		public string Family
		{
			set
			{
				mvarFamily =  value;
			}
			get
			{
				return mvarFamily;
			}
		}

		public int Capacity
		{
			set
			{
				mvarCapacity =  value;
			}
			get
			{
				return mvarCapacity;
			}
		}

		public byte MaxRows
		{
			set
			{
				mvarMaxRows =  value;
			}
			get
			{
				return mvarMaxRows;
			}
		}

		public byte MaxColumns
		{
			set
			{
				mvarMaxColumns =  value;
			}
			get
			{
				return mvarMaxColumns;
			}
		}

		public int MTOW
		{
			set
			{
				mvarMTOW =  value;
			}
			get
			{
				return mvarMTOW;
			}
		}
		
		public string WakeCategory
		{
			set
			{
				mvarWakeCategory =  value;
			}
			get
			{
				return mvarWakeCategory;
			}
		}
		
		public int Wing
		{
			set
			{
				mvarWing =  value;
			}
			get
			{
				return mvarWing;
			}
		}

		public int Length
		{
			set
			{
				mvarLength =  value;
			}
			get
			{
				return mvarLength;
			}
		}

		public bool FwdDoor
		{
			set
			{
				mvarFwdDoor =  value;
			}
			get
			{
				return mvarFwdDoor;
			}
		}

		public int BodyType
		{
			set
			{
				mvarBodyType =  value;
			}
			get
			{
				return mvarBodyType;
			}
		}
		public int AircraftGroupId
		{
			set
			{
				mvarAircraftGroupId = value;
			}
			get
			{
				return mvarAircraftGroupId;
			}
		}

		/// <summary>
		/// Fill opens a closed connection and closes it again, so this works without an open
		/// cnnCls. Any error returns null rather than an empty DataSet, so callers must test for
		/// null.
		/// </summary>
		public DataSet GetAll()
		{
			try
			{				
				string cmd = "SELECT * FROM ListAircraft";
				SqlDataAdapter da = new SqlDataAdapter(cmd, cnnCls);
				DataSet ds = new DataSet();
				da.Fill(ds, "ListAircraft");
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
		/// Same shape as GetAll, but the table inside the DataSet is named BodyType, and callers
		/// look it up by that name.
		/// </summary>
		public DataSet GetBodyType()
		{
			try
			{				
				string cmd = "SELECT * FROM vw_BodyType";
				SqlDataAdapter da = new SqlDataAdapter(cmd, cnnCls);
				DataSet ds = new DataSet();
				da.Fill(ds, "BodyType");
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
		/// Loads every field from the row whose Aircraft matches mvarAircraft, and requires cnnCls
		/// open because ExecuteReader does not open it. If several rows match, the last one read
		/// wins. If a conversion throws partway through a row, fields already read keep their new
		/// values, the rest keep their old ones, and false is returned.
		/// </summary>
		public bool GetByKey()
		{
			SqlDataReader rdr = null;
			try
			{
				string cmd = "SELECT * FROM ListAircraft WHERE Aircraft = @Aircraft";
				SqlCommand sqlCommand = new SqlCommand(cmd, cnnCls);
				// With size 10, only the first 10 characters of mvarAircraft are sent for the
				// comparison.
				SqlParameter prm = new SqlParameter("@Aircraft", SqlDbType.VarChar, 10);
				prm.Value = mvarAircraft;
				sqlCommand.Parameters.Add(prm);
				rdr = sqlCommand.ExecuteReader();
				int i = 0;
				while(rdr.Read())
				{
					mvarAircraft = Convert.ToString(rdr["Aircraft"]);
					mvarAircraftICAO = Convert.ToString(rdr["AircraftICAO"]);
					mvarDescription = Convert.ToString(rdr["Description"]);
					// Kept in its own try, so a result without a Family column leaves mvarFamily
					// as it was instead of failing the lookup.
					try
					{
						mvarFamily = Convert.ToString(rdr["Family"]);
					}
					catch{}
					mvarCapacity = Convert.ToInt32(rdr["Capacity"]);
					mvarMaxRows = Convert.ToByte(rdr["MaxRows"]);
					mvarMaxColumns = Convert.ToByte(rdr["MaxColumns"]);
					mvarMTOW = Convert.ToInt32(rdr["MTOW"]);
					mvarWakeCategory = Convert.ToString(rdr["WakeCategory"]);
					// SQL NULL arrives as DBNull.Value and is mapped to 0; Length below follows
					// the same rule.
					if ((rdr["Wing"] != null) && (rdr["Wing"] != System.DBNull.Value))
						mvarWing = Convert.ToInt32(rdr["Wing"]);
					else
						mvarWing = 0;

					if ((rdr["Length"] != null) && (rdr["Length"] != System.DBNull.Value))
						mvarLength = Convert.ToInt32(rdr["Length"]);
					else
						mvarLength = 0;

					if ((rdr["FwdDoor"] != null) && (rdr["FwdDoor"] != System.DBNull.Value))
						mvarFwdDoor = Convert.ToBoolean(rdr["FwdDoor"]);
					else
						mvarFwdDoor = true;

					// A NULL or non-numeric BodyType makes int.Parse throw, and the catch turns
					// that into 0 instead of aborting the lookup.
					try
					{
						mvarBodyType  = int.Parse(rdr["BodyType"].ToString());
					}
					catch
					{
						mvarBodyType = 0;
					}

					// The try also covers a result with no AircraftGroupId column, which gives 0
					// as well.
					try
					{
						if ((rdr["AircraftGroupId"] != null) && (rdr["AircraftGroupId"]!= System.DBNull.Value))
							mvarAircraftGroupId = Convert.ToInt32(rdr["AircraftGroupId"]);
						else
							mvarAircraftGroupId = 0;
					}
					catch
					{
						mvarAircraftGroupId = 0;
					}
					
					i++;
				}
				sqlCommand.Dispose();
				rdr.Close();
				// i counts the rows read. With no match it stays 0, the method returns false, and
				// the fields keep their previous values.
				return(i > 0);
			}
			catch(Exception ex)
			{
				System.Console.WriteLine(ex.Message);
                return false;
			}
			finally
			{
				// Closes the reader when an exception skipped the close in the try; on the normal
				// path this second Close does nothing.
				if(rdr != null)
					rdr.Close();
			}
		}

		/// <summary>
		/// Looks the record up by the ICAO code in AircraftICAO.
		/// </summary>
		public bool GetByKeyICAO()
		{
			SqlDataReader rdr = null;
			try
			{
				string cmd = "SELECT * FROM ListAircraft WHERE AircraftICAO = @AircraftICAO";
				SqlCommand sqlCommand = new SqlCommand(cmd, cnnCls);
				
				// Closing and then reopening leaves the connection freshly open whatever its state
				// on entry, so the caller need not open it. The connection is still open when the
				// method returns.
				if(cnnCls.State == ConnectionState.Open)
					cnnCls.Close();
				
				cnnCls.Open();

				SqlParameter prm = new SqlParameter("@AircraftICAO", SqlDbType.VarChar, 10);
				prm.Value = mvarAircraftICAO;
				sqlCommand.Parameters.Add(prm);
				rdr = sqlCommand.ExecuteReader();
				int i = 0;
				while(rdr.Read())
				{
					mvarAircraft = Convert.ToString(rdr["Aircraft"]);
					mvarAircraftICAO = Convert.ToString(rdr["AircraftICAO"]);
					mvarDescription = Convert.ToString(rdr["Description"]);
					try
					{
						mvarFamily = Convert.ToString(rdr["Family"]);
					}
					catch{}
					mvarCapacity = Convert.ToInt32(rdr["Capacity"]);
					mvarMaxRows = Convert.ToByte(rdr["MaxRows"]);
					mvarMaxColumns = Convert.ToByte(rdr["MaxColumns"]);
					mvarMTOW = Convert.ToInt32(rdr["MTOW"]);
					mvarWakeCategory = Convert.ToString(rdr["WakeCategory"]);
					if ((rdr["Wing"] != null) && (rdr["Wing"] != System.DBNull.Value))
						mvarWing = Convert.ToInt32(rdr["Wing"]);
					else
						mvarWing = 0;

					if ((rdr["Length"] != null) && (rdr["Length"] != System.DBNull.Value))
						mvarLength = Convert.ToInt32(rdr["Length"]);
					else
						mvarLength = 0;

					if ((rdr["FwdDoor"] != null) && (rdr["FwdDoor"] != System.DBNull.Value))
						mvarFwdDoor = Convert.ToBoolean(rdr["FwdDoor"]);
					else
						mvarFwdDoor = true;

					// Unlike GetByKey, a null BodyType here throws and the whole lookup returns
					// false.
					mvarBodyType  = int.Parse(rdr["BodyType"].ToString());
					// Only DBNull is tested here and there is no try, so a result without an
					// AircraftGroupId column makes the whole lookup return false.
					mvarAircraftGroupId = (rdr["AircraftGroupId"] != System.DBNull.Value) ? Convert.ToInt32(rdr["AircraftGroupId"]) : 0;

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

		/// <summary>
		/// Calls Ins_ListAircraft with 13 parameters built from the fields, and does not send
		/// AircraftGroupId. It needs cnnCls open. It returns true whenever the call does not throw;
		/// the number of rows affected is not checked.
		/// </summary>
		public bool Add()
		{
			try
			{
				string cmd = "Ins_ListAircraft";
				SqlCommand sqlCommand = new SqlCommand(cmd, cnnCls);
				sqlCommand.CommandType = CommandType.StoredProcedure;
				
				SqlParameter prm1 = new SqlParameter("@Aircraft", SqlDbType.VarChar, 10);
				prm1.Value = mvarAircraft;
				sqlCommand.Parameters.Add(prm1);

				SqlParameter prm14 = new SqlParameter("@AircraftICAO", SqlDbType.VarChar, 10);
				prm14.Value = mvarAircraftICAO;
				sqlCommand.Parameters.Add(prm14);
					
				SqlParameter prm2 = new SqlParameter("@Description", SqlDbType.VarChar, 200);
				prm2.Value = mvarDescription;
				sqlCommand.Parameters.Add(prm2);

				SqlParameter prm13 = new SqlParameter("@Family", SqlDbType.VarChar, 10);
				prm13.Value = mvarFamily;
				sqlCommand.Parameters.Add(prm13);

				SqlParameter prm3 = new SqlParameter("@Capacity", SqlDbType.Int);
				prm3.Value = mvarCapacity;
				sqlCommand.Parameters.Add(prm3);

				SqlParameter prm4 = new SqlParameter("@MaxRows", SqlDbType.TinyInt);
				prm4.Value = mvarMaxRows;
				sqlCommand.Parameters.Add(prm4);

				SqlParameter prm5 = new SqlParameter("@MaxColumns", SqlDbType.TinyInt);
				prm5.Value = mvarMaxColumns;
				sqlCommand.Parameters.Add(prm5);

				SqlParameter prm6 = new SqlParameter("@MTOW", SqlDbType.Int);
				prm6.Value = mvarMTOW;
				sqlCommand.Parameters.Add(prm6);
				
				SqlParameter prm7 = new SqlParameter("@WakeCategory", SqlDbType.VarChar, 10);
				prm7.Value = mvarWakeCategory;
				sqlCommand.Parameters.Add(prm7);

				SqlParameter prm8 = new SqlParameter("@Wing", SqlDbType.Int);
				prm8.Value = mvarWing;
				sqlCommand.Parameters.Add(prm8);

				SqlParameter prm9= new SqlParameter("@Length", SqlDbType.Int);
				prm9.Value = mvarLength;
				sqlCommand.Parameters.Add(prm9);

				SqlParameter prm10= new SqlParameter("@FwdDoor", SqlDbType.Bit);
				// Sent as 1 or 0, whereas Update passes the bool itself to its Bit parameter.
				prm10.Value = (mvarFwdDoor) ? 1 : 0;
				sqlCommand.Parameters.Add(prm10);

				SqlParameter prm11= new SqlParameter("@BodyType", SqlDbType.Int);
				prm11.Value = mvarBodyType;
				sqlCommand.Parameters.Add(prm11);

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
		/// Removes rows matching mvarAircraft and returns true even when none matched, because the
		/// affected-row count is ignored.
		/// </summary>
		public bool Delete()
		{
			try
			{
				string cmd = "DELETE FROM ListAircraft WHERE Aircraft = @Aircraft";
				SqlCommand sqlCommand = new SqlCommand(cmd, cnnCls);
				SqlParameter prm = new SqlParameter("@Aircraft", SqlDbType.VarChar, 10);
				prm.Value = mvarAircraft;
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
		/// Updates the row keyed by Aircraft through Upd_ListAircraft, with the same parameter sizes
		/// as Add.
		/// </summary>
		public bool Update()
		{
			try
			{
				string sp = "Upd_ListAircraft";
				SqlCommand sqlCommand = new SqlCommand(sp, cnnCls);
				sqlCommand.CommandType = CommandType.StoredProcedure;
	
				SqlParameter prm1 = new SqlParameter("@AircraftICAO", SqlDbType.VarChar, 10);
				prm1.Value = mvarAircraftICAO;
				sqlCommand.Parameters.Add(prm1);

				SqlParameter prm2 = new SqlParameter("@Description", SqlDbType.VarChar, 200);
				prm2.Value = mvarDescription;
				sqlCommand.Parameters.Add(prm2);

				SqlParameter prm13 = new SqlParameter("@Family", SqlDbType.VarChar, 10);
				prm13.Value = mvarFamily;
				sqlCommand.Parameters.Add(prm13);

				SqlParameter prm3 = new SqlParameter("@Capacity", SqlDbType.Int);
				prm3.Value = mvarCapacity;
				sqlCommand.Parameters.Add(prm3);

				SqlParameter prm4 = new SqlParameter("@MaxRows", SqlDbType.TinyInt);
				prm4.Value = mvarMaxRows;
				sqlCommand.Parameters.Add(prm4);

				SqlParameter prm5 = new SqlParameter("@MaxColumns", SqlDbType.TinyInt);
				prm5.Value = mvarMaxColumns;
				sqlCommand.Parameters.Add(prm5);

				SqlParameter prm6 = new SqlParameter("@MTOW", SqlDbType.Int);
				prm6.Value = mvarMTOW;
				sqlCommand.Parameters.Add(prm6);
				
				SqlParameter prm7 = new SqlParameter("@WakeCategory", SqlDbType.VarChar, 10);
				prm7.Value = mvarWakeCategory;
				sqlCommand.Parameters.Add(prm7);

				// The key comes after the value parameters here, unlike in Add. The procedure's
				// parameters are matched by name, so this order does not change the result.
				SqlParameter prm8 = new SqlParameter("@Aircraft", SqlDbType.VarChar, 10);
				prm8.Value = mvarAircraft;
				sqlCommand.Parameters.Add(prm8);

				SqlParameter prm9 = new SqlParameter("@Wing", SqlDbType.Int);
				prm9.Value = mvarWing;
				sqlCommand.Parameters.Add(prm9);

				SqlParameter prm10= new SqlParameter("@Length", SqlDbType.Int);
				prm10.Value = mvarLength;
				sqlCommand.Parameters.Add(prm10);

				SqlParameter prm11= new SqlParameter("@FwdDoor", SqlDbType.Bit);
				prm11.Value = mvarFwdDoor;
				sqlCommand.Parameters.Add(prm11);

				SqlParameter prm12= new SqlParameter("@BodyType", SqlDbType.Int);
				prm12.Value = mvarBodyType;
				sqlCommand.Parameters.Add(prm12);

				// The result of ExecuteNonQuery is not examined, so true only means no exception
				// was raised.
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
		/// Clears the fields back to defaults.
		/// </summary>
		public void ResetAll()
		{
			mvarAircraft = string.Empty;
			mvarAircraftICAO = string.Empty;
			mvarDescription = string.Empty;
			mvarFamily = string.Empty;
			mvarCapacity = 0;
			mvarMaxRows = 0;
			mvarMaxColumns = 0;
			mvarMTOW = 0;
			mvarWakeCategory = string.Empty;
			mvarWing = 0;
			mvarLength = 0;
			// Matches the default the lookups use for a NULL FwdDoor, not the false of a fresh
			// instance.
			mvarFwdDoor = true;
			mvarBodyType = 0;
			mvarAircraftGroupId = 0;
		}

		/// <summary>
		/// Passes the group id and the getNonAcGroup flag, as a Bit, to Sel_AircraftGroupAircraft;
		/// how the flag changes the result is decided by the procedure. The result table is named
		/// ParkingBay, and callers index it by that name. Errors return null without any logging.
		/// </summary>
		public DataSet GetByAircraftGroupId(int aircraftGroupid, bool getNonAcGroup)
		{
			try
			{				
				string cmd = "[Sel_AircraftGroupAircraft]";
				SqlCommand sqlCommand = new SqlCommand(cmd, cnnCls);
				sqlCommand.CommandType = CommandType.StoredProcedure;

				SqlParameter prm = new SqlParameter("@AircraftGroupId", SqlDbType.Int);
				prm.Value = aircraftGroupid;
				sqlCommand.Parameters.Add(prm);

				SqlParameter prm1 = new SqlParameter("@GetNonAcGroup", SqlDbType.Bit);
				prm1.Value = getNonAcGroup;
				sqlCommand.Parameters.Add(prm1);

				SqlDataAdapter da = new SqlDataAdapter(sqlCommand);
				DataSet ds = new DataSet();
				da.Fill(ds, "ParkingBay");
				da.Dispose();
				return ds;
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Sends only Aircraft and AircraftGroupId, so set both before calling, for example by
		/// GetByKey and then setting AircraftGroupId. Errors are returned as false without being
		/// logged.
		/// </summary>
		public bool UpdateAircraftGroup()
		{
			try
			{
				string sp = "Upd_AircraftGroupAircraft";
				SqlCommand sqlCommand = new SqlCommand(sp, cnnCls);
				sqlCommand.CommandType = CommandType.StoredProcedure;
	
				SqlParameter prm = new SqlParameter("@Aircraft", SqlDbType.VarChar, 10);
				prm.Value = mvarAircraft;
				sqlCommand.Parameters.Add(prm);

				SqlParameter prm1 = new SqlParameter("@AircraftGroupId", SqlDbType.Int);
				prm1.Value = mvarAircraftGroupId;
				sqlCommand.Parameters.Add(prm1);				

				sqlCommand.ExecuteNonQuery();

				return true;
			}
			catch
			{
				return false;
			}
		}	
	}
}

// Stand-in for SQL Server: one client connection. Reads TDS messages (PRELOGIN, LOGIN7, SQL
// batches, RPC requests), hands their SQL to the Engine and writes the results back as TDS
// tokens, as described in the MS-TDS specification.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace SqlServerStandIn
{
	public class TdsSession
	{
		private const int PacketSize = 4096;
		private static readonly Encoding VarCharEncoding;
		private readonly TcpClient objClient;
		private readonly Stream objStream;
		private readonly Engine objEngine;

		static TdsSession()
		{
			Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
			VarCharEncoding = Encoding.GetEncoding(1252);
		}

		public TdsSession(TcpClient client, Engine engine)
		{
			objClient = client;
			objStream = client.GetStream();
			objEngine = engine;
		}

		public void Run()
		{
			try
			{
				while (true)
				{
					byte bytType;
					byte[] bytMessage = ReadMessage(out bytType);
					if (bytMessage == null)
						break;
					switch (bytType)
					{
						case 0x12: SendPreLoginReply(); break;
						// The LOGIN7 message is not read, so any user name and password are
						// accepted and the database is always reported as master. SQL Server
						// checks the login.
						case 0x10: SendLoginReply(); break;
						case 0x01: SendResults(RunBatch(bytMessage)); break;
						case 0x03: SendResults(RunRpcOrFail(bytMessage)); break;
						case 0x06: SendDone(0x0020, 0); break;
						default: SendResults(Outcome.Failed("Unsupported TDS message type " + bytType)); break;
					}
				}
			}
			catch (IOException) { }
			catch (SocketException) { }
			finally
			{
				objClient.Close();
			}
		}

		#region "Reading"

		private byte[] ReadMessage(out byte bytType)
		{
			MemoryStream objMessage = new MemoryStream();
			byte[] bytHeader = new byte[8];
			bytType = 0;
			while (true)
			{
				if (!ReadFully(bytHeader, 8))
					return null;
				bytType = bytHeader[0];
				int intLength = (bytHeader[2] << 8) | bytHeader[3];
				byte[] bytBody = new byte[intLength - 8];
				if (!ReadFully(bytBody, bytBody.Length))
					return null;
				objMessage.Write(bytBody, 0, bytBody.Length);
				if ((bytHeader[1] & 0x01) != 0)
					return objMessage.ToArray();
			}
		}

		private bool ReadFully(byte[] buffer, int count)
		{
			int intRead = 0;
			while (intRead < count)
			{
				int n = objStream.Read(buffer, intRead, count - intRead);
				if (n <= 0)
					return false;
				intRead += n;
			}
			return true;
		}

		private Outcome RunBatch(byte[] bytMessage)
		{
			int intPos = BitConverter.ToInt32(bytMessage, 0);
			string strSql = Encoding.Unicode.GetString(bytMessage, intPos, bytMessage.Length - intPos);
			return objEngine.Execute(strSql, new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase));
		}

		/// <summary>
		/// A request that cannot be read is answered with an error, and the connection goes on.
		/// </summary>
		private Outcome RunRpcOrFail(byte[] bytMessage)
		{
			try
			{
				return RunRpc(bytMessage);
			}
			catch (Exception ex) when (ex is NotSupportedException || ex is ArgumentException)
			{
				return Outcome.Failed(ex.Message);
			}
		}

		private Outcome RunRpc(byte[] bytMessage)
		{
			TdsReader rdr = new TdsReader(bytMessage);
			rdr.Pos = BitConverter.ToInt32(bytMessage, 0);
			int intNameLength = rdr.UInt16();
			string strName = null;
			int intProcId = 0;
			if (intNameLength == 0xFFFF)
				intProcId = rdr.UInt16();
			else
				strName = rdr.Unicode(intNameLength);
			rdr.UInt16();	// option flags

			List<string> lstNames = new List<string>();
			List<object> lstValues = new List<object>();
			HashSet<string> setDefaults = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			while (rdr.Pos < bytMessage.Length)
			{
				lstNames.Add(rdr.Unicode(rdr.Byte()));
				// Status 0x02: no value, the parameter's default; SqlClient sends it for a null Value.
				if ((rdr.Byte() & 0x02) != 0)
					setDefaults.Add(lstNames[lstNames.Count - 1]);
				lstValues.Add(rdr.Value());
			}

			Dictionary<string, object> dicParams = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
			if (strName == null && intProcId == 10)
			{
				// sp_executesql: the statement, its declarations, then the named values.
				for (int i = 2; i < lstNames.Count; i++)
				{
					if (setDefaults.Contains(lstNames[i]))
						return Outcome.Failed("The parameterized query '(" + lstValues[1] + ")" + lstValues[0] + "' expects the parameter '" + lstNames[i] + "', which was not supplied.");
					dicParams[lstNames[i]] = lstValues[i];
				}
				return objEngine.Execute(Convert.ToString(lstValues[0]), dicParams);
			}
			// Only sp_executesql is accepted by procedure id. The other ids that SQL Server
			// accepts, such as those of sp_prepare and sp_execute, are refused.
			if (strName == null)
				return Outcome.Failed("Unsupported procedure id " + intProcId);
			// Parameters flagged as default are dropped here, so ExecuteProcedure reports them as
			// not supplied even where SQL Server would use the procedure's declared default.
			for (int i = 0; i < lstNames.Count; i++)
				if (!setDefaults.Contains(lstNames[i]))
					dicParams[lstNames[i]] = lstValues[i];
			return objEngine.ExecuteProcedure(strName, dicParams);
		}

		#endregion

		#region "Writing"

		private void SendPreLoginReply()
		{
			// Options: VERSION, ENCRYPTION (2 = not supported), INSTOPT, THREADID, MARS.
			MemoryStream objOut = new MemoryStream();
			// SQL Server can offer TLS, but this reply always refuses encryption, so a client that
			// requires encryption cannot connect.
			byte[][] bytOptions = {
				new byte[] { 0x0A, 0x32, 0x06, 0x40, 0x00, 0x00 },
				new byte[] { 0x02 }, new byte[] { 0x00 }, new byte[0], new byte[] { 0x00 } };
			int intOffset = bytOptions.Length * 5 + 1;
			for (int i = 0; i < bytOptions.Length; i++)
			{
				objOut.WriteByte((byte)i);
				objOut.WriteByte((byte)(intOffset >> 8));
				objOut.WriteByte((byte)intOffset);
				objOut.WriteByte(0);
				objOut.WriteByte((byte)bytOptions[i].Length);
				intOffset += bytOptions[i].Length;
			}
			objOut.WriteByte(0xFF);
			foreach (byte[] bytOption in bytOptions)
				objOut.Write(bytOption, 0, bytOption.Length);
			SendMessage(objOut.ToArray());
		}

		private void SendLoginReply()
		{
			TdsWriter w = new TdsWriter();
			w.EnvChange(1, "master", "");
			TdsWriter c = new TdsWriter();
			c.Byte(7);
			c.Byte(5);
			c.Bytes(TdsWriter.Collation);
			c.Byte(0);
			w.Byte(0xE3);
			w.UInt16(c.Length);
			w.Bytes(c.ToArray());
			w.EnvChange(4, PacketSize.ToString(), PacketSize.ToString());

			TdsWriter a = new TdsWriter();
			a.Byte(1);
			a.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });
			a.BVarChar("Microsoft SQL Server");
			a.Bytes(new byte[] { 10, 50, 6, 64 });
			w.Byte(0xAD);
			w.UInt16(a.Length);
			w.Bytes(a.ToArray());
			w.Done(0x0000, 0);
			SendMessage(w.ToArray());
		}

		private void SendDone(int intStatus, long lngCount)
		{
			TdsWriter w = new TdsWriter();
			w.Done(intStatus, lngCount);
			SendMessage(w.ToArray());
		}

		private void SendResults(Outcome objOutcome)
		{
			TdsWriter w = new TdsWriter();
			for (int i = 0; i < objOutcome.Results.Count; i++)
			{
				ResultSet objResult = objOutcome.Results[i];
				bool blnMore = i < objOutcome.Results.Count - 1 || objOutcome.Error != null || objOutcome.ChangedAfterLastResult;
				w.ColMetaData(objResult);
				foreach (object[] row in objResult.Rows)
					w.Row(objResult, row);
				w.Done(0x0010 | (blnMore ? 0x0001 : 0), objResult.Rows.Count);
			}
			if (objOutcome.Error != null)
			{
				w.Error(objOutcome.Error);
				w.Done(0x0002, 0);
			}
			else if (objOutcome.Results.Count == 0 || objOutcome.ChangedAfterLastResult)
			{
				w.Done(objOutcome.RowsAffected < 0 ? 0 : 0x0010, Math.Max(0, objOutcome.RowsAffected), 0xC3);
			}
			SendMessage(w.ToArray());
		}

		private void SendMessage(byte[] bytPayload)
		{
			int intPos = 0;
			byte bytPacketId = 1;
			do
			{
				int intChunk = Math.Min(PacketSize - 8, bytPayload.Length - intPos);
				bool blnLast = intPos + intChunk >= bytPayload.Length;
				byte[] bytPacket = new byte[intChunk + 8];
				bytPacket[0] = 0x04;
				bytPacket[1] = (byte)(blnLast ? 0x01 : 0x00);
				bytPacket[2] = (byte)(bytPacket.Length >> 8);
				bytPacket[3] = (byte)bytPacket.Length;
				bytPacket[6] = bytPacketId++;
				Array.Copy(bytPayload, intPos, bytPacket, 8, intChunk);
				objStream.Write(bytPacket, 0, bytPacket.Length);
				intPos += intChunk;
			} while (intPos < bytPayload.Length);
			objStream.Flush();
		}

		#endregion

		#region "Value reader"

		/// <summary>
		/// Reads the TYPE_INFO and value of one RPC parameter.
		/// </summary>
		private class TdsReader
		{
			private readonly byte[] bytData;
			public int Pos;

			public TdsReader(byte[] data)
			{
				bytData = data;
			}

			public byte Byte() { return bytData[Pos++]; }
			public int UInt16() { int n = BitConverter.ToUInt16(bytData, Pos); Pos += 2; return n; }
			public int Int32() { int n = BitConverter.ToInt32(bytData, Pos); Pos += 4; return n; }
			public byte[] Take(int n) { byte[] b = new byte[n]; Array.Copy(bytData, Pos, b, 0, n); Pos += n; return b; }
			public string Unicode(int chars) { string s = Encoding.Unicode.GetString(bytData, Pos, chars * 2); Pos += chars * 2; return s; }

			/// <summary>
			/// The types that SqlClient sends for the library's parameters: INTN, BITN, DATETIMN,
			/// DECIMALN/NUMERICN, VARCHAR, NVARCHAR, and NTEXT for a long statement.
			/// </summary>
			public object Value()
			{
				byte bytType = Byte();
				switch (bytType)
				{
					case 0x26:
					case 0x68:
					case 0x6F:
					{
						Byte();
						int n = Byte();
						if (n == 0) return null;
						byte[] b = Take(n);
						if (bytType == 0x68) return b[0] != 0;
						if (bytType == 0x6F) return ToDateTime(b);
						if (n == 1) return (long)b[0];
						if (n == 2) return (long)BitConverter.ToInt16(b, 0);
						if (n == 4) return (long)BitConverter.ToInt32(b, 0);
						return BitConverter.ToInt64(b, 0);
					}
					case 0x6A:
					case 0x6C:
					{
						Byte();
						Byte();
						int intScale = Byte();
						int n = Byte();
						if (n == 0) return null;
						bool blnPositive = Byte() == 1;
						decimal dec = (decimal)new System.Numerics.BigInteger(Take(n - 1), true, false);
						for (int i = 0; i < intScale; i++) dec /= 10;
						return blnPositive ? dec : -dec;
					}
					case 0xA7:
					case 0xE7:
					{
						if (UInt16() == 0xFFFF)
							throw new NotSupportedException("varchar(max) and nvarchar(max) parameters are not supported.");
						Take(5);
						int n = UInt16();
						if (n == 0xFFFF) return null;
						byte[] b = Take(n);
						return bytType == 0xE7 ? Encoding.Unicode.GetString(b) : VarCharEncoding.GetString(b);
					}
					case 0x63:
					{
						Int32();
						Take(5);
						int n = Int32();
						return n == -1 ? null : Encoding.Unicode.GetString(Take(n));
					}
					default:
						// Float, binary and uniqueidentifier parameters, among others, are refused
						// here, though SQL Server accepts them.
						throw new NotSupportedException("Unsupported parameter type 0x" + bytType.ToString("X2"));
				}
			}

			private static DateTime ToDateTime(byte[] b)
			{
				if (b.Length == 4)
					return new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(b, 0)).AddMinutes(BitConverter.ToUInt16(b, 2));
				int intDays = BitConverter.ToInt32(b, 0);
				uint intTicks = BitConverter.ToUInt32(b, 4);
				return new DateTime(1900, 1, 1).AddDays(intDays).AddMilliseconds(Math.Round(intTicks * 10 / 3.0));
			}
		}

		#endregion
	}
}

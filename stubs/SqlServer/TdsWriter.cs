// Stand-in for SQL Server: writes the TDS tokens of a reply (ENVCHANGE, COLMETADATA, ROW, DONE,
// ERROR) and the results that the Engine hands over.
using System;
using System.Collections.Generic;
using System.IO;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn
{
	/// <summary>
	/// Builds the bytes of a TDS reply in a memory buffer. ColMetaData describes a ResultSet's
	/// columns, and Row then writes each value in the encoding its column kind selects, so a row
	/// must follow the metadata of the same ResultSet. Done, Error and EnvChange add the other
	/// tokens, and ToArray hands the finished buffer on.
	/// </summary>
	public enum ColumnKind { NVarChar, Int, TinyInt, BigInt, Bit, DateTime, Decimal, Float }

	public class ResultSet
	{
		public List<string> Names = new List<string>();
		public List<ColumnKind> Kinds = new List<ColumnKind>();
		public List<int> Scales = new List<int>();
		public List<object[]> Rows = new List<object[]>();
	}

	public class Outcome
	{
		public List<ResultSet> Results = new List<ResultSet>();
		public long RowsAffected = -1;
		public bool ChangedAfterLastResult;
		public string Error;

		public static Outcome Failed(string message)
		{
			Outcome objOutcome = new Outcome();
			objOutcome.Error = message;
			return objOutcome;
		}
	}

	public class TdsWriter
	{
		public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
		private readonly MemoryStream objOut = new MemoryStream();

		public int Length { get { return (int)objOut.Length; } }
		public byte[] ToArray() { return objOut.ToArray(); }
		public void Byte(int b) { objOut.WriteByte((byte)b); }
		public void Bytes(byte[] b) { objOut.Write(b, 0, b.Length); }
		public void UInt16(int n) { Byte(n); Byte(n >> 8); }
		public void Int32(int n) { Bytes(BitConverter.GetBytes(n)); }

		public void BVarChar(string s)
		{
			Byte(s.Length);
			Bytes(Encoding.Unicode.GetBytes(s));
		}

		public void UsVarChar(string s)
		{
			UInt16(s.Length);
			Bytes(Encoding.Unicode.GetBytes(s));
		}

		public void EnvChange(int intType, string strNew, string strOld)
		{
			Byte(0xE3);
			UInt16(3 + 2 * (strNew.Length + strOld.Length));
			Byte(intType);
			BVarChar(strNew);
			BVarChar(strOld);
		}

		/// <summary>
		/// DONE with the current command: 0xC1 (SELECT) for a result, whose count SqlClient does
		/// not add to RecordsAffected, or 0xC3 (UPDATE) for changed rows.
		/// </summary>
		public void Done(int intStatus, long lngCount, int intCommand = 0xC1)
		{
			Byte(0xFD);
			UInt16(intStatus);
			UInt16(intCommand);
			Bytes(BitConverter.GetBytes(lngCount));
		}

		public void Error(string strMessage)
		{
			TdsWriter e = new TdsWriter();
			e.Int32(50000);
			e.Byte(1);
			e.Byte(16);
			e.UsVarChar(strMessage);
			e.BVarChar("SqlServerStandIn");
			e.BVarChar("");
			e.Int32(1);
			Byte(0xAA);
			UInt16(e.Length);
			Bytes(e.ToArray());
		}

		public void ColMetaData(ResultSet objResult)
		{
			Byte(0x81);
			UInt16(objResult.Names.Count);
			for (int i = 0; i < objResult.Names.Count; i++)
			{
				Int32(0);
				UInt16(0x0009);
				switch (objResult.Kinds[i])
				{
					case ColumnKind.NVarChar: Byte(0xE7); UInt16(8000); Bytes(Collation); break;
					case ColumnKind.Int: Byte(0x26); Byte(4); break;
					case ColumnKind.TinyInt: Byte(0x26); Byte(1); break;
					case ColumnKind.BigInt: Byte(0x26); Byte(8); break;
					case ColumnKind.Bit: Byte(0x68); Byte(1); break;
					case ColumnKind.DateTime: Byte(0x6F); Byte(8); break;
					case ColumnKind.Decimal: Byte(0x6A); Byte(17); Byte(38); Byte(objResult.Scales[i]); break;
					case ColumnKind.Float: Byte(0x6D); Byte(8); break;
				}
				BVarChar(objResult.Names[i]);
			}
		}

		public void Row(ResultSet objResult, object[] row)
		{
			Byte(0xD1);
			for (int i = 0; i < row.Length; i++)
			{
				object val = row[i];
				ColumnKind kind = objResult.Kinds[i];
				if (val == null)
				{
					if (kind == ColumnKind.NVarChar) UInt16(0xFFFF);
					else Byte(0);
					continue;
				}
				switch (kind)
				{
					case ColumnKind.NVarChar:
						byte[] b = Encoding.Unicode.GetBytes((string)val);
						UInt16(b.Length);
						Bytes(b);
						break;
					case ColumnKind.Int: Byte(4); Int32((int)(long)val); break;
					case ColumnKind.TinyInt: Byte(1); Byte((int)(long)val); break;
					case ColumnKind.BigInt: Byte(8); Bytes(BitConverter.GetBytes((long)val)); break;
					case ColumnKind.Bit: Byte(1); Byte((bool)val ? 1 : 0); break;
					case ColumnKind.Float: Byte(8); Bytes(BitConverter.GetBytes((double)val)); break;
					case ColumnKind.DateTime:
						DateTime dt = (DateTime)val;
						TimeSpan tsTime = dt.TimeOfDay;
						Byte(8);
						Int32((dt.Date - new DateTime(1900, 1, 1)).Days);
						Bytes(BitConverter.GetBytes((uint)Math.Round(tsTime.TotalMilliseconds * 3 / 10)));
						break;
					case ColumnKind.Decimal:
						decimal dec = (decimal)val;
						BigInteger big = new BigInteger(Math.Abs(dec) * (decimal)Math.Pow(10, objResult.Scales[i]));
						byte[] bytMagnitude = new byte[16];
						byte[] bytValue = big.ToByteArray(true, false);
						Array.Copy(bytValue, bytMagnitude, Math.Min(16, bytValue.Length));
						Byte(17);
						Byte(dec < 0 ? 0 : 1);
						Bytes(bytMagnitude);
						break;
				}
			}
		}
	}
}

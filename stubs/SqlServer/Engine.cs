// Stand-in for SQL Server: runs T-SQL on SQLite. It builds the database from a T-SQL script
// split by GO lines, keeps the script's CREATE PROCEDURE batches, and runs statements one by one:
// DECLARE, SET, SELECT @var = ..., IF and WHILE with BEGIN ... END blocks are interpreted here,
// every other statement goes to SQLite with the variables bound as its parameters. Only what
// SQLite reads differently is translated: '+' beside a string literal joins strings, Limit is an
// ordinary name, ISNULL( is IFNULL(, N'...' is a plain string, SELECT TOP n ... ends in LIMIT n.
// Dates written as text into datetime columns are rewritten by triggers in the parameters' form.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;
using SQLitePCL;

namespace SqlServerStandIn
{
	public class Engine
	{
		private const string DateFormat = "yyyy-MM-dd HH:mm:ss.fff";
		private readonly SqliteConnection cnnDb = new SqliteConnection("Data Source=:memory:");
		private readonly Dictionary<string, Procedure> dicProcedures = new Dictionary<string, Procedure>(StringComparer.OrdinalIgnoreCase);
		private readonly object objLock = new object();

		private class Procedure
		{
			public string Name;
			public List<string> Parameters = new List<string>();
			public Block Body;
		}

		public Engine()
		{
			cnnDb.Open();
			// GETDATE gives text here, whereas SQL Server's GETDATE gives a datetime. An
			// expression column has no declared type, so TypeColumn sends SELECT GETDATE() to the
			// client as a string.
			cnnDb.CreateFunction("GETDATE", () => DateTime.Now.ToString(DateFormat, CultureInfo.InvariantCulture));
			cnnDb.CreateFunction("LEN", (string s) => s == null ? (long?)null : s.TrimEnd(' ').Length);
			// Only two arguments are registered, so the optional third start argument that SQL
			// Server's CHARINDEX takes fails here. The search is always case-insensitive, while in
			// SQL Server it follows the collation.
			cnnDb.CreateFunction("CHARINDEX", (string find, string text) =>
				find == null || text == null ? (long?)null : text.IndexOf(find, StringComparison.OrdinalIgnoreCase) + 1);
		}

		#region "Script and procedures"

		public void LoadScript(string strPath)
		{
			string[] strBatches = Regex.Split(File.ReadAllText(strPath), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase);
			foreach (string strBatch in strBatches)
			{
				if (strBatch.Trim().Length == 0)
					continue;
				List<Token> lstTokens = Token.Read(strBatch);
				if (lstTokens.Count > 2 && lstTokens[0].Is("CREATE") && (lstTokens[1].Is("PROCEDURE") || lstTokens[1].Is("PROC")))
				{
					Procedure objProc = ParseProcedure(lstTokens);
					dicProcedures[objProc.Name] = objProc;
					continue;
				}
				Outcome objOutcome = Execute(strBatch, new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase));
				if (objOutcome.Error != null)
					throw new InvalidDataException(strPath + ": " + objOutcome.Error + "\n" + strBatch);
			}
			AddDateTriggers();
		}

		/// <summary>
		/// SQL Server reads a date written as text ('2026-12-20', '2026-12-20 08:00') into a datetime
		/// column as a date; SQLite keeps the text. A trigger on each table with such columns rewrites
		/// these values in the form that parameters are kept in, so that they compare as dates.
		/// </summary>
		private void AddDateTriggers()
		{
			Outcome objColumns = new Outcome();
			RunSqlite("SELECT m.name, c.name FROM sqlite_master m, pragma_table_info(m.name) c WHERE m.type = 'table' " +
				"AND lower(c.type) IN ('datetime', 'smalldatetime', 'date')", new Dictionary<string, object>(), objColumns, true);
			foreach (IGrouping<string, object[]> grpTable in objColumns.Results[0].Rows.GroupBy(r => (string)r[0]))
			{
				string strSet = string.Join(", ", grpTable.Select(r => string.Format(
					"[{0}] = CASE WHEN typeof([{0}]) = 'text' THEN IFNULL(strftime('%Y-%m-%d %H:%M:%f', [{0}]), [{0}]) ELSE [{0}] END", r[1])));
				foreach (string strEvent in new[] { "INSERT", "UPDATE" })
					RunSqlite("CREATE TRIGGER [" + grpTable.Key + "_" + strEvent + "_Dates] AFTER " + strEvent + " ON [" + grpTable.Key + "] BEGIN " +
						"UPDATE [" + grpTable.Key + "] SET " + strSet + " WHERE rowid = NEW.rowid; END", new Dictionary<string, object>(), new Outcome(), false);
			}
		}

		private static Procedure ParseProcedure(List<Token> lstTokens)
		{
			Procedure objProc = new Procedure();
			objProc.Name = Token.Bare(lstTokens[2].Text);
			int i = 3;
			while (i < lstTokens.Count && !lstTokens[i].Is("AS"))
			{
				if (lstTokens[i].Kind == TokenKind.Variable)
					objProc.Parameters.Add(lstTokens[i].Text);
				i++;
			}
			objProc.Body = Parser.ParseBlock(lstTokens.GetRange(i + 1, lstTokens.Count - i - 1));
			return objProc;
		}

		public Outcome ExecuteProcedure(string strName, Dictionary<string, object> dicParams)
		{
			Procedure objProc;
			if (!dicProcedures.TryGetValue(Token.Bare(strName), out objProc))
				return Outcome.Failed("Could not find stored procedure '" + strName + "'.");
			Dictionary<string, object> dicVars = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
			foreach (string strParameter in objProc.Parameters)
			{
				object val;
				if (!dicParams.TryGetValue(strParameter, out val))
					return Outcome.Failed("Procedure or function '" + objProc.Name + "' expects parameter '" + strParameter + "', which was not supplied.");
				dicVars[strParameter] = val;
			}
			return Run(objProc.Body, dicVars);
		}

		public Outcome Execute(string strSql, Dictionary<string, object> dicParams)
		{
			Block objBlock;
			try
			{
				objBlock = Parser.ParseBlock(Token.Read(strSql));
			}
			catch (Exception ex)
			{
				return Outcome.Failed(ex.Message);
			}
			return Run(objBlock, new Dictionary<string, object>(dicParams, StringComparer.OrdinalIgnoreCase));
		}

		private Outcome Run(Block objBlock, Dictionary<string, object> dicVars)
		{
			Outcome objOutcome = new Outcome();
			// Every statement of every connection runs one at a time on the one shared in-memory
			// database, while SQL Server runs sessions concurrently.
			lock (objLock)
			{
				try
				{
					RunBlock(objBlock, dicVars, objOutcome);
				}
				catch (Exception ex)
				{
					// The first error ends the whole batch or procedure. In SQL Server many
					// errors, such as a constraint violation, end only the statement that raised
					// them, and the batch goes on.
					objOutcome.Error = ex.Message;
				}
			}
			return objOutcome;
		}

		#endregion

		#region "Interpreter"

		private void RunBlock(Block objBlock, Dictionary<string, object> dicVars, Outcome objOutcome)
		{
			foreach (Statement objStatement in objBlock.Statements)
			{
				if (objStatement.Body != null && objStatement.Condition == null)
					RunBlock(objStatement.Body, dicVars, objOutcome);
				else if (objStatement.Keyword == "IF")
				{
					if (IsTrue(objStatement.Condition, dicVars))
						RunBlock(objStatement.Body, dicVars, objOutcome);
					else if (objStatement.ElseBody != null)
						RunBlock(objStatement.ElseBody, dicVars, objOutcome);
				}
				else if (objStatement.Keyword == "WHILE")
				{
					while (IsTrue(objStatement.Condition, dicVars))
						RunBlock(objStatement.Body, dicVars, objOutcome);
				}
				else
					RunSimple(objStatement.Tokens, dicVars, objOutcome);
			}
		}

		private bool IsTrue(List<Token> lstCondition, Dictionary<string, object> dicVars)
		{
			object val = Evaluate("CASE WHEN " + Translate(lstCondition) + " THEN 1 ELSE 0 END", dicVars);
			return Convert.ToInt64(val) == 1;
		}

		private object Evaluate(string strExpression, Dictionary<string, object> dicVars)
		{
			Outcome objOutcome = new Outcome();
			RunSqlite("SELECT " + strExpression, dicVars, objOutcome, true);
			List<object[]> lstRows = objOutcome.Results[0].Rows;
			return lstRows.Count == 0 ? null : lstRows[0][0];
		}

		private void RunSimple(List<Token> lstTokens, Dictionary<string, object> dicVars, Outcome objOutcome)
		{
			Token objFirst = lstTokens[0];
			int intItem = lstTokens.Count > 2 && lstTokens[1].Is("TOP") ? 3 : 1;
			if (objFirst.Is("DECLARE"))
			{
				foreach (List<Token> lstPart in Parser.SplitAtCommas(lstTokens.GetRange(1, lstTokens.Count - 1)))
				{
					int intEquals = lstPart.FindIndex(t => t.Text == "=");
					dicVars[lstPart[0].Text] = intEquals < 0 ? null : Evaluate(Translate(lstPart.GetRange(intEquals + 1, lstPart.Count - intEquals - 1)), dicVars);
				}
			}
			else if (objFirst.Is("SET"))
			{
				if (lstTokens.Count > 2 && lstTokens[1].Kind == TokenKind.Variable && lstTokens[2].Text == "=")
					dicVars[lstTokens[1].Text] = Evaluate(Translate(lstTokens.GetRange(3, lstTokens.Count - 3)), dicVars);
			}
			else if (objFirst.Is("SELECT") && lstTokens.Count > intItem + 1 && lstTokens[intItem].Kind == TokenKind.Variable && lstTokens[intItem + 1].Text == "=")
			{
				// SELECT @a = expr, @b = expr FROM ...: the last row's values are assigned.
				List<string> lstTargets = new List<string>();
				List<Token> lstQuery = new List<Token>();
				int intDepth = 0;
				for (int i = 0; i < lstTokens.Count; i++)
				{
					Token t = lstTokens[i];
					bool blnItemStart = i == intItem || (intDepth == 0 && i > 0 && lstTokens[i - 1].Text == ",");
					if (blnItemStart && t.Kind == TokenKind.Variable && i + 1 < lstTokens.Count && lstTokens[i + 1].Text == "=")
					{
						lstTargets.Add(t.Text);
						i++;
						continue;
					}
					if (t.Text == "(") intDepth++;
					if (t.Text == ")") intDepth--;
					lstQuery.Add(t);
				}
				Outcome objQuery = new Outcome();
				RunSqlite(Translate(lstQuery), dicVars, objQuery, true);
				List<object[]> lstRows = objQuery.Results[0].Rows;
				if (lstRows.Count > 0)
					for (int i = 0; i < lstTargets.Count; i++)
						dicVars[lstTargets[i]] = lstRows[lstRows.Count - 1][i];
			}
			else
				RunSqlite(Translate(lstTokens), dicVars, objOutcome, false);
		}

		private static string Translate(List<Token> lstTokens)
		{
			StringBuilder sb = new StringBuilder();
			string strLimit = "";
			int intStart = 0;
			// Only TOP followed by a literal number is turned into LIMIT. TOP (@n) and TOP n
			// PERCENT, which SQL Server accepts, reach SQLite unchanged and fail there.
			if (lstTokens.Count > 2 && lstTokens[0].Is("SELECT") && lstTokens[1].Is("TOP") && lstTokens[2].Kind == TokenKind.Number)
			{
				sb.Append("SELECT ");
				strLimit = " LIMIT " + lstTokens[2].Text;
				intStart = 3;
			}
			for (int i = intStart; i < lstTokens.Count; i++)
			{
				Token t = lstTokens[i];
				// A '+' between two string variables or columns stays '+', which SQLite reads as
				// numeric addition; for example 'x' and 'y' added this way give 0. SQL Server
				// would concatenate them to 'xy'.
				if (t.Text == "+" && ((i > 0 && lstTokens[i - 1].Kind == TokenKind.String) || (i + 1 < lstTokens.Count && lstTokens[i + 1].Kind == TokenKind.String)))
					sb.Append("||");
				else if (t.Is("ISNULL") && i + 1 < lstTokens.Count && lstTokens[i + 1].Text == "(")
					sb.Append("IFNULL");
				else if (t.Kind == TokenKind.Word && t.Is("LIMIT"))
					sb.Append("[" + t.Text + "]");
				else
					sb.Append(t.Text);
				sb.Append(' ');
			}
			return sb.Append(strLimit).ToString();
		}

		#endregion

		#region "SQLite"

		private void RunSqlite(string strSql, Dictionary<string, object> dicVars, Outcome objOutcome, bool blnKeepEmpty)
		{
			sqlite3 db = cnnDb.Handle;
			sqlite3_stmt stmt;
			string strTail;
			if (raw.sqlite3_prepare_v2(db, strSql, out stmt, out strTail) != raw.SQLITE_OK)
				throw new InvalidOperationException(raw.sqlite3_errmsg(db).utf8_to_string());
			try
			{
				if (stmt == null || stmt.IsInvalid)
					return;
				for (int i = 1; i <= raw.sqlite3_bind_parameter_count(stmt); i++)
				{
					string strName = raw.sqlite3_bind_parameter_name(stmt, i).utf8_to_string();
					object val;
					if (!dicVars.TryGetValue(strName, out val))
						throw new InvalidOperationException("Must declare the scalar variable \"" + strName + "\".");
					Bind(stmt, i, val);
				}
				int intColumns = raw.sqlite3_column_count(stmt);
				ResultSet objResult = new ResultSet();
				string[] strDeclared = new string[intColumns];
				for (int i = 0; i < intColumns; i++)
				{
					objResult.Names.Add(raw.sqlite3_column_name(stmt, i).utf8_to_string());
					strDeclared[i] = raw.sqlite3_column_decltype(stmt, i).utf8_to_string();
				}
				int rc;
				while ((rc = raw.sqlite3_step(stmt)) == raw.SQLITE_ROW)
				{
					object[] row = new object[intColumns];
					for (int i = 0; i < intColumns; i++)
					{
						switch (raw.sqlite3_column_type(stmt, i))
						{
							case raw.SQLITE_INTEGER: row[i] = raw.sqlite3_column_int64(stmt, i); break;
							case raw.SQLITE_FLOAT: row[i] = raw.sqlite3_column_double(stmt, i); break;
							case raw.SQLITE_NULL: row[i] = null; break;
							default: row[i] = raw.sqlite3_column_text(stmt, i).utf8_to_string(); break;
						}
					}
					objResult.Rows.Add(row);
				}
				if (rc != raw.SQLITE_DONE)
					throw new InvalidOperationException(raw.sqlite3_errmsg(db).utf8_to_string());
				if (intColumns > 0 || blnKeepEmpty)
				{
					for (int i = 0; i < intColumns; i++)
						TypeColumn(objResult, i, strDeclared[i]);
					objOutcome.Results.Add(objResult);
					objOutcome.ChangedAfterLastResult = false;
				}
				else
				{
					objOutcome.RowsAffected = Math.Max(0, objOutcome.RowsAffected) + raw.sqlite3_changes(db);
					objOutcome.ChangedAfterLastResult = true;
				}
			}
			finally
			{
				raw.sqlite3_finalize(stmt);
			}
		}

		private static void Bind(sqlite3_stmt stmt, int i, object val)
		{
			if (val == null || val is DBNull) raw.sqlite3_bind_null(stmt, i);
			else if (val is string) raw.sqlite3_bind_text(stmt, i, (string)val);
			else if (val is bool) raw.sqlite3_bind_int64(stmt, i, (bool)val ? 1 : 0);
			else if (val is DateTime) raw.sqlite3_bind_text(stmt, i, ((DateTime)val).ToString(DateFormat, CultureInfo.InvariantCulture));
			else if (val is double || val is float || val is decimal) raw.sqlite3_bind_double(stmt, i, Convert.ToDouble(val));
			else if (val is byte[]) raw.sqlite3_bind_blob(stmt, i, (byte[])val);
			else raw.sqlite3_bind_int64(stmt, i, Convert.ToInt64(val));
		}

		/// <summary>
		/// Gives a column its TDS type from its declared type, or from its values where SQLite
		/// knows no declared type, and converts the values to it.
		/// </summary>
		private static void TypeColumn(ResultSet objResult, int i, string strDeclared)
		{
			string strType = (strDeclared ?? "").ToLowerInvariant();
			int intParen = strType.IndexOf('(');
			int intDeclaredScale = -1;
			if (intParen >= 0)
			{
				string[] strSize = strType.Substring(intParen + 1).TrimEnd(')', ' ').Split(',');
				if (strSize.Length == 2) intDeclaredScale = int.Parse(strSize[1].Trim());
				strType = strType.Substring(0, intParen).Trim();
			}
			if (strType == "money" || strType == "smallmoney") intDeclaredScale = 4;
			List<object> lstValues = objResult.Rows.Select(r => r[i]).Where(v => v != null).ToList();
			ColumnKind kind;
			switch (strType)
			{
				case "int": case "smallint": case "integer": kind = ColumnKind.Int; break;
				case "tinyint": kind = ColumnKind.TinyInt; break;
				case "bigint": kind = ColumnKind.BigInt; break;
				case "bit": kind = ColumnKind.Bit; break;
				case "datetime": case "smalldatetime": case "date": kind = ColumnKind.DateTime; break;
				case "decimal": case "numeric": case "money": case "smallmoney": kind = ColumnKind.Decimal; break;
				case "float": case "real": kind = ColumnKind.Float; break;
				case "": 
					if (lstValues.Count > 0 && lstValues.All(v => v is long))
						kind = lstValues.All(v => (long)v >= int.MinValue && (long)v <= int.MaxValue) ? ColumnKind.Int : ColumnKind.BigInt;
					else if (lstValues.Count > 0 && lstValues.All(v => v is long || v is double))
						kind = ColumnKind.Float;
					else
						kind = ColumnKind.NVarChar;
					break;
				default: kind = ColumnKind.NVarChar; break;
			}
			int intScale = 0;
			foreach (object[] row in objResult.Rows)
			{
				object val = row[i];
				if (val == null)
					continue;
				switch (kind)
				{
					case ColumnKind.NVarChar: row[i] = Convert.ToString(val, CultureInfo.InvariantCulture); break;
					case ColumnKind.Int: case ColumnKind.TinyInt: case ColumnKind.BigInt: row[i] = Convert.ToInt64(val, CultureInfo.InvariantCulture); break;
					case ColumnKind.Bit: row[i] = Convert.ToInt64(val, CultureInfo.InvariantCulture) != 0; break;
					case ColumnKind.Float: row[i] = Convert.ToDouble(val, CultureInfo.InvariantCulture); break;
					case ColumnKind.DateTime: row[i] = DateTime.Parse(Convert.ToString(val, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture); break;
					case ColumnKind.Decimal:
						decimal dec = Convert.ToDecimal(val, CultureInfo.InvariantCulture);
						if (intDeclaredScale >= 0) dec = Math.Round(dec, intDeclaredScale) + new decimal(0, 0, 0, false, (byte)intDeclaredScale);
						row[i] = dec;
						intScale = intDeclaredScale >= 0 ? intDeclaredScale : Math.Max(intScale, Math.Min(10, (decimal.GetBits(dec)[3] >> 16) & 0xFF));
						break;
				}
			}
			objResult.Kinds.Add(kind);
			objResult.Scales.Add(intScale);
		}

		#endregion
	}
}

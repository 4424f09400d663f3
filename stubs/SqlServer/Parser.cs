// Stand-in for SQL Server: splits T-SQL text into tokens and statements. Statements end with ';'
// or at the end of the text; IF and WHILE take their condition up to a BEGIN ... END block, and
// ELSE takes one statement or block.
using System;
using System.Collections.Generic;
using System.Text;

namespace SqlServerStandIn
{
	public enum TokenKind { Word, Variable, String, Quoted, Number, Symbol }

	public class Token
	{
		public TokenKind Kind;
		public string Text;

		public bool Is(string strWord)
		{
			return Kind == TokenKind.Word && Text.Equals(strWord, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// A procedure name without its brackets and dbo. owner.
		/// </summary>
		public static string Bare(string strName)
		{
			strName = strName.Replace("[", "").Replace("]", "");
			return strName.StartsWith("dbo.", StringComparison.OrdinalIgnoreCase) ? strName.Substring(4) : strName;
		}

		public static List<Token> Read(string strSql)
		{
			List<Token> lstTokens = new List<Token>();
			int i = 0;
			while (i < strSql.Length)
			{
				char c = strSql[i];
				int intStart = i;
				if (char.IsWhiteSpace(c)) { i++; continue; }
				if (c == '-' && i + 1 < strSql.Length && strSql[i + 1] == '-')
				{
					while (i < strSql.Length && strSql[i] != '\n') i++;
					continue;
				}
				if (c == '/' && i + 1 < strSql.Length && strSql[i + 1] == '*')
				{
					int intEnd = strSql.IndexOf("*/", i + 2, StringComparison.Ordinal);
					i = intEnd < 0 ? strSql.Length : intEnd + 2;
					continue;
				}
				if ((c == 'N' || c == 'n') && i + 1 < strSql.Length && strSql[i + 1] == '\'')
				{
					i++;
					continue;
				}
				if (c == '\'')
				{
					for (i++; i < strSql.Length; i++)
					{
						if (strSql[i] == '\'' && i + 1 < strSql.Length && strSql[i + 1] == '\'') i++;
						else if (strSql[i] == '\'') break;
					}
					if (i >= strSql.Length) throw new FormatException("Unclosed quotation mark after the character string.");
					i++;
					lstTokens.Add(new Token { Kind = TokenKind.String, Text = strSql.Substring(intStart, i - intStart) });
					continue;
				}
				if (c == '[' || c == '"')
				{
					// In SQL Server ']]' inside a bracketed name stands for one ']'; here the
					// first ']' ends the name.
					int intEnd = strSql.IndexOf(c == '[' ? ']' : '"', i + 1);
					if (intEnd < 0) throw new FormatException("Unclosed quoted name.");
					i = intEnd + 1;
					lstTokens.Add(new Token { Kind = TokenKind.Quoted, Text = strSql.Substring(intStart, i - intStart) });
					continue;
				}
				if (char.IsLetterOrDigit(c) || c == '_' || c == '@' || c == '#')
				{
					for (i++; i < strSql.Length && (char.IsLetterOrDigit(strSql[i]) || strSql[i] == '_' || strSql[i] == '@' || strSql[i] == '#' || strSql[i] == '$'
						|| (char.IsDigit(c) && strSql[i] == '.')); i++) { }
					TokenKind kind = c == '@' ? TokenKind.Variable : char.IsDigit(c) ? TokenKind.Number : TokenKind.Word;
					lstTokens.Add(new Token { Kind = kind, Text = strSql.Substring(intStart, i - intStart) });
					continue;
				}
				string strTwo = i + 1 < strSql.Length ? strSql.Substring(i, 2) : "";
				if (strTwo == "<>" || strTwo == "<=" || strTwo == ">=" || strTwo == "!=" || strTwo == "||")
					i += 2;
				else
					i++;
				lstTokens.Add(new Token { Kind = TokenKind.Symbol, Text = strSql.Substring(intStart, i - intStart) });
			}
			return lstTokens;
		}
	}

	public class Block
	{
		public List<Statement> Statements = new List<Statement>();
	}

	public class Statement
	{
		public string Keyword;
		public List<Token> Tokens;
		public List<Token> Condition;
		public Block Body;
		public Block ElseBody;
	}

	public class Parser
	{
		private readonly List<Token> lstTokens;
		private int intPos;

		private Parser(List<Token> tokens)
		{
			lstTokens = tokens;
		}

		public static Block ParseBlock(List<Token> lstTokens)
		{
			Parser objParser = new Parser(lstTokens);
			Block objBlock = objParser.ReadStatements(false);
			return objBlock;
		}

		public static List<List<Token>> SplitAtCommas(List<Token> lstTokens)
		{
			List<List<Token>> lstParts = new List<List<Token>> { new List<Token>() };
			int intDepth = 0;
			foreach (Token t in lstTokens)
			{
				if (t.Text == "(") intDepth++;
				if (t.Text == ")") intDepth--;
				if (intDepth == 0 && t.Text == ",")
					lstParts.Add(new List<Token>());
				else
					lstParts[lstParts.Count - 1].Add(t);
			}
			return lstParts;
		}

		private bool AtEnd { get { return intPos >= lstTokens.Count; } }
		private Token Current { get { return lstTokens[intPos]; } }

		private Block ReadStatements(bool blnUntilEnd)
		{
			Block objBlock = new Block();
			while (true)
			{
				while (!AtEnd && Current.Text == ";") intPos++;
				if (AtEnd)
				{
					if (blnUntilEnd) throw new FormatException("Incorrect syntax: BEGIN without END.");
					return objBlock;
				}
				if (Current.Is("END"))
				{
					if (!blnUntilEnd) throw new FormatException("Incorrect syntax near the keyword 'END'.");
					intPos++;
					return objBlock;
				}
				objBlock.Statements.Add(ReadStatement());
			}
		}

		private Statement ReadStatement()
		{
			Statement objStatement = new Statement();
			if (Current.Is("BEGIN"))
			{
				intPos++;
				objStatement.Body = ReadStatements(true);
				return objStatement;
			}
			if (Current.Is("IF") || Current.Is("WHILE"))
			{
				objStatement.Keyword = Current.Text.ToUpperInvariant();
				intPos++;
				objStatement.Condition = ReadUntil(true);
				if (AtEnd || !Current.Is("BEGIN"))
					throw new FormatException("The stand-in needs BEGIN ... END after " + objStatement.Keyword + ".");
				intPos++;
				objStatement.Body = ReadStatements(true);
				while (!AtEnd && Current.Text == ";") intPos++;
				if (objStatement.Keyword == "IF" && !AtEnd && Current.Is("ELSE"))
				{
					intPos++;
					objStatement.ElseBody = new Block();
					objStatement.ElseBody.Statements.Add(ReadStatement());
				}
				return objStatement;
			}
			objStatement.Tokens = ReadUntil(false);
			return objStatement;
		}

		/// <summary>
		/// Reads a statement up to ';', END or ELSE, or a condition up to BEGIN, outside brackets
		/// and CASE ... END.
		/// </summary>
		private List<Token> ReadUntil(bool blnCondition)
		{
			List<Token> lstRead = new List<Token>();
			int intDepth = 0;
			int intCase = 0;
			while (!AtEnd)
			{
				Token t = Current;
				if (intDepth == 0 && intCase == 0)
				{
					if (blnCondition && t.Is("BEGIN")) break;
					// Without a ';' between them, consecutive statements are read as one token
					// list and reach SQLite as a single text. SQL Server would run them as two
					// statements.
					if (!blnCondition && (t.Text == ";" || t.Is("END") || t.Is("ELSE"))) break;
				}
				if (t.Text == "(") intDepth++;
				else if (t.Text == ")") intDepth--;
				else if (t.Is("CASE")) intCase++;
				else if (t.Is("END") && intCase > 0) intCase--;
				lstRead.Add(t);
				intPos++;
			}
			if (lstRead.Count == 0) throw new FormatException("Incorrect syntax near '" + (AtEnd ? "end of text" : Current.Text) + "'.");
			return lstRead;
		}
	}
}

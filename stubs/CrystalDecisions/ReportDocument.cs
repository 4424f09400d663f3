// Stand-in for the Crystal Reports runtime's ReportDocument: it renders nothing. It keeps the
// report file's name, its data table and its parameters, and "prints" them as plain text to
// standard output, because there is no printer here.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;

namespace CrystalDecisions.CrystalReports.Engine
{
	public class ReportDocument
	{
		private string mvarFileName;
		private DataTable mvarDataSource;
		private Dictionary<string, object> mvarParameters = new Dictionary<string, object>();

		/// <summary>
		/// The rows that the viewer shows.
		/// </summary>
		internal DataTable DataSource
		{
			get { return mvarDataSource; }
		}

		/// <summary>
		/// The layout file must exist, as for the real runtime; its contents are not read.
		/// </summary>
		public void Load(string filename)
		{
			if (!File.Exists(filename))
				throw new FileNotFoundException("Load report failed: " + filename, filename);
			mvarFileName = filename;
		}

		public void SetDataSource(DataTable dataTable)
		{
			mvarDataSource = dataTable;
		}

		public void SetParameterValue(string name, object val)
		{
			mvarParameters[name] = val;
		}

		public void Refresh()
		{
		}

		/// <summary>
		/// Writes the report as text: file name, parameters, then the table's columns and rows.
		/// </summary>
		public void PrintToPrinter(int nCopies, bool collated, int startPageN, int endPageN)
		{
			Console.WriteLine("Report: " + Path.GetFileName(mvarFileName));
			foreach (KeyValuePair<string, object> par in mvarParameters)
				Console.WriteLine(par.Key + " = " + par.Value);
			if (mvarDataSource == null)
				return;
			string[] strValues = new string[mvarDataSource.Columns.Count];
			for (int i = 0; i < strValues.Length; i++)
				strValues[i] = mvarDataSource.Columns[i].ColumnName;
			Console.WriteLine(string.Join("\t", strValues));
			foreach (DataRow row in mvarDataSource.Rows)
			{
				for (int i = 0; i < strValues.Length; i++)
					strValues[i] = Convert.ToString(row[i]);
				Console.WriteLine(string.Join("\t", strValues));
			}
		}
	}
}

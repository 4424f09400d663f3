/*
 * Checks that WriteErrLogFile appends to clsListGeneral.strLogFile and does not overwrite it.
 */
using System;
using System.IO;
using ListDll;
using Xunit;

public class clsListGeneralTests
{
	[Fact]
	public void WriteErrLogFileAppendsAnEntry()
	{
		// A new Guid makes the message unique to this run.
		string strMessage = "log entry " + Guid.NewGuid();
		// When the log file does not exist yet, the starting length counts as 0.
		long lngBefore = File.Exists(clsListGeneral.strLogFile) ? new FileInfo(clsListGeneral.strLogFile).Length : 0;
		clsListGeneral.WriteErrLogFile(strMessage);
		string strLog = File.ReadAllText(clsListGeneral.strLogFile);
		Assert.True(strLog.Length > lngBefore);
		// Each entry must end with "  :", the message, a newline, a row of dashes and another
		// newline.
		Assert.EndsWith("  :" + strMessage + Environment.NewLine + "-------------------------------" + Environment.NewLine, strLog);
	}
}

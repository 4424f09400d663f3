/*
 * Holds process-wide static settings and appends timestamped error messages to a log file in the
 * current working directory.
 */
using System;
using System.Data.SqlClient;
using System.IO;

namespace ListDll
{
    public class clsListGeneral
    {

        #region "Declaration"

        #region "Variable"


        #endregion
        /// <summary>
        /// Evaluated once when the class is first used, so a later change of working directory does
        /// not move the log.
        /// </summary>
        public static string strLogFile = Directory.GetCurrentDirectory() + "\\LogFile.log";
        #region "Connection"
        public static string SQL_CONNECTION_STRING = string.Empty;
        public static string UserId = string.Empty;
        public static string UserName = string.Empty;


        #endregion

        #endregion

		#region "Constructors"
        public clsListGeneral()
        {
        }
        #endregion


        /// <summary>
        /// Appends one entry and swallows any error, so a failed write is silently lost.
        /// </summary>
        public static void WriteErrLogFile(string pstrMsg)
        {
            try
            {
                using (StreamWriter w = File.AppendText(strLogFile))
                {
                    Log(pstrMsg, w);
                    w.Close();
                }
            }
            catch
            {
            }
        }


        /// <summary>
        /// Each entry is a line break, a time-and-date line, a bare ':' line, the message and a
        /// dashed separator.
        /// </summary>
        private static void Log(string logMessage, TextWriter w)
        {
            w.Write("\r\n");
            w.WriteLine("{0} {1}", System.DateTime.Now.ToLongTimeString(),
                                   System.DateTime.Now.ToLongDateString());
            w.WriteLine("  :");
            w.WriteLine("  :{0}", logMessage);
            w.WriteLine("-------------------------------");
            w.Flush();
        }

    }
}

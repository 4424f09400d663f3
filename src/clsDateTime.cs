/*
 * Expands short day or day-and-month entries into a day, month-abbreviation and year string,
 * filling the missing parts from the current date; StringToDate simply wraps DateTime.Parse.
 */
using System;

namespace ListDll
{
    /// <summary>
    /// Date and Time related functions
    /// </summary>
    public class clsDateTime
    {
        public enum E_DATE_TYPE
        {
            DDMMYYYY,
            DDMMMYYYY
        }

        public clsDateTime()
        {
        }


        /// <summary>
        /// Insert current month and year
        /// </summary>
        /// <param name="pstrInputDate"></param>
        /// <returns></returns>
        public string ToDateString(string pstrInputDate)
        {
            try
            {
                string[] strMonths = { "JAN", "FEB", "MAR", "APR", "MAY", "JUN", "JUL", "AUG", "SEP", "OCT", "NOV", "DEC" };

                // The checks run in order and each may lengthen the string for the next one. "5"
                // becomes "05" and then gets the current culture's month abbreviation and
                // two-digit year, while "0312" becomes "03DEC" plus the current year digits. Three
                // characters become empty, which DateTime.Parse rejects, so the catch returns
                // String.Empty; null, a non-numeric month and month 00 or 13 also end there.
                if (pstrInputDate.Length == 1)
                    pstrInputDate = pstrInputDate.PadLeft(2, '0');

                if (pstrInputDate.Length == 2)
                    pstrInputDate += DateTime.Now.ToString("MMMyy");

                if (pstrInputDate.Length == 3)
                    pstrInputDate = String.Empty;

                if (pstrInputDate.Length == 4)
                    pstrInputDate = pstrInputDate.Substring(0, 2) + strMonths[Convert.ToByte(pstrInputDate.Substring(2)) - 1] + DateTime.Now.ToString("yy");

                if (pstrInputDate.Length == 5)
                    pstrInputDate += DateTime.Now.ToString("yy");

                if (pstrInputDate.Length == 6)
                    pstrInputDate = pstrInputDate.Substring(0, 2) + strMonths[Convert.ToByte(pstrInputDate.Substring(2, 2)) - 1] + pstrInputDate.Substring(4);

                // Inputs of seven or more characters skip every branch and are parsed as given.
                // Results with a year of 1990 or earlier also give an empty string.
                if (DateTime.Parse(pstrInputDate).Year > 1990)
                    return pstrInputDate;
                else
                    return String.Empty;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return String.Empty;
            }
        }

        public DateTime StringToDate(string pstrDateString)
        {
            // Parse errors are not caught here, unlike in ToDateString.
            return DateTime.Parse(pstrDateString);
        }
    }
}

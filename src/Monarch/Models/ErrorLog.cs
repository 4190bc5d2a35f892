/*
 * Collects error records in a list that starts empty, so entries can be added without a null
 * check.
 */
using System;
using System.Collections.Generic;

namespace Monarch.Models
{
    public class ErrorLog
    {
        public List<ErrorLogEntry> ErrorLogEntries { get; set; } = new List<ErrorLogEntry>();

        public ErrorLog() { }
    }

    public class ErrorLogEntry
    {
        public string ErrorMessage { get; set; }
        public string StackTrace { get; set; }
        public string MoreInfo { get; set; }
        public DateTime Date { get; set; }
        /// <summary>
        /// "HH" gives a 24-hour clock, so 2:05 in the afternoon shows as 14:05:00 after the date.
        /// </summary>
        public string DateString { get { return Date.ToString("yyyy-MM-dd HH:mm:ss"); } }

        public ErrorLogEntry() { }
    }
}

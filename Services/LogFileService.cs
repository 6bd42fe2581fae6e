/*
 * Appends each log entry to a per-day JSON array file under LogFiles beside the startup path, by
 * reading the whole file, adding the entry and rewriting it.
 */
using ConnectInvoice.Models.Log;
using Newtonsoft.Json;
using ServiceStack;
using System;
using System.Collections.Generic;

namespace ConnectInvoice.Services
{
    public static class LogFileService
    {
        public static void WriteLog(LogFile log)
        {
            var folder = $@"{Common.GetStartupPath()}/LogFiles";
            // The name holds the local day, month and year, so each day gets a new file.
            var pathLog = $@"{folder}/{DateTime.Now.ToString("ddMMyyyy")}.txt";
            if (!System.IO.Directory.Exists(folder))
                System.IO.Directory.CreateDirectory(folder);
            // Seeding an empty JSON array lets the first read yield an empty list.
            if (!System.IO.File.Exists(pathLog))
                System.IO.File.WriteAllText(pathLog, "[]");
            string data = System.IO.File.ReadAllText(pathLog);
            var logsData = JsonConvert.DeserializeObject<List<LogFile>>(data);
            logsData.Add(log);
            System.IO.File.WriteAllText(pathLog, JsonConvert.SerializeObject(logsData));
        }

        public static void WriteLog()
        {


        }
    }
   
}

/*
 * The server side's log: events and exceptions are appended as text lines to one file per day
 * under log\events and log\exception in the start folder.
 */
using System;
using System.IO;

namespace Cyroto.Data.DataBase
{
    public class Log
    {
        /// <summary>
        /// 记录事件
        /// </summary>
        public static void LogEvents(string Message)
        {
            Write("events", Message);
        }
        /// <summary>
        /// 记录异常
        /// </summary>
        public static void LogException(Type Source, string Message, Exception ex)
        {
            Write("exception", Source + " " + Message + "\r\n" + ex);
        }
        private static void Write(string Folder, string Text)
        {
            try
            {
                string dir = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log"), Folder);
                Directory.CreateDirectory(dir);
                File.AppendAllText(Path.Combine(dir, DateTime.Now.ToString("yyyyMMdd") + ".txt"), DateTime.Now.ToString("HH:mm:ss") + " " + Text + "\r\n");
            }
            catch
            {
            }
        }
    }
}

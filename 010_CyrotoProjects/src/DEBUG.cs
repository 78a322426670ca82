/*
 * Appends timestamped debug messages to a text file under the application's startup folder, but
 * only while the private debug flag is set.
 */
using System;
using System.Windows.Forms;
using Cyroto.Common.Encoder;

namespace Cyroto.Projects
{
    /// <summary>
    /// 调试模式
    /// </summary>
    public class DEBUG
    {
        private static bool _DebugMode = false;
        /// <summary>
        /// 是否是调试模式
        /// </summary>
        public static bool DebugMode
        {
            get
            {
                return _DebugMode;
            }
        }


        public static void Log(string str)
        {
            if (!DebugMode) return;

            string fileName = Application.StartupPath + "\\log\\" + "dubug.txt";
            // Each entry is one line made of the local date-time text, "-->" and the message,
            // written as UTF-8.
            FileIO.AppendFile(DateTime.Now.ToString() + "-->" + str + "\r\n", "utf-8", fileName);
        }
    }
}

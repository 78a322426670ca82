/*
 * Writes the embedded ShortCutAss.SHORTCUT bytes to a GUID-named .exe in the temp folder and runs
 * it hidden with the target, a GUID name, the target's folder and the icon. It then copies the
 * temp .lnk to CreateToForlder as ShortCutName. It waits for the helper process to exit before checking.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;

namespace Cyroto.Norm.ExcuteDataBase
{
    /// <summary>
    /// 快捷方式快捷方式
    /// </summary>
    public class ShortCut
    {
        #region 方法

        /// <summary>
        /// 创建快捷方式
        /// </summary>
        /// <param name="CreateToForlder">所在目录</param>
        /// <param name="ShortCutName">快捷方式名称</param>
        /// <param name="URL">目标路径</param>
        /// <param name="IconFile">图标文件</param>
        /// <returns></returns>
        public static bool CreateShortCut(string CreateToForlder, string ShortCutName, string URL, string IconFile)
        {
            try
            {

                // Trimming the trailing backslash lets each path add exactly one, e.g. C:\Temp\
                // becomes C:\Temp, then C:\Temp\<guid>.exe.
                string tempPath = Path.GetTempPath().TrimEnd("\\".ToCharArray());
                string exeTmp = tempPath + "\\" + Guid.NewGuid().ToString() + ".exe";

                // The stream is closed before the process starts, so the file is not held open.
                byte[] ds = ShortCutAss.SHORTCUT;
                FileStream ifs = new FileStream(exeTmp, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
                ifs.Write(ds, 0, ds.Length);
                ifs.Close();
                Thread.Sleep(500);

                //文件名
                string fileName = Guid.NewGuid().ToString();
                //临时文件1
                string tmpFile1 = tempPath + "\\" + fileName + ".lnk";
                //文件目录
                string fileForlder = Path.GetDirectoryName(URL);
                ProcessStartInfo processStar = new ProcessStartInfo();
                //设置文件路径
                processStar.FileName = exeTmp;
                //设置变量
                processStar.Arguments = " -f  -t \"" + URL + "\" -n \"" + fileName + "\" -d \"" + fileForlder + "\" -i \"" + IconFile + "\"";
                //工作路径
                processStar.WorkingDirectory = tempPath;
                //隐藏窗口
                processStar.WindowStyle = ProcessWindowStyle.Hidden;
                //启动进程
                Process p = Process.Start(processStar);
                // The process is waited on; if no .lnk exists after it exits, the failure
                // message is shown.
                if (p != null)
                {
                    p.WaitForExit();
                }
                Thread.Sleep(500);
                //判断快捷方式文件是否存在
                if (File.Exists(tmpFile1))
                {
                    // The missing folder is created first so File.Copy succeeds; an existing
                    // shortcut of that name is overwritten.
                    string shortCutFilePath = CreateToForlder + "\\" + ShortCutName + ".lnk";
                    string pathForlde = Path.GetDirectoryName(shortCutFilePath);
                    if (!Directory.Exists(pathForlde))
                    {
                        Directory.CreateDirectory(pathForlde);
                    }

                    File.Copy(tmpFile1, shortCutFilePath, true);
                }
                else
                {
                    MessageBox.Show("创建图标失败！");
                    return false;
                }
                // True is returned only when the shortcut was copied.
                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion
    }
}

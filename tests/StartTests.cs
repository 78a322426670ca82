/*
 * The start's login and licence rules, through its own classes: the seeded user logs in on the shipped
 * setup (local service on a copy of the template database) and a wrong password is refused; the
 * trial of the first licence scheme (cfg\auth\auth.cfg) starts on the first check and counts its days
 * from there; after the trial a wrong activation code is refused and nothing is saved.
 * The login dialog works in Application.StartupPath (under the test runner, the runner's folder):
 * what it creates there (its folders, cfg\auth\auth.cfg) is removed after each licence test. The next
 * start after an update moves the downloaded files of DllCache, those in its subfolders too, into place.
 * The older start shell (082) opens its login with no password filled in, and asks again when a login
 * whose password is right cannot finish. Backup settings with no file count keep the backups already made.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Cyroto.Client.StartAgent;
using Cyroto.Common.ContextCache;
using Cyroto.Common.Encoder;
using Cyroto.Machine.SerialNumber;
using Xunit;

namespace Cyroto.Tests
{
    public class StartTests
    {
        /// <summary>
        /// The licence file sits under the folder the login dialog works in. WriteAuth, ReadAuth
        /// and the dialog's CheckSerialize all use this one file, so every test that touches it
        /// runs inside WithAuthFile.
        /// </summary>
        private static string AuthFile
        {
            get { return Path.Combine(Path.Combine(Path.Combine(Application.StartupPath, "cfg"), "auth"), "auth.cfg"); }
        }

        /// <summary>
        /// 写入旧方案的授权文件：DATETIME 为首次使用日，ACTIVECODE 为激活码（null 时不写）
        /// </summary>
        private static void WriteAuth(DateTime? firstDay, string activeCode)
        {
            // The file holds an AUTHSET data set with a single NAME/VALUE table. Each setting is a
            // row keyed by NAME, and ReadAuth looks it up the same way.
            DataTable table = new DataTable("AUTHTABLE");
            table.Columns.Add("NAME", typeof(string));
            table.Columns.Add("VALUE", typeof(string));
            DataSet ds = new DataSet("AUTHSET");
            ds.Tables.Add(table);
            if (firstDay != null) DataSetCoder.SetProperty(ref ds, 0, "NAME", "DATETIME", "VALUE", firstDay.Value);
            if (activeCode != null) DataSetCoder.SetProperty(ref ds, 0, "NAME", "ACTIVECODE", "VALUE", activeCode);
            // The cfg\auth folder may not exist yet in the runner's folder, and WriteAllBytes
            // would fail without it.
            Directory.CreateDirectory(Path.GetDirectoryName(AuthFile));
            // The data set goes to XML, then UTF-8 bytes, then is encrypted with the key string
            // ReadAuth decrypts with. This is the form in which CheckSerialize reads back the
            // DATETIME written here.
            File.WriteAllBytes(AuthFile, Encrypt.EncryptBytes(System.Text.Encoding.UTF8.GetBytes(DataSetCoder.SerializeDataSetToXml(ds)), "AUTH_ENCRYPTION_KEY"));
        }

        private static object ReadAuth(string name)
        {
            // Undoes WriteAuth step by step: decrypt, decode UTF-8, rebuild the data set, then
            // return the VALUE of the row with that NAME. For a name never written,
            // AfterTrialWrongActivationCodeIsRefused expects null.
            byte[] plain = Encrypt.DecryptBytes(File.ReadAllBytes(AuthFile), "AUTH_ENCRYPTION_KEY");
            DataSet ds = DataSetCoder.DeSerializeDataSetFromXml(System.Text.Encoding.UTF8.GetString(plain));
            return DataSetCoder.GetProperty(ds, 0, "NAME", name, "VALUE");
        }

        /// <summary>
        /// 执行检查，之后恢复原授权文件并删除登录窗口在程序目录下新建的文件夹
        /// </summary>
        private static void WithAuthFile(Action test)
        {
            // The folders present before the test are recorded, so that cleanup deletes only the
            // ones the test created.
            string dir = Application.StartupPath;
            string[] before = Directory.GetDirectories(dir);
            // A null here records that no licence file existed, so cleanup deletes the file
            // instead of restoring it.
            byte[] saved = File.Exists(AuthFile) ? File.ReadAllBytes(AuthFile) : null;
            try
            {
                test();
            }
            finally
            {
                // This runs in finally, so a failed assertion still leaves the runner's folder as
                // it was for the next test.
                if (saved != null) File.WriteAllBytes(AuthFile, saved); else File.Delete(AuthFile);
                foreach (string created in Directory.GetDirectories(dir))
                {
                    // Each new folder is deleted recursively, because the dialog's folders may
                    // hold files.
                    if (Array.IndexOf(before, created) < 0) Directory.Delete(created, true);
                }
            }
        }

        [Fact]
        public void SeededUserLogsInAndWrongPasswordIsRefused()
        {
            // The shipped setup (cfg\MainConfig\GCZL, Data\Cyroto.db) lies in the output folder.
            ClientLoginInfos.ClientLoginInfo.LocalStartPath = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');
            // SetHttpUrl gives the service address for the GCZL setup, and all three login
            // attempts below reuse it.
            string url = Cyroto.ClientConfig.SetHttpUrl("GCZL");
            // Both are refused: an existing user with a wrong password, and an unknown user with
            // an empty password. Only the third call succeeds, and it makes admin the current
            // user.
            Assert.False(Cyroto.Services.Agent.LoginProcess("GCZL", "admin", "wrong", false, url));
            Assert.False(Cyroto.Services.Agent.LoginProcess("GCZL", "nobody", "", false, url));
            Assert.True(Cyroto.Services.Agent.LoginProcess("GCZL", "admin", "", false, url));
            Assert.Equal("admin", ClientLoginInfos.ClientLoginInfo.UserName);
        }

        [Fact]
        public void OlderStartShellsLoginOpensWithNoPasswordFilledIn()
        {
            using (IS.VELVETO.StartApplication.LoginDialog dialog = new IS.VELVETO.StartApplication.LoginDialog())
            {
                // Only the dialog's constructor has run, so whatever is in the password box was
                // put there by the dialog itself.
                Assert.Equal("", dialog.text_Pass.Text);
            }
        }

        /// <summary>
        /// 082 的登录：用户名密码正确但登录过程失败（用户没有角色）时提示并重新登录，而不显示空的主窗口
        /// </summary>
        [Fact]
        public void OlderStartShellAsksAgainWhenTheLoginCannotFinish()
        {
            // A successful admin login comes first, before the insert here and the delete in
            // finally run through DACClient.
            ClientLoginInfos.ClientLoginInfo.LocalStartPath = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');
            Assert.True(Cyroto.Services.Agent.LoginProcess("GCZL", "admin", "", false, Cyroto.ClientConfig.SetHttpUrl("GCZL")));
            // The added user has no role, so the password check passes but the login process
            // cannot finish.
            Cyroto.Client.DACClient.ExcuteCommand("insert into SYS_USERS (ID, USERNAME, TRUENAME, PASSWORD, CANDELETE, CANMODIFY, INVALIDDATE) values ('st-norole', 'norole', '无角色', '2jmj7l5rSw0yVb/vlWAYkK/YBwk=', 1, 1, '2099-12-31 00:00:00')");
            // These are the answers for successive login dialogs: the role-less user first, then
            // admin. The list must end empty, which shows that both were used.
            List<string> users = new List<string> { "norole", "admin" };
            try
            {
                using (IS.VELVETO.StartApplication.Start start = new IS.VELVETO.StartApplication.Start())
                {
                    bool result = false;
                    List<string> shown = ReportTests.ClosingMessages(delegate
                    {
                        // Login is private and takes no parameters. Passing Type.EmptyTypes picks
                        // that exact overload.
                        result = (bool)typeof(IS.VELVETO.StartApplication.Start).GetMethod("Login", BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null).Invoke(start, null);
                    }, delegate (Form form)
                    {
                        IS.VELVETO.StartApplication.LoginDialog dialog = form as IS.VELVETO.StartApplication.LoginDialog;
                        // Tag marks a dialog that has already been answered, so each LoginDialog
                        // is filled in once however often the handler is handed it.
                        if (dialog == null || dialog.Tag != null) return;
                        dialog.Tag = "seen";
                        if (users.Count == 0)
                        {
                            // Any dialog after the second is cancelled, so Login cannot keep
                            // asking forever.
                            dialog.DialogResult = DialogResult.Cancel;
                            return;
                        }
                        dialog.com_User.Text = users[0];
                        dialog.text_Pass.Text = "";
                        users.RemoveAt(0);
                        dialog.DialogResult = DialogResult.OK;
                    });
                    // In order, the expected run is: the role-less login fails, one message asks
                    // the user to log in again, a new dialog comes up, admin succeeds, and Login
                    // returns true.
                    Assert.True(result);
                    Assert.Empty(users);
                    Assert.Equal(new[] { "登录失败，请重新登录！" }, shown);
                    Assert.Equal("admin", ClientLoginInfos.ClientLoginInfo.UserName);
                }
            }
            finally
            {
                // The added user is removed even when an assertion fails, so later tests do not
                // see it.
                Cyroto.Client.DACClient.ExcuteCommand("delete from SYS_USERS where ID = 'st-norole'");
            }
        }

        [Fact]
        public void TrialStartsOnFirstCheckAndCountsFromThere()
        {
            WithAuthFile(delegate
            {
                using (LoginDialog dialog = new LoginDialog())
                {
                    // An auth file with neither DATETIME nor ACTIVECODE counts as the first check.
                    // It passes and stores today as the first day.
                    WriteAuth(null, null);
                    Assert.True(dialog.CheckSerialize());
                    Assert.Equal(DateTime.Today, DateTime.Parse(ReadAuth("DATETIME").ToString()));

                    // 试用第 30 天仍可使用，首次使用日不变
                    DateTime first = DateTime.Today.AddDays(-30);
                    // A first day 30 days back is still within the trial. The check passes and
                    // leaves that day unchanged; the next test shows that day 31 is past the
                    // trial.
                    WriteAuth(first, null);
                    Assert.True(dialog.CheckSerialize());
                    Assert.Equal(first, DateTime.Parse(ReadAuth("DATETIME").ToString()));
                }
            });
        }

        [Fact]
        public void AfterTrialWrongActivationCodeIsRefused()
        {
            WithAuthFile(delegate
            {
                using (LoginDialog dialog = new LoginDialog())
                {
                    // A first day 31 days back is past the trial, so the check brings up
                    // AuthForm_Old to ask for an activation code.
                    WriteAuth(DateTime.Today.AddDays(-31), null);
                    int shown = 0;
                    // CheckSerialize does not return while the activation form is open. A WinForms
                    // timer on the same thread therefore polls the open forms every 300 ms and
                    // answers them.
                    Timer timer = new Timer();
                    timer.Interval = 300;
                    timer.Tick += delegate
                    {
                        foreach (Form form in Application.OpenForms)
                        {
                            AuthForm_Old auth = form as AuthForm_Old;
                            // The Visible test skips forms not yet shown, and Tag skips forms
                            // already answered, so each activation form is counted once.
                            if (auth == null || !auth.Visible || auth.Tag != null) continue;
                            auth.Tag = "seen";
                            shown++;
                            // 第一次输入错误的激活码，第二次放弃
                            auth.textBox_Active.Text = "WRONG-CODE";
                            // The first form gets the wrong code with OK. When that code is
                            // refused, a second form appears and is cancelled, which gives shown
                            // == 2 and a failed check.
                            auth.DialogResult = shown == 1 ? DialogResult.OK : DialogResult.Cancel;
                            break;
                        }
                    };
                    timer.Start();
                    bool passed = dialog.CheckSerialize();
                    timer.Stop();

                    Assert.False(passed);
                    Assert.Equal(2, shown);
                    // A refused code must not be written to the licence file.
                    Assert.Null(ReadAuth("ACTIVECODE"));
                    // Checks the test's own premise: the typed code must differ from this
                    // machine's real activation code, or the refusal would prove nothing.
                    Assert.NotEqual("WRONG-CODE", SerialNumber.GetActiveCode(SerialNumber.GetMachineCode(Cyroto.ClientConfig.GetFirstAppKey(), true, false, false, 1)));
                }
            });
        }

        /// <summary>
        /// 升级下载到 DllCache 的文件（子文件夹中的也在内）在下次启动时移到程序目录
        /// </summary>
        [Fact]
        public void NextStartMovesDownloadedFilesIntoPlace()
        {
            WithAuthFile(delegate
            {
                // Files in DllCache, including one in its upddocs subfolder, stand for a
                // downloaded update. update_finished.txt is written next to them.
                string cache = Path.Combine(Application.StartupPath, "DllCache");
                Directory.CreateDirectory(Path.Combine(cache, "upddocs"));
                File.WriteAllText(Path.Combine(Path.Combine(cache, "upddocs"), "note.txt"), "new");
                File.WriteAllText(Path.Combine(cache, "update_finished.txt"), "");
                // Constructing the dialog is enough to move the files; the using block disposes it
                // at once.
                using (new LoginDialog())
                {
                }
                // The marker file ends up in the program folder along with the rest and is deleted
                // here, since WithAuthFile removes only new folders.
                File.Delete(Path.Combine(Application.StartupPath, "update_finished.txt"));
                // The file from the subfolder must arrive in the matching subfolder of the program
                // folder, with its contents intact.
                Assert.Equal("new", File.ReadAllText(Path.Combine(Path.Combine(Application.StartupPath, "upddocs"), "note.txt")));
            });
        }

        /// <summary>
        /// 备份设置中没有保留份数（FileDeal）时按默认的 12 份保留，已有的备份文件不被删除
        /// </summary>
        [Fact]
        public void BackupSettingWithoutFileCountKeepsOlderBackups()
        {
            WithAuthFile(delegate
            {
                using (LoginDialog dialog = new LoginDialog())
                {
                    string dir = Path.Combine(Application.StartupPath, "backtest");
                    // This is an existing backup in the configured folder; the test passes only if
                    // it is still there after the setting is loaded.
                    string old = Path.Combine(dir, "20000101.YBK");
                    string setting = Path.Combine(Application.StartupPath, "BackSettingInfo.xml");
                    Directory.CreateDirectory(dir);
                    File.WriteAllText(old, "");
                    // The setting has a FilePath but no FileDeal attribute, which is the case
                    // where the default count applies.
                    File.WriteAllText(setting, "<SysBackUpSet><AutoBackup IsAuto=\"False\"><BackUpStyle BackHourTime=\"1\" IsDay=\"True\" FilePath=\"" + dir + "\" /></AutoBackup></SysBackUpSet>");
                    try
                    {
                        // LoadBackSetting is private and takes no parameters, so it is invoked
                        // directly by reflection.
                        typeof(LoginDialog).GetMethod("LoadBackSetting", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, null);
                    }
                    finally
                    {
                        // The settings file is deleted even if loading throws, so later dialogs do
                        // not pick it up.
                        File.Delete(setting);
                    }
                    Assert.True(File.Exists(old));
                }
            });
        }
    }
}

/*
 * 资源管理's 监理单位关系 (036, opened from 017's 系统 menu), on a copy of the template database in
 * local-service mode: 新建监理单位 files a supervision unit and 新建施工单位 a construction unit for the
 * project chosen in its first step; 确定 with a group left empty says so, files nothing and stays open, as
 * does the backup dialog's with no unit chosen; the backup dialog says so too when the server does not file
 * the relation.
 */
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Cyroto.Client.DOC.DanJaltaNiaHu;
using Cyroto.Services;
using Xunit;
using static Cyroto.Tests.LocalServer;

namespace Cyroto.Tests
{
    [Collection("Server")]
    public class SupervisionRelationsTests
    {
        private static Button Find(Form Dialog, string Text)
        {
            return AllButtons(Dialog).First(b => b.Text == Text);
        }

        private static Button[] AllButtons(Control Parent)
        {
            return Parent.Controls.Cast<Control>().SelectMany(c => c is Button ? new[] { (Button)c } : AllButtons(c)).ToArray();
        }

        /// <summary>
        /// Presses a new-unit button of the relation step, names the unit in the dialog it opens and presses 确定.
        /// </summary>
        private static void NewUnit(Form Relation, string Button, string Name)
        {
            bool named = false;
            ReportTests.ClosingMessages(Find(Relation, Button).PerformClick, delegate (Form f)
            {
                if (!(f is FormUnit) || named) return;
                named = true;
                f.Controls.OfType<TextBox>().Single().Text = Name;
                f.BeginInvoke(new MethodInvoker(Find(f, "确定").PerformClick));
            });
        }

        [Fact]
        public void SupervisionRelationsNewUnitButtonsFileTheKindTheyName()
        {
            UseLocalServer();
            Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", "INSERT INTO BIZ_CDR_PRJITEM (ID, CODE, PRJNAME) VALUES ('p1', '0001', 'PrjA')");
            FormDanWeiSelect select = new FormDanWeiSelect();
            select.Show();
            Application.DoEvents();
            Find(select, "下一步").PerformClick();
            FormDanWeiRelation relation = Application.OpenForms.OfType<FormDanWeiRelation>().Single();
            try
            {
                Application.DoEvents();
                NewUnit(relation, "新建监理单位", "SupA");
                NewUnit(relation, "新建施工单位", "ConA");
            }
            finally
            {
                relation.Dispose();
            }
            DataTable rows = Rows("select DEPNAME, DEPTYPE from BIZ_CDR_ORGINFO order by CODE");
            Assert.Equal(2, rows.Rows.Count);
            Assert.Equal(new object[] { "SupA", "监理单位" }, rows.Rows[0].ItemArray);
            Assert.Equal(new object[] { "ConA", "施工单位" }, rows.Rows[1].ItemArray);
            Assert.Equal(2, Rows("select * from BIZ_CDR_CTDEP where OFPRJ = '0001'").Rows.Count);
        }

        [Fact]
        public void SupervisionRelationsWithAGroupLeftEmptySayItAndStayOpen()
        {
            UseLocalServer();
            Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", "INSERT INTO BIZ_CDR_PRJITEM (ID, CODE, PRJNAME) VALUES ('p1', '0001', 'PrjA')");
            FormDanWeiRelation relation = new FormDanWeiRelation(2);
            relation.ProCode = "0001";
            relation.Show();
            try
            {
                Application.DoEvents();
                NewUnit(relation, "新建监理单位", "SupA");
                NewUnit(relation, "新建施工单位", "ConA");
                ((ComboBox)relation.Controls.Find("cbJianLiUnit1", true)[0]).SelectedIndex = 1;
                ((CheckedListBox)relation.Controls.Find("cbListShiGongUnit1", true)[0]).SetItemChecked(0, true);
                string[] shown = ReportTests.ClosingMessages(Find(relation, "确定").PerformClick).ToArray();
                Assert.Equal(new[] { "单位关系添加添加失败" }, shown);
                Assert.True(relation.Visible);
            }
            finally
            {
                relation.Dispose();
            }
        }

        [Fact]
        public void SupervisionRelationsBackupDialogWithNoUnitChosenSaysItAndStaysOpen()
        {
            UseLocalServer();
            BackUP_FormDanWeiRelation relation = new BackUP_FormDanWeiRelation(1);
            relation.ProCode = "0001";
            bool closing = false;
            relation.Closeing += delegate { closing = true; };
            relation.Show();
            try
            {
                Application.DoEvents();
                Assert.Single(ReportTests.ClosingMessages(Find(relation, "确定").PerformClick));
                Assert.False(closing);
                Assert.True(relation.Visible);
            }
            finally
            {
                relation.Dispose();
            }
        }

        [Fact]
        public void SupervisionRelationsBackupDialogWhoseRelationIsNotFiledSaysItFailed()
        {
            UseLocalServer();
            Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", "INSERT INTO BIZ_CDR_PRJITEM (ID, CODE, PRJNAME) VALUES ('p1', '0001', 'PrjA')");
            // the units get their codes from the dictionary, as after a login
            Cyroto.Common.ContextCache.Cache.TableDictionary = (DataSet)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetClientCacheData");
            BackUP_FormDanWeiRelation relation = new BackUP_FormDanWeiRelation(1);
            relation.ProCode = "0001";
            relation.Show();
            try
            {
                Application.DoEvents();
                NewUnit(relation, "新建监理单位", "SupA");
                NewUnit(relation, "新建施工单位", "ConA");
                // the relation table is gone, so filing the pair fails on the server
                Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", "DROP TABLE BIZ_DEPRELATION");
                ((ComboBox)relation.Controls.Find("cbJianLiUnit1", true)[0]).SelectedIndex = 1;
                ((CheckedListBox)relation.Controls.Find("cbListShiGongUnit1", true)[0]).SetItemChecked(0, true);
                string[] shown = ReportTests.ClosingMessages(Find(relation, "确定").PerformClick).ToArray();
                Assert.Equal(new[] { "单位关系添加添加失败" }, shown);
            }
            finally
            {
                relation.Dispose();
            }
        }
    }
}

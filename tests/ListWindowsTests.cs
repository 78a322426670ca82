/*
 * The safety screens' tree list window (091) adds its open-file button to the list toolbar, and
 * the reminder window of the client helpers (156) sits above the lower right corner of the
 * working area, or on the bottom line it is given. The nine safety and quality screens on that
 * window each keep their own table and caption, and with no row chosen have no file to open.
 * The work-list screen (120) puts its add button on the list toolbar.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Client.BizUI.TreeListEdit;
using Cyroto.Client.BizUIS;
using SafeManager.Common;
using Xunit;

namespace Cyroto.Tests
{
    public class ListWindowsTests
    {
        [Fact]
        public void TreeGridMainFormAddsOpenFileButton()
        {
            TreeGridMainForm form = new TreeGridMainForm();
            form.LoadToolBar();
            Assert.Equal("打开文件", form.MyToolStrip.Items[10].Text);
            form.Dispose();
        }

        [Theory]
        [InlineData("SafeManager.SafeCode.SafeCode, SafeManager.SafeCode", "BIZ_SAF_CODE", "安全法规")]
        [InlineData("SafeManager.SafeMeeting.SafeMeeting, SafeManager.SafeMeeting", "BIZ_SAF_MEETING", "安全会议")]
        [InlineData("SafeManager.SafePlane.SafePlane, SafeManager.SafePlane", "BIZ_SAF_COUNTERPLANE", "安全预案")]
        [InlineData("SafeManager.SafeWarning.SafeWarning, SafeManager.SafeWarning", "BIZ_SAF_WARNING", "安全警示")]
        [InlineData("SafeManager.SafeAccident.SafeAccident, SafeManager.SafeAccident", "BIZ_SAF_ACCIDENT", "安全事故")]
        [InlineData("SafeManager.SafeDuty.SafeDuty, SafeManager.SafeDuty", "BIZ_SAF_DUTY", "安全责任书")]
        [InlineData("QualityManager.QualityInspect.QualityInspect, QualityManager.QualityInspect", "BIZ_MAS_CHECK", "质量检查")]
        [InlineData("QualityManager.QualityPublish.QualityPublish, QualityManager.QualityPublish", "BIZ_MAS_INFOISSUE", "质量发布")]
        [InlineData("QualityManager.QualityStandard.QualityStandard, QualityManager.QualityStandard", "BIZ_MAS_STANDARD", "质量标准")]
        [InlineData("QualityManager.QualityAssess.QualityAssess, QualityManager.QualityAssess", "BIZ_MAS_ASSESS", "质量评定")]
        public void SafetyScreenKeepsItsTable(string typeName, string table, string caption)
        {
            TreeGridMainForm form = (TreeGridMainForm)Activator.CreateInstance(Type.GetType(typeName, true));
            Assert.Equal(table, form.TableName);
            Assert.Equal(caption, form.Text);
            Assert.Empty(form.GetFileData());
            form.Dispose();
        }

        [Fact]
        public void SafetyWarningAddsNothingBeforeANodeIsChosen()
        {
            TreeGridMainForm form = (TreeGridMainForm)Activator.CreateInstance(Type.GetType("SafeManager.SafeWarning.SafeWarning, SafeManager.SafeWarning", true));
            form.ShowAdd();
            form.Dispose();
        }

        [Fact]
        public void WorkListManageHasItsAddButton()
        {
            ListMainForm form = (ListMainForm)Activator.CreateInstance(Type.GetType("WorkListManage.WorkListManage, WorkListManage", true));
            Assert.Equal("BIZ_PRJ_WORKMANAG", form.TableName);
            form.LoadToolBar();
            bool found = false;
            foreach (ToolStripItem item in form.MyToolStrip.Items)
                found |= item.Text == "添加";
            Assert.True(found);
            form.Dispose();
        }

        [Fact]
        public void NotifySitsOnItsBottomLine()
        {
            Notify notify = new Notify();
            notify.OriginWidht = 250;
            notify.OriginHeight = 80;
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            Assert.Equal(area.Bottom - 80, notify.Top);
            Assert.Equal(area.Right - 250, notify.Left);
            notify.OrginBottom = 500;
            Assert.Equal(420, notify.Top);
            notify.ContentText = "您当前的待编制清单为：2份";
            Assert.Equal("您当前的待编制清单为：2份", notify.ContentText);
            notify.Dispose();
        }
    }
}

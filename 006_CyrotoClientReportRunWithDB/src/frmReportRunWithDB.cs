/*
 * Main window that lists report templates in a tree inside a dockable tool pane and opens the
 * chosen report in frmReportEditWithDB. When a start ID is set, it opens that report directly and
 * closes itself.
 */
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.Model;
using Cyroto.Common.Encoder;
using System.Windows.Forms;
using Cyroto.Client.ReportRun;
using Cyroto.Common.ContextCache;
using Cyroto.Client.Report;
using Cyroto.Client.BizUI;
using IS.VELVETO.WinUI.Docking;

namespace Cyroto.Client.ReportRunWithDB
{
    public partial class frmReportRunWithDB : frmReportRun
    {
        public frmReportRunWithDB()
        {
            InitializeComponent();
        }

        protected override void LoadControl()
        {
            // A non-empty startID opens that report's editor at once and closes this window, so
            // the tree is never built.
            if (startID != "")
            {//双击打开
                ShowReportEdit(startID);
                this.Close();
                panel1.Visible = false;
            }
            else
            {//正常打开
                BizTrees sysTrees = new BizTrees();

                sysTrees.GetDocTree_1(tvMain, "RPT");

                // Detaches TreeALLRptType_NodeMouseClick from tvMain. Removing a handler that was
                // never attached does nothing.
                tvMain.NodeMouseClick -= new TreeNodeMouseClickEventHandler(sysTrees.TreeALLRptType_NodeMouseClick);
                if (tvMain.Nodes.Count > 0)
                    RefreshImage(tvMain.Nodes[0]);
                Content ctFile = DockManager.Contents.Add(panel1,"工具", imageList1, 0); ;
                // The tree panel is docked as a left auto-hide pane without a close button, so it
                // cannot be dismissed.
                WindowContent wc = DockManager.AddContentWithState(ctFile, State.DockLeftAutoHide);
                ctFile.CloseButton = false;
                DockManager.BringAutoHideIntoView(ctFile);
                RefreshDockWindow();
            }
        }

        /// <summary>
        /// 编辑查看运行某个编号的表格,更改编辑查看类型，重新初始化编辑查看菜单栏 工具栏
        /// </summary>
        /// <param name="in_ID"></param>
        protected override void ShowReportEdit(string in_ID)
        {
            // Every report is opened in mode 1, edit, whatever the caller is.
            frmReportEditWithDB form = new frmReportEditWithDB(in_ID,1);
            form.Show();
        }
    }
}

/*
 * The tool windows of the main window: task lists, toolbox, output, task list and property window.
 * Each docks at its own side, and closing one only hides it so the menu can show it again.
 */
using System;
using System.Windows.Forms;
using Cyroto.ClientUI;

namespace FennoNex
{
    /// <summary>
    /// 工具窗口的共同设置
    /// </summary>
    public class ToolWindow : Content
    {
        protected ToolWindow(string text, DockState hint, Control body)
        {
            Text = text;
            ShowHint = hint;
            HideOnClose = true;
            AllowedStates = ContentStates.Float | ContentStates.DockLeft | ContentStates.DockRight
                | ContentStates.DockTop | ContentStates.DockBottom;
            body.Dock = DockStyle.Fill;
            Controls.Add(body);
        }
    }

    /// <summary>
    /// 全部任务
    /// </summary>
    public class AllTasks : ToolWindow
    {
        public TreeView TreeView { get; private set; }
        public AllTasks() : this(new TreeView()) { }
        private AllTasks(TreeView tree) : base("全部任务", DockState.DockLeft, tree) { TreeView = tree; }
    }

    /// <summary>
    /// 常用任务
    /// </summary>
    public class CommonTasks : ToolWindow
    {
        public TreeView TreeView { get; private set; }
        public CommonTasks() : this(new TreeView()) { }
        private CommonTasks(TreeView tree) : base("常用任务", DockState.DockLeft, tree) { TreeView = tree; }
    }

    /// <summary>
    /// 工具箱
    /// </summary>
    public class Toolbox : ToolWindow
    {
        public ListView ListView { get; private set; }
        public Toolbox() : this(new ListView()) { }
        private Toolbox(ListView list) : base("工具箱", DockState.DockLeft, list)
        {
            ListView = list;
            list.View = View.List;
        }
    }

    /// <summary>
    /// 输出窗口
    /// </summary>
    public class OutputWindow : ToolWindow
    {
        private TextBox textBox;
        public OutputWindow() : this(new TextBox()) { }
        private OutputWindow(TextBox box) : base("输出", DockState.DockBottom, box)
        {
            textBox = box;
            box.Multiline = true;
            box.ReadOnly = true;
            box.ScrollBars = ScrollBars.Both;
        }

        /// <summary>
        /// 输出一行
        /// </summary>
        public void WriteLine(string text)
        {
            textBox.AppendText(text + Environment.NewLine);
        }
    }

    /// <summary>
    /// 任务列表
    /// </summary>
    public class TaskList : ToolWindow
    {
        public ListView ListView { get; private set; }
        public TaskList() : this(new ListView()) { }
        private TaskList(ListView list) : base("任务列表", DockState.DockBottom, list)
        {
            ListView = list;
            list.View = View.Details;
            list.FullRowSelect = true;
            list.Columns.Add("说明", 400);
            list.Columns.Add("文件", 200);
        }
    }

    /// <summary>
    /// 属性窗口
    /// </summary>
    public class PropertyWindow : ToolWindow
    {
        public PropertyGrid PropertyGrid { get; private set; }
        public PropertyWindow() : this(new PropertyGrid()) { }
        private PropertyWindow(PropertyGrid grid) : base("属性", DockState.DockRight, grid) { PropertyGrid = grid; }
    }
}

/*
 * Contracts that the platform looks for on the objects it creates by name: plug-ins run after
 * start or update (IAutoRun), runtimes whose menu and toolbar merge into the main window (IMenu,
 * IRuntime), and the marker contracts of tagged nodes and input screens.
 */
using System.Data;
using System.Windows.Forms;

namespace Cyroto.Interfaces
{
    /// <summary>
    /// 自动运行插件
    /// </summary>
    public interface IAutoRun
    {
        string AssemblyPath { get; set; }
        DataSet MarkSet { get; set; }
        void Start();
    }

    /// <summary>
    /// 带菜单和工具栏的运行时
    /// </summary>
    public interface IMenu
    {
        ToolStrip MainMenu { get; }
        ToolStrip MainTool { get; }
    }

    /// <summary>
    /// 运行时
    /// </summary>
    public interface IRuntime
    {
        string RuntimeGUID { get; }
    }

    /// <summary>
    /// 带标记的对象
    /// </summary>
    public interface ITager
    {
    }

    /// <summary>
    /// 运行时录入值
    /// </summary>
    public interface IValue
    {
    }

    /// <summary>
    /// 设计时录入值
    /// </summary>
    public interface IDesignerValue
    {
    }
}

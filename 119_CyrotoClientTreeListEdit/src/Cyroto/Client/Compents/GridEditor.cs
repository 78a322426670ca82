/*
 * Declares an internal GridEditor type, separate from the public one in
 * Cyroto.Client.BizUI.TreeListEdit, whose constructor does nothing and whose only state is a
 * components container left null.
 */
using System.Windows.Forms;
using IS.VELVETO.WinUI.DataExpress.Editors;
using IS.VELVETO.WinUI.DataExpress.Editors.Repository;
using IS.VELVETO.WinUI.DataExpress.Editors.Controls;
namespace Cyroto.Client.Compents
{
    internal class GridEditor
    {
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
        #region  变量申明

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        System.ComponentModel.IContainer components = null;


        #endregion
        #region  构造函数

        public GridEditor()
        {
        }


        #endregion

    }
}

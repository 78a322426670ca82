/*
 * Narrows the base permission designer to the tables passed in and hides its menu strip; when the
 * left tree loads, six listed permission modules are flagged to be hidden.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Cyroto.Client.NewBizUIS;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using Cyroto.Client.InputItems;
using Cyroto.Common.ContextCache;
using Lassalle.Flow;
using System.Drawing;
using Cyroto.Norm.UniversalNorm.Controls;
using Cyroto.Common.Encoder;

namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// 单表入口窗体
    /// </summary>
    public class CellAuthDesigner : Cyroto.Auths.NewAuthDesigner.AuthDesigner
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // Panel_Main
            // 
            this.Panel_Main.Size = new System.Drawing.Size(514, 359);
            // 
            // CellAuthDesigner
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "CellAuthDesigner";
            this.Size = new System.Drawing.Size(514, 408);
            this.Controls.SetChildIndex(this.Panel_Main, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public CellAuthDesigner(List<string> TableNames)
        {
            InitializeComponent();
            // The list is copied into an array, so later changes to the caller's list have no
            // effect; a null list throws here.
            this.AuthTables = TableNames.ToArray();
            this.MenuStrip_Main.Visible = false;
        }

        protected override void LoadLeftTree(TreeView AuthorsTree)
        {
            base.LoadLeftTree(AuthorsTree);
            // The flags are assigned only after base.LoadLeftTree returns, so that base call runs
            // before the change.
            this.HideAuthModulesOnLoading = AuthModuleEnum.CrtAuth | AuthModuleEnum.CellAuth | AuthModuleEnum.StatuAuth | AuthModuleEnum.RelationAuth | AuthModuleEnum.RowAuth | AuthModuleEnum.ColAuth;//隐藏权限模块
        }
    }
}

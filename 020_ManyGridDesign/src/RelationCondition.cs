/*
 * One row of FormRelationCondition: a main-table column, a child table and a child-table column,
 * each picked from a drop-down list of Selection items that the form fills. The form stacks the
 * rows in its panel and finds a row again through a combo box's Parent.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ManyGridDesign
{
    /// <summary>
    /// 关系条件（主表列 = 子表.子表列）
    /// </summary>
    public class RelationCondition : UserControl
    {
        /// <summary>主表列</summary>
        public ComboBox cmb_MainGridCol = new ComboBox();
        /// <summary>子表</summary>
        public ComboBox cmb_SonGridName = new ComboBox();
        /// <summary>子表列</summary>
        public ComboBox cmb_SonGridCol = new ComboBox();

        public RelationCondition()
        {
            this.SuspendLayout();
            AddCombo(cmb_MainGridCol, 0);
            AddCombo(cmb_SonGridName, 135);
            AddCombo(cmb_SonGridCol, 270);
            this.Size = new Size(400, 24);
            this.ResumeLayout(false);
        }

        private void AddCombo(ComboBox Combo, int X)
        {
            Combo.DropDownStyle = ComboBoxStyle.DropDownList;
            Combo.Location = new Point(X, 1);
            Combo.Size = new Size(130, 20);
            this.Controls.Add(Combo);
        }
    }
}

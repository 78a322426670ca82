/*
 * Acts only as a launcher: as soon as this form loads it opens a FrmWork dialog and closes itself
 * once that dialog is dismissed. Any exception from showing the dialog is shown in a message box,
 * and the form still closes.
 */
using System;
using System.Windows.Forms;
using Cyroto.Client.BizUI.UIBase;

namespace ERPBOMS
{
    public class FrmStartWork : FormBase
    {

        #region winform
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
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "FrmStartWork";
        }
        private System.ComponentModel.IContainer components = null;
        #endregion

        public FrmStartWork()
        {
            
            this.GUID = "";//每个页面的唯一编号，用户权限验证

        }

        protected override void OnLoad(EventArgs e)
        {

            try
            {
                using (FrmWork fw = new FrmWork())
                {
                    // ShowDialog blocks until FrmWork closes, and the using block disposes it
                    // before Close runs.
                    fw.ShowDialog();
                }
                this.Close();
                
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); this.Close(); }
        }
    }
}

/*
 * Adds a "publish" step to the inherited file-management form, working on the BIZ_PRJ_FILES table.
 * LoadToolBar hides several inherited toolbar buttons and inserts a publish button. Clicking that
 * button takes the ID of the focused grid row and opens a Publish dialog for it, with auto-publish
 * forced on.
 */
using System;
using System.Windows.Forms;
using Cyroto.Client.BizUIS.Dialogs;

namespace FileManage
{
    public class FileManage2 : FileManage
    {
        public FileManage2()
        {
            this.GUID = "B16815CD-F3D9-4f04-9839-8B3CCB8E9202";

            this.TableName = "BIZ_PRJ_FILES";
            this.Text = "文件报送";
        }

        ToolStripButton publish;
        public override void LoadToolBar()
        {
            // Called first, because the lines below change inherited buttons and insert into
            // MyToolStrip, so they assume the base toolbar is already built.
            base.LoadToolBar();

            this.add.Visible = false;
            this.audit.Visible = false;
            this.exam.Visible = false;
            this.update.Visible = false;
            this.examAlert.Visible = false;

            //加载发布按钮
            this.publish = new ToolStripButton(Cyroto.Client.Resources.IcoResource.user);
            this.publish.Text = "发布";
            this.publish.ToolTipText = "发布到网站";
            // publish_Click acts only when the tag is exactly this string, so the two must change
            // together.
            this.publish.Tag = "@PUBLISH";
            // Index 4 makes it the fifth item, so MyToolStrip must already hold at least four
            // items or Insert throws.
            this.MyToolStrip.Items.Insert(4, publish);

            //绑定发布事件
            this.publish.Click += new EventHandler(publish_Click);
        }

        /// <summary>
        /// The cast expects the event to come from a ToolStripButton. A null tag or any other tag
        /// does nothing.
        /// </summary>
        public virtual void publish_Click(object sender, EventArgs e)
        {
            ToolStripButton button1 = (ToolStripButton)sender;

            //如果没有找到按钮的标记，取消此步操作
            if (button1.Tag == null)
            {
            }
            else
            {
                string tag = button1.Tag.ToString();

                //发布
                if (tag == "@PUBLISH")
                {
                    //如果视图没有实例化,取消操作
                    if (gridView1 == null)
                    {
                        System.Windows.Forms.MessageBox.Show("请选中特定的文件发布", "提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    }
                    else
                    {
                        //获取并保存当前选中的行
                        int currentRowHandle = gridView1.FocusedRowHandle;

                        //如果行为负值，没有选中的记录取消操作
                        if (currentRowHandle < 0)
                        {
                            System.Windows.Forms.MessageBox.Show("请选中特定的文件发布", "提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                        }
                        else
                        {
                            //获取当前选中的行
                            System.Data.DataRow curRow = gridView1.GetDataRow(currentRowHandle);


                            // The row's ID, as a string, is the only data passed to the dialog.
                            string fileId = curRow["ID"].ToString();

                            //实例化一个公用的发布窗体
                            Publish publish = new Publish();

                            //设置发布窗体所对应的id
                            publish.DataID = fileId;
                          
                            //设置发布窗体的字段
                            publish.checkBox_AutoPublish.Checked = true;
                            // Auto-publish is forced on and locked, and the file-source box is
                            // locked.
                            publish.checkBox_AutoPublish.Enabled = false;
                            publish.textBox_FileSource.Enabled = false;
                         
                            //展示发布窗体
                            publish.ShowDialog();
                            // ShowDialog blocks until the dialog closes. A form shown modally is
                            // not disposed on close, so it is disposed here.
                            publish.Dispose();
                        }
                    }

                }
            }
        }
    }
}

/*
 * Drives tree-based editing of a railway project's sorts, templates, use instances and data
 * records. Selecting a node builds its child nodes; the other actions copy, paste, rename, delete,
 * drag-and-drop nodes and open the template and view designers. Each action reads the node's
 * Selection tag (TypeFlag, ID, Code) and codes that BizCommon.GetNodeCode gives for @PRJ, @DEP,
 * @PCT and @PRJSORT, then reads and writes tables through SQL sent to the LoginBO and BOBase
 * services or DACClient. Copy methods keep IDs in instance fields that the matching paste methods
 * read later, so a copy must happen before its paste on the same instance. After a change, several
 * methods clear the tree's selection and select a node again so that treeView1_AfterSelect runs
 * and rebuilds that node's children.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Cyroto.Auths.Runtime;
using Cyroto.Bases;
using Cyroto.Bases.ClassBases;
using Cyroto.Client;
using Cyroto.Client.BizUI;
using Cyroto.Client.BizUIS;
using Cyroto.Client.BizUIS.Dialogs;
using Cyroto.Client.BizUIS.Classes;
using Cyroto.Common.BizCommon;
using Cyroto.Common.ContextCache;
using Cyroto.Common.Encoder;
using Cyroto.Projects.RailwayCell;
using Cyroto.Services;

namespace Cyroto.Projects.RailWay
{
	/// <summary>
	/// Most actions are virtual, so a derived class can replace one action and keep the rest; the
	/// instance has to live from a copy to its paste because the copied IDs are held in its fields.
	/// </summary>
	public class ExcuteInvoke
	{
		protected TreeNode CopyedNode;
        /// <summary>
        ///  调试节点的节点
        /// </summary>
        private TreeNode DebugNode;

        /// <summary>
        /// Code of the copied project-sort node; Paste treats an empty value as nothing copied, and
        /// PasteProjectSort uses it as the LIKE prefix that loads the node and all its descendants.
        /// </summary>
        protected string CopyNodeCode = "";
        /// <summary>
        /// Default name offered in the naming dialog when a project-sort node is pasted.
        /// </summary>
        protected string CopyNodeText = "";
        /// <summary>
        /// Code of the copied node's parent; a project-sort paste is allowed only when the target
        /// node's code equals it.
        /// </summary>
        protected string ParentCode = "";
        protected string CopyID = "";
        protected string DoTypeFlag = "";
        /// <summary>
        /// Contract code at copy time; Paste compares it with the target's contract code and
        /// refuses a mismatch.
        /// </summary>
        protected string CTCode = "";
        /// <summary>
        /// ID of a BIZ_CDR_PRJMODEUSE row set by CopyUseCase and read by PasteUseCase; empty means
        /// there is nothing to paste.
        /// </summary>
        protected string CopiedUseCaseID = "";
        protected string CopiedSheetID = "";
        protected string CopiedSheetDesc = "";
        /// <summary>
        /// ID of a BIZ_CDR_PRJMODE row set by CopyTemplate; PasteTemplate(TreeView) returns at once
        /// while it is empty.
        /// </summary>
        public string CopiedTemplateID = "";
        public string CopiedTemplateDesc = "";

		public ExcuteInvoke()
		{
		}
        /// <summary>
        /// Keeps the node in DebugNode and starts the timer with a 10000 ms, that is 10 second,
        /// interval.
        /// </summary>
        public virtual void Debug( TreeNode Node)
        {
            DebugNode = Node;
            t.Interval = 10000;
            t.Tick += new EventHandler(t_Tick);
            t.Start();
        }
        int k = 0;
        System.Windows.Forms.Timer t = new Timer();
        void t_Tick(object sender, EventArgs e)
        {
           
        }
        /// <summary>
        /// Remembers the selected use instance's ID for PasteUseCase; the node's Tag must be a
        /// Selection or the cast throws.
        /// </summary>
        public virtual void CopyUseCase(TreeNode SelectedNode)
        {
            if (SelectedNode == null) return;
            CopiedUseCaseID = ((Cyroto.Client.Selection)SelectedNode.Tag).ID;
        }
        public virtual void PasteData(TreeNode SelectedNode,string CopiedGridDataID)
        {
            //粘贴指定数据
            try
            {
                if (SelectedNode == null) return;
            
                if (CopiedGridDataID == "") return;

                // Two queries, one per table: the data row itself and the out-view rows whose
                // DATAID points at it; the code below reads them as Tables[0] and Tables[1] in
                // this order.
                string[] sqls = new string[]{
                                                "select * from BIZ_CDR_PRJDATA where ID = '" + CopiedGridDataID + "'",
                                                "select * from BIZ_CDR_OUTVIEWDATA where DATAID IN (select ID from BIZ_CDR_PRJDATA where ID = '" + CopiedGridDataID + "')"
                                            };

                DataSet Data = DACClient.GetDataSet(sqls);
                // Edits go into a copy, so the loop keeps reading untouched original IDs from Data
                // while the copied rows get their new keys.
                DataSet retDataSets = Data.Copy();
                string OFPRJITEM = BizCommon.GetNodeCode(SelectedNode, "@PRJ");
                string OFDEP = BizCommon.GetNodeCode(SelectedNode, "@DEP");
                string CTNUM = BizCommon.GetNodeCode(SelectedNode, "@PCT");
                string PRJSORT = BizCommon.GetNodeCode(SelectedNode, "@PRJSORT");


                // Maps old ID to new ID; Add throws if the same old ID comes twice, and the catch
                // turns that into the failure message.
                Dictionary<string, string> maps = new Dictionary<string, string>();//用作记录节点的ID以及新生成的ID
                for (int i = 0; i < Data.Tables[0].Rows.Count; i++)
                    {
                        string id = Data.Tables[0].Rows[i]["ID"].ToString();
                        //获取粘贴到对应的节点的信息
                        
                        //获取对应的新生成的ID，用于修改主键
                        string newid = Guid.NewGuid().ToString();
                        //记住对应的节点ID和新生成的ID
                        maps.Add(id, newid);

                        
                        //修改对应的值
                        DataRow[] datarows = retDataSets.Tables[0].Select("ID = '" + id + "'");
                        // The new GUID key lets the copy sit beside the source row, and the four
                        // node codes move it under the target node.
                        datarows[0]["ID"] = newid;
                        datarows[0]["OFPRJITEM"] = OFPRJITEM;
                        datarows[0]["OFDEP"] = OFDEP;
                        datarows[0]["CTNUM"] = CTNUM;
                        datarows[0]["PRJSORT"] = PRJSORT;

                        DataRow[] outviewrows = retDataSets.Tables[1].Select("DATAID = '" + id + "'");
                        // Example: a data row with two out-view rows yields three new GUIDs, and
                        // both out-view rows get the data row's new GUID as DATAID.
                        for (int j = 0; j < outviewrows.Length; j++)
                        {
                            string outviewid = outviewrows[j]["ID"].ToString();
                            string newoutviewid = Guid.NewGuid().ToString();

                            outviewrows[j]["ID"] = newoutviewid;
                            outviewrows[j]["DATAID"] = newid;
                           
                        }
                    }
                

                //把新生成的数据保存到对应的表中
                DataSet newdataset = new DataSet();
                // Each table goes into its own DataSet, and UpdateRows100 runs for the data row
                // first and the out-view rows second, so the row being referenced is written
                // before the rows that refer to it.
                newdataset.Tables.Add(retDataSets.Tables[0].Copy()); //BIZ_CDR_PRJDATA
                DataSet newoutviewdataset = new DataSet();
                newoutviewdataset.Tables.Add(retDataSets.Tables[1].Copy());//BIZ_CDR_OUTVIEWDATA

                DACClient.UpdateRows100(newdataset);
                DACClient.UpdateRows100(newoutviewdataset);

                //那么对应的大字段呢，也还是需要修改对应的大字段信息，里面有长型和短型
                
                string[] keys = new string[maps.Count];
                // The keys are copied to an array so the loop can index them and look up each new
                // ID.
                maps.Keys.CopyTo(keys, 0);

                for (int i = 0; i < keys.Length; i++)
                {
                    string oldid = keys[i];
                    string newid = maps[oldid];
                    // Long content sits in files named after the record ID, in a .txt and a .dat
                    // form. Example: old ID abc gives BIZ_CDR_PRJDATA_CONTENT_abc.txt and .dat,
                    // which are copied to the same names with the new GUID in place of abc.
                    string olddatfilename = "BIZ_CDR_PRJDATA_CONTENT_" + oldid + ".txt";
                    string olddatfilename1 = "BIZ_CDR_PRJDATA_CONTENT_" + oldid + ".dat";

                    string newdatfilename = "BIZ_CDR_PRJDATA_CONTENT_" + newid + ".txt";
                    string newdatfilename1 = "BIZ_CDR_PRJDATA_CONTENT_" + newid + ".dat";
                    //复制旧的数据文件到新的数据文件中

                    DataUtility.CopyFile(@"\longdata\" + olddatfilename, @"\longdata\" + newdatfilename);
                    DataUtility.CopyFile(@"\longdata\" + olddatfilename1, @"\longdata\" + newdatfilename1);


                    //BIZ_CDR_PRJDATA_OUTVIEWDATA
                    string oldoutviewfilename = "BIZ_CDR_PRJDATA_OUTVIEWDATA_" + oldid + ".txt";
                    string oldutviewfilename1 = "BIZ_CDR_PRJDATA_OUTVIEWDATA_" + oldid + ".dat";
                    string newoutviewfilename = "BIZ_CDR_PRJDATA_OUTVIEWDATA_" + newid + ".txt";
                    string newutviewfilename1 = "BIZ_CDR_PRJDATA_OUTVIEWDATA_" + newid + ".dat";

                    DataUtility.CopyFile(@"\longdata\" + oldoutviewfilename, @"\longdata\" + newoutviewfilename);
                    DataUtility.CopyFile(@"\longdata\" + oldutviewfilename1, @"\longdata\" + newutviewfilename1);

                }

                MessageBoxs.ShowInfoMessage("粘贴成功！");
            }
            catch
            {
                MessageBoxs.ShowInfoMessage("粘贴失败！");
            }
        }
        /// <summary>
        /// Copies a whole use instance (a BIZ_CDR_PRJMODEUSE row), its BIZ_CDR_PRJDATA rows and
        /// their BIZ_CDR_OUTVIEWDATA rows under the selected node. Every copied row gets a new GUID
        /// and the target's node codes. PRJDATA.SCPT is re-pointed at the new instance ID and
        /// OUTVIEWDATA.DATAID at the new data ID. Progress is shown on the IDE's cached progress
        /// bars.
        /// </summary>
        public virtual void PasteUseCase(TreeNode SelectedNode)
        {
            if (SelectedNode == null) return;
            //以一个工程为单位
            //需要先判断当前节点下是否存在相同的实例
            if (CopiedUseCaseID == "") return;
            string OFPRJITEM = BizCommon.GetNodeCode(SelectedNode, "@PRJ");
            string OFDEP = BizCommon.GetNodeCode(SelectedNode, "@DEP");
            string CTNUM = BizCommon.GetNodeCode(SelectedNode, "@PCT");
            string PRJSORT = BizCommon.GetNodeCode(SelectedNode, "@PRJSORT");
            string IquiredSql = "";
            // Finds use instances under the target's department, project item, contract and sort
            // whose PRJMODE equals the copied instance's PRJMODE. Any hit stops with a warning, so
            // this paste does not create a second instance of the same template under one node.
            IquiredSql = " SELECT  ID  FROM BIZ_CDR_PRJMODEUSE WHERE  OFDEP ='" + OFDEP + "' AND OFPRJITEM = '" + OFPRJITEM + "' AND CTNUM = '" + CTNUM + "'AND PRJSORT = '" + PRJSORT + "' AND (PRJMODE IN ( SELECT PRJMODE FROM BIZ_CDR_PRJMODEUSE WHERE ID = '" + CopiedUseCaseID + "'))";
            DataTable dt = (DataTable)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { IquiredSql });
            if (dt.Rows.Count > 0)
            {
                MessageBoxs.ShowWarningMessage("该节点下已经存在和您复制的实例对应相同模板的使用实例，请粘贴到别的节点下；\r\n如果一定要粘贴到本节点下，请先删除本节点下和您复制的实例对应相同的模板的使用实例!");
                return;
            }
            //以一个实例单位
            
            //先通过COPIID获取对应的数据集的信息
            string[] sqls = new string[]{
                                             "select * from BIZ_CDR_PRJMODEUSE where ID = '" + CopiedUseCaseID + "'",
                                             "select * from BIZ_CDR_PRJDATA where SCPT IN (select ID from BIZ_CDR_PRJMODEUSE where ID = '" + CopiedUseCaseID + "')",
                                             "select * from BIZ_CDR_OUTVIEWDATA where DATAID IN (select ID from BIZ_CDR_PRJDATA where SCPT IN (select ID from BIZ_CDR_PRJMODEUSE where ID = '" + CopiedUseCaseID + "'))"
                                         };

            // The bars come from the shared custom cache; when either one is absent a detached bar
            // is created, so the updates below need no null checks and simply show nowhere.
            ToolStripProgressBar MainProgress = Cache.CustomCache["IDE_MAINPROGRESSBAR"] as ToolStripProgressBar;
            ToolStripProgressBar SubProgress = Cache.CustomCache["IDE_SUBPROGRESSBAR"] as ToolStripProgressBar;
            if (MainProgress == null)
            {
                MainProgress = new ToolStripProgressBar();
            }
            if (SubProgress == null)
            {
                SubProgress = new ToolStripProgressBar();
            }

            DataSet Data = DACClient.GetDataSet(sqls);
            DataSet retDataSets = Data.Copy();
            MainProgress.Maximum = 100;

            Dictionary<string, string> maps = new Dictionary<string, string>();//用作记录节点的ID以及新生成的ID
            MainProgress.Value = 10;

            // Here SubProgress counts instance rows; the query selects by ID, so this is normally
            // one row.
            SubProgress.Maximum = Data.Tables[0].Rows.Count;
            for (int i = 0; i < Data.Tables[0].Rows.Count; i++)
            {
                SubProgress.Value = i + 1;
                string id = Data.Tables[0].Rows[i]["ID"].ToString();
                //获取对应的新生成的ID，用于修改主键
                string newid = Guid.NewGuid().ToString();

                
                // The row is looked up in the copy by the original ID, which has not been replaced
                // yet at this point.
                DataRow[] retRow = retDataSets.Tables[0].Select("ID = '" + id + "'");
                //修改对应跟合同节点相关的字段和当前使用实例相关的表字段的数据
                //如果粘贴的位置不同的话，当前使用实例数据及关联的数据也要作相应的调整
                retRow[0]["ID"] = newid;
                retRow[0]["OFPRJITEM"] = OFPRJITEM;
                retRow[0]["OFDEP"] = OFDEP;
                retRow[0]["CTNUM"] = CTNUM;
                retRow[0]["PRJSORT"] = PRJSORT;


                // Data rows are matched on the old instance ID before their SCPT is rewritten to
                // the new one.
                DataRow[] datarows = retDataSets.Tables[1].Select("SCPT = '" + id + "'");

                for (int j = 0; j < datarows.Length; j++)
                {
                    string oldcptid = datarows[j]["ID"].ToString();
                    //先修改对应的数据ID
                    string newcptid = Guid.NewGuid().ToString();

                    datarows[j]["ID"] = newcptid;
                    datarows[j]["SCPT"] = newid;
                    datarows[j]["OFPRJITEM"] = OFPRJITEM;
                    datarows[j]["OFDEP"] = OFDEP;
                    datarows[j]["CTNUM"] = CTNUM;
                    datarows[j]["PRJSORT"] = PRJSORT;

                    //记住对应的节点ID和新生成的ID
                    maps.Add(oldcptid, newcptid);

                    // Out-view rows are matched by the old data ID. Example: data row D1 becoming
                    // N1 moves every out-view row with DATAID D1 to DATAID N1, each under its own
                    // new GUID.
                    DataRow[] outviewrows = retDataSets.Tables[2].Select("DATAID = '" + oldcptid + "'");
                    for (int k = 0; k < outviewrows.Length; k++)
                    {
                        string outviewid = outviewrows[k]["ID"].ToString();
                        string newoutviewid = Guid.NewGuid().ToString();

                        outviewrows[k]["ID"] = newoutviewid;
                        outviewrows[k]["DATAID"] = newcptid;
                    }
                }
            }


            //把新生成的数据保存到对应的表中
            MainProgress.Value = 50;
            // Saves in order: instance row, then data rows, then out-view rows, with the main bar
            // stepping to 60, 70 and 90 after each save.
            DataSet newdataset = new DataSet();
            newdataset.Tables.Add(retDataSets.Tables[0].Copy()); //BIZ_CDR_PRJMODEUSE
            DataSet newprjdataset = new DataSet();
            newprjdataset.Tables.Add(retDataSets.Tables[1].Copy()); //BIZ_CDR_PRJDATA
            DataSet newoutviewdataset = new DataSet();
            newoutviewdataset.Tables.Add(retDataSets.Tables[2].Copy());//BIZ_CDR_OUTVIEWDATA

            DACClient.UpdateRows100(newdataset);
            MainProgress.Value = 60;
            DACClient.UpdateRows100(newprjdataset);
            MainProgress.Value = 70;
            DACClient.UpdateRows100(newoutviewdataset);
            MainProgress.Value = 90;
            //那么对应的大字段呢，也还是需要修改对应的大字段信息，里面有长型和短型
            string[] keys = new string[maps.Count];
            maps.Keys.CopyTo(keys, 0);
            // The sub bar is reused for the file-copy phase, one step per copied data record.
            SubProgress.Maximum = keys.Length;
            for (int i = 0; i < keys.Length; i++)
            {
                SubProgress.Value = i + 1;
                string oldid = keys[i];
                string newid = maps[oldid];
                //BIZ_CDR_PRJDATA_CONTENT_2005030000000001.txt    BIZ_CDR_PRJDATA_CONTENT_3002025624811.txt
                string olddatfilename = "BIZ_CDR_PRJDATA_CONTENT_" + oldid + ".txt";
                string olddatfilename1 = "BIZ_CDR_PRJDATA_CONTENT_" + oldid + ".dat";
                
                string newdatfilename = "BIZ_CDR_PRJDATA_CONTENT_" + newid + ".txt";
                string newdatfilename1 = "BIZ_CDR_PRJDATA_CONTENT_" + newid + ".dat";
                //复制旧的数据文件到新的数据文件中

                DataUtility.CopyFile(@"\longdata\" + olddatfilename, @"\longdata\" + newdatfilename);
                DataUtility.CopyFile(@"\longdata\" + olddatfilename1, @"\longdata\" + newdatfilename1);
            }

            // Both bars go back to zero when the paste finishes; an exception earlier in the
            // method leaves them at their last value.
            MainProgress.Value = 0;
            SubProgress.Value = 0;
        }
        /// <summary>
        /// The base version only sets the out value to an empty string; being virtual, a derived
        /// class can supply the copied data ID.
        /// </summary>
        public virtual void Copy(TreeNode SelectedNode,out string CopyDataID,string CTCode)
        {
            CopyDataID = "";
        }
        /// <summary>
        /// The base version returns 1 without doing anything else.
        /// </summary>
        public virtual int PasteTemplet(string CopyTempletID)
        {
            return 1;
        }
        //粘贴还是在TempledTreeControl中，应为在不同的模板下的数据可能会不同的
        //此处算是一个默认的情况
        public virtual void Paste(TreeNode SelectedNode,string CTCode)
        {
            // this.CTCode is the contract kept with the copy and the parameter is the target's;
            // while the field is still empty from the constructor, any non-empty target contract
            // is refused here.
            if (this.CTCode != CTCode)
            {
                MessageBoxs.ShowWarningMessage("不能跨合同粘贴。");
                return;
            }
            //1.剪贴在多个窗口中的操作，实际上就是还没有写到数据库中，但是逻辑结构得到了修改
            //得到了逻辑结构后修改数据表
            //这个过程中，最大的问题是如何获取到真正的Code
            //假使节点为01-01-01,并且需要在01-01之下复制01-01-01节点，但是01-01-01节点下面有子节点
            //系统怎么来处理呢
            //2.如果拷贝要有选择模式的化
            //此处可以把拷贝放到客户端层

            if (CopyNodeCode == "")
            {
                MessageBoxs.ShowWarningMessage("尚未拷贝，不能粘贴。");
                return;
            }

            TreeNode SelectedNode1 = SelectedNode;
            Selection Selection = (Selection)SelectedNode1.Tag;

            if (Selection.TypeFlag == "@PRJSORT")
            {
                string code = Selection.Code;
                string text = SelectedNode1.Text;


                //复制的节点的父节点和该节点的父节点不同时，不能粘贴过来
                if (DoTypeFlag == "@PRJSORT")
                {
                    if (ParentCode != code)
                    {
                        MessageBoxs.ShowWarningMessage("只能在同一目录下复制和粘贴。");
                        return;
                    }
                    PasteProjectSort(CopyNodeCode, ParentCode, SelectedNode, CTCode);

                }
                //需要把模板选出来，以备粘贴
                if (DoTypeFlag == "@TEMPLET")
                {
                    // A template paste attaches the copied template to this sort node through the
                    // service's PasteTemplate.
                    this.PasteTemplate(CopyID, SelectedNode);
                }

            }
            else
            {
                MessageBoxs.ShowWarningMessage("只有选中工程类别节点中才能粘贴。");
            }
        }

        /// <summary>
        /// Copies a project-sort node and all its descendants. It loads every BIZ_CDS_PRJSORT code
        /// that starts with the copied code, limited to sorts that have a BIZ_CDR_CTITEM row in
        /// this contract. It gets the next free code under the target, and for each loaded code
        /// swaps the old prefix for the new one before asking the LoginBO service to create the
        /// copy. The first row prompts for a name; cancelling there stops before anything is
        /// created.
        /// </summary>
        public virtual void PasteProjectSort(string CopyNodeCode, string ParentCode, TreeNode SelectedNode, string CTCode)
        {
            TreeNode SelectedNode1 = SelectedNode;
            Selection Selection = (Selection)SelectedNode1.Tag;
            string code = Selection.Code;
            string text = SelectedNode1.Text;

            //通过特定的COde，去查询即可
            //粘贴的代码完全可以忽略页面代码，因为页面变换很大，当然如果把代码写到业务类中，在查询的时候那么需要重新调用
            //是不是可以这样做，当前需要哪个列就传哪个列，把所有可能的列都加入到此处的SQL语句中
            string sql = " select BIZ_CDS_PRJSORT.ID,BIZ_CDS_PRJSORT.CODE from   BIZ_CDS_PRJSORT,BIZ_CDR_CTITEM where  BIZ_CDS_PRJSORT.CODE = BIZ_CDR_CTITEM.PRJSORT AND  BIZ_CDS_PRJSORT.CODE like '" + CopyNodeCode + "%'  AND BIZ_CDR_CTITEM.CTNUM = '" + CTCode + "' ORDER BY BIZ_CDS_PRJSORT.CODE";

            DataSet ResultDataSet = (DataSet)Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] { sql });

            //最好是把该节点的大编码生成，代码中不做其它的事情
            //创建的时候，先生成大编码，及时在视图中使用了，但是没有保存，那么也没有关系，这个表需要当成一个常量表来使用，删除的时候也不能删除
            bool isLevel = false;
            string NewDefaultCode = BizCommon.GetCodeColNextCode("BIZ_CDS_PRJSORT", "CODE", code, ref isLevel);

            for (int i = 0; i < ResultDataSet.Tables[0].Rows.Count; i++)
            {
                string CodeValue = ResultDataSet.Tables[0].Rows[i]["CODE"].ToString();
                string IDValue = ResultDataSet.Tables[0].Rows[i]["ID"].ToString();

                //此算法过后，新的CODE就产生了
                int Length = NewDefaultCode.Length;

                // Keeps the part of the old code past the new code's length and puts the new code
                // in front. Example: copying 0102 with child 010201 when the next code is 0103
                // gives 0103 and 010301. Every loaded code must be at least as long as
                // NewDefaultCode, or Substring throws.
                string NewCode = NewDefaultCode + CodeValue.Substring(Length, CodeValue.Length - Length);

                object id;
                string NewName = "";

                // Only the first row opens the dialog, prefilled with CopyNodeText; later rows are
                // sent with an empty NewName.
                if (i == 0)
                {
                    //生成一个对话框
                    NameDialog nd = new NameDialog();
                    nd.HereValueType = NameDialog.ValueType.DynamicValue;
                    nd.Value = CopyNodeText;
                                      
                    if (nd.ShowDialog() == DialogResult.OK)
                    {
                        NewName = nd.Value.ToString();
                    }
                    else
                    {
                        return;
                    }
                }

                //分两种情况，一个是节点只有内存里复制，还有一种节点已经保存到数据库中
                id = Agent.CallService("Cyroto.BO.LoginBO.dll", "NewPastePrjSortNode", new object[] { CodeValue, NewCode,NewName,CTCode });
            }

            // Clearing and then setting the selection raises AfterSelect even though the node was
            // already selected, so the tree reloads its children.
            SelectedNode.TreeView.SelectedNode = null;
            SelectedNode.TreeView.SelectedNode = SelectedNode1;
        }
        /// <summary>
        /// Asks the LoginBO service to paste the template with this ID under the target node's sort
        /// code, then reselects the node so its children reload.
        /// </summary>
        public virtual void PasteTemplate(string TemplateID, TreeNode SelectedNode)
        {
            TreeNode SelectedNode1 = SelectedNode;
            Selection Selection = (Selection)SelectedNode1.Tag;
            string code = Selection.Code;

            object id;

            id = Agent.CallService("Cyroto.BO.LoginBO.dll", "PasteTemplate", new object[] { TemplateID, code });
            SelectedNode.TreeView.SelectedNode = null;
            SelectedNode.TreeView.SelectedNode = SelectedNode1;
        }

        //需要判断是否是工程类别目录或者具体的模板或sheet，服务器只管改变该名字
        public virtual void ReName(TreeNode SelectedNode)
        {
            if (SelectedNode == null) return;
            Selection selecttion = (Selection)SelectedNode.Tag;
            if (selecttion == null)
            {
                return;
            }
            // Flag must parse as an int within the array's bounds; a non-numeric Flag makes
            // int.Parse throw.
            int flg = int.Parse(selecttion.Flag);
            DataRow[] drbos = (DataRow[])selecttion.Tag;
            DataRow dr = drbos[flg];
            string RefStrAndColName = dr["REFCOL"].ToString();
            string DescStrAndColName = dr["DESCCOL"].ToString();
            //根据有不同的参数模式

            if (RefStrAndColName.IndexOf('.') != -1)
            {
                //根据REFCOL进行修改名称
                this.ReNameByRefCol(RefStrAndColName, SelectedNode.Text, selecttion.ID, SelectedNode);
            }
            else
            {
                //根据DESCCOL进行修改名称
                this.ReNameByDescCol(DescStrAndColName, SelectedNode.Text,selecttion.ID,SelectedNode);
            }


            // Selecting the parent afterwards makes the tree rebuild the level that holds the
            // renamed node.
            TreeNode tn1 = SelectedNode.Parent;
            SelectedNode.TreeView.SelectedNode = null;
            SelectedNode.TreeView.SelectedNode = tn1;
            
        }
       
        //解析通过名称引用而得到的数据，需要填充相应的值
        public virtual void ReNameByRefCol(string RefCol, string str_ColDesc, string str_Id, TreeNode tn)
        {
            // RefCol must contain a dot, which ReName checks before calling; strs[0] is the table
            // and strs[1] the column.
            string[] strs = RefCol.Split(new char[]{'.'});
            string ColRefArg = BizCommon.GetColRefExp(strs[0], strs[1]);

            string strref = Cyroto.Common.Encoder.XmlCoder.GetFistNodeInnerText(ColRefArg,"REFCOL");//工程划分.SHEET
            string str_ExpDesc = Cyroto.Common.Encoder.XmlCoder.GetFistNodeInnerText(ColRefArg, "REFDISP");
            // REFDISP must also hold Table.Column, otherwise the [1] index throws.
            string str_Table = str_ExpDesc.Split(new char[]{'.'}) [0].Trim();
            string str_Col = str_ExpDesc.Split(new char[] { '.' })[1].Trim();           

            //方案1用数据库去填充
            FormUpdateColName fucn;
            // The dialog repeats only for a duplicate name; an empty name, a null query result or
            // Cancel ends the method with nothing changed.
            while (true)
            {
                fucn = new FormUpdateColName(str_ColDesc);
                if (fucn.ShowDialog() == DialogResult.OK)
                {
                    //先验证是否合法
                    if (fucn.txb_Name.Text.Trim() == string.Empty)
                    {
                        MessageBoxs.ShowWarningMessage("名称不能为空，请您重新修改！");
                        return;
                    }
                    // Single quotes in the typed name are doubled, so the text stays one literal
                    // inside the SQL string.
                    string sql = "SELECT ID FROM " + str_Table + "  WHERE  " + str_Col + "  =  '" + fucn.txb_Name.Text.Trim().Replace("'", "''") + "' ";
                    DataTable dt = (DataTable)Agent.CallService("Cyroto.BO.LoginBO.dll","GetDataTable",new object[]{sql});
                    if (dt == null) return;
                    if (dt.Rows.Count > 0)
                    {
                        MessageBoxs.ShowWarningMessage("该名称已经存在，请您重新修改！");
                        continue;
                    }

                    break;
                }
                else
                {                   
                    //用户取消修改
                    return;
                }
            }

            // The row is reloaded by ID and edited in place; UpdateRows100 must report exactly 1
            // for the node text to change.
            string sql1 = "select ID," + str_Col + " FROM " + str_Table + " where id = '" + str_Id + "'";
            DataSet ds = DACClient.GetDataSet(sql1);
            if (ds.Tables[0].Rows.Count == 0)
            {
                return;
            }
            ds.Tables[0].Rows[0][str_Col] = fucn.txb_Name.Text.Trim();
            int ret = DACClient.UpdateRows100(ds);
            if (ret != 1)
            {
                MessageBoxs.ShowWarningMessage("描述修改不成功！");
                return;
            }
            else
            {
                tn.Text = fucn.txb_Name.Text.Trim();               
                return;
            }
        }
        /// <summary>
        /// Follows the same dialog, check and update sequence as ReNameByRefCol, but the table and
        /// column come straight from DescCol in Table.Column form.
        /// </summary>
        public virtual void ReNameByDescCol(string DescCol, string str_ColDesc, string str_Id, TreeNode tn)
        {
            //根据型数据模式解析出当前节点属于哪个数据表的哪个字段XXX.XXX
            string str_CurTable = DescCol.Split(new char[]{'.'})[0].Trim();
            string str_CurCol =  DescCol.Split(new char[] { '.' })[1].Trim();

            //修改数据
            //开始准备读取当前的数据
            //方案1用数据库去填充

            FormUpdateColName fucn;
            while (true)
            {
                fucn = new FormUpdateColName(str_ColDesc);
                if (fucn.ShowDialog() == DialogResult.OK)
                {
                    //先验证是否合法
                    if (fucn.txb_Name.Text.Trim() == string.Empty)
                    {
                        MessageBoxs.ShowWarningMessage("名称不能为空，请您重新修改！");
                        return;
                    }
                    //此处需要注意判断是在工程类别下的模板还是在公共库下的模板
                    Selection s = (Selection)tn.Tag;
                    string sql = "";
                    // For a template node the uniqueness check is limited to the parent sort's
                    // code in PRJSORT, so two sorts may hold templates of the same name; other
                    // node types must be unique across the whole column.
                    if (s.TypeFlag == "@TEMPLET")
                    {
                       //这属于从工程类别下的模板DragDrop到其它的节点下
                        //需要判断对应的编码

                        Selection CodeCelection = (Selection)tn.Parent.Tag;

                        sql = " SELECT ID FROM  " + str_CurTable + "  WHERE  " + str_CurCol + " = '" + fucn.txb_Name.Text.Trim().Replace("'", "''") + "' AND PRJSORT = '" + CodeCelection.Code + "'";
                    }
                    else
                    {
                        sql = " SELECT ID FROM  " + str_CurTable + "  WHERE  " + str_CurCol + " = '" + fucn.txb_Name.Text.Trim().Replace("'", "''") + "'";
                    }

                    DataTable dt = (DataTable)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { sql });
                    if (dt == null) return;
                    if (dt.Rows.Count > 0)
                    {
                        MessageBoxs.ShowWarningMessage("该名称已经存在，请您重新修改！");
                        continue;
                    }
                    break;
                }
                else
                {
                    //用户取消修改
                    return;
                }
            }
                       

            // Reloads and writes back as in ReNameByRefCol; only a result of 1 updates the node
            // text.
            string sql1 = "select ID," + str_CurCol + " FROM " + str_CurTable + " where id = '" + str_Id + "'";
            DataSet ds = DACClient.GetDataSet(sql1);
            if (ds.Tables[0].Rows.Count == 0)
            {
                return;
            }
            ds.Tables[0].Rows[0][str_CurCol] = fucn.txb_Name.Text.Trim();
            int ret = DACClient.UpdateRows100(ds);
            if (ret != 1)
            {
                MessageBoxs.ShowWarningMessage("描述修改不成功！");
                return;
            }
            else
            {
                tn.Text = fucn.txb_Name.Text.Trim();                
                return;
            }

           
        }

        //需要判断是否是工程类别目录或者具体的模板或sheet，服务器只管改变该名字
        public virtual void DelTemlate(TreeNode Selected)
        {          
            if (Selected == null)
            {
                return;
            }

            if (MessageBoxs.ShowAskMessage("您要删除\"" + Selected.Text + "\"吗？") == DialogResult.No)
            {
                return;
            }

            Selection selection = (Selection)Selected.Tag;
            string str_ModeID = selection.ID;

            if (MessageBoxs.ShowAskMessage("如果删除\""+Selected.Text+"\"模版，所有与之有关的数据也将删除，确定要删除吗？") == DialogResult.No)
            {
                return;
            }
            
            // SCPT links data rows to their use instance, the same link PasteUseCase rewrites.
            DataTable dt = Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataTable", new object[]{ "select ID from BIZ_CDR_PRJDATA where SCPT = '"+str_ModeID+"'"}) as DataTable;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                string DataID = dt.Rows[i]["id"].ToString();
                Delete(DataID);
                Agent.CallService("Cyroto.BO.LoginBO.dll", "SetDataZero", new object[] { "BIZ_CDR_PRJDATA","CONTENT",DataID,"txt"});
            }
            
            // The instance row is deleted only after its data rows are gone.
            string UFsql = "delete from BIZ_CDR_PRJMODEUSE where ID='" + str_ModeID + "'";
            
            Agent.CallService("Cyroto.BO.LoginBO.dll","ExcuteCommand",new object[]{UFsql});

            TreeNode tn  = Selected.Parent;
            Selected.TreeView.SelectedNode = null;
            Selected.TreeView.SelectedNode = tn;
        }

        /// <summary>
        /// Deletes a template and everything built on it. Data rows whose PRJMODE is the template
        /// ID go through Delete and SetDataZero; then all use instances with that PRJMODE and the
        /// BIZ_CDR_PRJMODE row are removed in one ExcuteCommands call. bln_Sign records whether the
        /// user confirmed, and DelMode reads it right after this call.
        /// </summary>
        public virtual void DelTrueTemlate(string TemplateID)
        {
            string str_ModeID = TemplateID;

            if (MessageBoxs.ShowAskMessage("如果删除该模版，所有与之有关的数据也将删除，确定要删除吗？") == DialogResult.No)
            {
                bln_Sign = false;
                return;
            }

            bln_Sign = true;

            DataTable dt = Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataTable", new object[] { "select ID from BIZ_CDR_PRJDATA where PRJMODE = '" + str_ModeID + "'" }) as DataTable;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                string DataID = dt.Rows[i]["id"].ToString();
                Delete(DataID);  //删除对应的关联数据，包含分站的
                Agent.CallService("Cyroto.BO.LoginBO.dll", "SetDataZero", new object[] { "BIZ_CDR_PRJDATA","CONTENT",DataID,"txt" });
            }

            //删除模板
            string[] UFsqls = new string[2];
            UFsqls[0] = "delete from BIZ_CDR_PRJMODEUSE where PRJMODE='" + str_ModeID + "'";
            UFsqls[1] = "delete from BIZ_CDR_PRJMODE where ID='" + str_ModeID + "'";

            Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommands", new object[] { UFsqls });
        }
        /// <summary>
        /// Removes one data record together with the rows keyed to it in BIZ_SYS_SHEETCELL,
        /// BIZ_CDR_DATASIGN and BIZ_CDR_OUTVIEWDATA, all in one ExcuteCommands call.
        /// </summary>
        public virtual void Delete(string DataID)
        {
            string[] sqls = new string[]{
                                            "delete from BIZ_CDR_PRJDATA where ID='" + DataID + "'",
                                            "delete from BIZ_SYS_SHEETCELL where OFDATA='" + DataID + "'",
                                            "delete from BIZ_CDR_DATASIGN where OFDATA='" + DataID + "'",
                                            "delete from BIZ_CDR_OUTVIEWDATA where DATAID='" + DataID + "'"
                                        };

            int[] rets = (int[])Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommands", new object[] { sqls });
        }

        //根据工具条上的点击事件得到树和点击的节点
        //此处的方法逻辑都还是写到了BO中去了（或之子类中）,因为去下的节点的ID和新拖动的节点的ID不确定
        public virtual void SaveTemlateBySheet(TreeNode ToNode, TreeNode FromNode)
        {
            bool bln_RightsResult;
            if (FromNode != null)
            {
                // NodeHaveAuth checks the ZLGL_TEMPLATETREE right against the dragged node; a null
                // FromNode ends the method before any check.
                bln_RightsResult = AuthCommonRuntime.NodeHaveAuth("ZLGL_TEMPLATETREE", FromNode);
                if (!bln_RightsResult)
                {
                    MessageBoxs.ShowWarningMessage("您没有权限使用该功能或者操作方式错误，请选择别的操作！");
                    return;
                }
            }
            else
            {
                return;
            }
            Selection Slec1 = (Selection)FromNode.Tag;
            Selection Slec2 = (Selection)ToNode.Tag;

            //左边树的日志窗口，如果是Sheet需要加入在标题上，增加ModeID
            //做第二根树拖动的时候，需要判断查看哪根树上加入了Executor，有没有使用的必要？
            //上面的左边的树没有加入，原因是：左边的树是本系统生成，已经能保证是对的，并且本系统无法更换
            if (Slec1 != null&&Slec2!=null)
            {
                if (Slec1.TypeFlag != "@TEMPLET")
                {
                    MessageBoxs.ShowWarningMessage("只有模板才能拖到工程划分下，表单不能拖动，请重新操作！");
                }
                else
                {
                    //判断表单是否在拖动节点的表单序中是否已经存在了
                    string ModeID = Slec1.ID;
                    
                    string SortCode = "";
                    string SortNodeName = "";

                    // Dropping on a sort node uses that sort's code; dropping on a template uses
                    // its parent's code, so the new instance joins that template's sort. Any other
                    // target type leaves SortCode empty.
                    if (Slec2.TypeFlag == "@PRJSORT")
                    {
                        SortCode = Slec2.Code;
                        SortNodeName = ToNode.Text;
                    }
                    if (Slec2.TypeFlag == "@TEMPLET")
                    {
                        //在拖动模板时，如果目的节点是另一个模板，则存储相同类别的模块到此处
                        Selection ModeSlec = (Selection)ToNode.Parent.Tag;
                        SortCode = ModeSlec.Code;
                        SortNodeName = ToNode.Parent.Text;
                    }

                    string IquiredSql = "";
                    string OFPRJITEM = BizCommon.GetNodeCode(ToNode, "@PRJ");
                    string OFDEP = BizCommon.GetNodeCode(ToNode, "@DEP");
                    string CTNUM = BizCommon.GetNodeCode(ToNode, "@PCT");
                    string PRJSORT = BizCommon.GetNodeCode(ToNode, "@PRJSORT");
                    string str_Mode = FromNode.Text.Trim();

                    // A hit on the same PRJMODE or the same MODE name under this department, item,
                    // contract and sort blocks the insert; apostrophes in the name are doubled for
                    // the SQL literal.
                    IquiredSql = " SELECT ID ,MODE  FROM BIZ_CDR_PRJMODEUSE WHERE  (PRJMODE = '" + ModeID + "' OR MODE = '" + str_Mode.Replace("'", "''") + "') AND OFDEP = '" + OFDEP + "' AND  OFPRJITEM = '" + OFPRJITEM + "' AND CTNUM = '" + CTNUM + "' AND PRJSORT = '" + PRJSORT + "'";
                    DataTable dt = (DataTable)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { IquiredSql });

                    if (dt == null) return;
                    
                    if (dt.Rows.Count > 0)
                    {
                        MessageBox.Show("该模板已经存在，即为" + dt.Rows[0]["MODE"].ToString() + "，请另选择别的模板！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    else
                    {


                        DlgSaveBasic SaveAll = new DlgSaveBasic();
                        SaveAll.IsRunDialog = true;
                        SaveAll.TableName = "BIZ_CDR_PRJMODEUSE";

                        StringCollection sc = new StringCollection();
                        sc.AddRange(new string[] { "Mode" });//显示在布局控件中一共要显示几个布局控件，多少各列放在这StringCollection中
                        SaveAll.DisplayColumns = sc;

                        bool bln_IsLevel = false;
                        // Next CODE for BIZ_CDR_PRJMODEUSE, computed from an empty parent code.
                        string NewCode = BizCommon.GetCodeColNextCode("BIZ_CDR_PRJMODEUSE", "CODE", "", ref bln_IsLevel);

                        // Hidden values written with the new row: a fresh GUID, user and local
                        // site, SCSV 0, SCAP 1.0001, SCCT 1, the current time, the viewer DLL and
                        // class, the target node codes, the new CODE, SortCode as PRJSORT, the
                        // char '1' as SCPT and the source template ID as PRJMODE.
                        Hashtable ht_NotDisplay = new Hashtable();

                        ht_NotDisplay.Add("ID", System.Guid.NewGuid().ToString());
                        ht_NotDisplay.Add("SCUS",ClientLoginInfos.ClientLoginInfo.UserName);
                        ht_NotDisplay.Add("SCST",BizCommon.GetLocalSite());
                        ht_NotDisplay.Add("SCSV", 0);
                        ht_NotDisplay.Add("SCAP", 1.0001);
                        ht_NotDisplay.Add("SCCT", 1);
                        ht_NotDisplay.Add("SCTS", DateTime.Now);
                        ht_NotDisplay.Add("CROSHSFML", "");//模板文件所引用的客户端执行程序                    
                        ht_NotDisplay.Add("VIEWDLL", "Cyroto.Client.Doc.DataManage.dll");
                        ht_NotDisplay.Add("VIEWCLASS", "Cyroto.Client.Doc.DataManage.TemplateHeiway");

                        ht_NotDisplay.Add("OFPRJITEM", BizCommon.GetNodeCode(ToNode, "@PRJ"));
                        ht_NotDisplay.Add("OFDEP", BizCommon.GetNodeCode(ToNode, "@DEP"));
                        ht_NotDisplay.Add("CTNUM", BizCommon.GetNodeCode(ToNode, "@PCT"));
                        ht_NotDisplay.Add("CODE", NewCode);
                        ht_NotDisplay.Add("PRJSORT", SortCode);
                        ht_NotDisplay.Add("SCPT", '1');
                        ht_NotDisplay.Add("PRJMODE", ModeID);
                        
                        SaveAll.NotDispColNameAndValue = ht_NotDisplay;
                        //准备数据

                        DataTable dt1 = new DataTable();
                        dt1.Columns.Add("ColName", typeof(string));
                        dt1.Columns.Add("DislayText", typeof(string));
                        dt1.Columns.Add("Value", typeof(string));

                        DataRow rw = dt1.NewRow();

                        rw.ItemArray = new string[] { "MODE", FromNode.Text, FromNode.Text };

                        dt1.Rows.Add(rw);
                        // When the dialog is cancelled, nothing is saved or refreshed.
                        if (SaveAll.ShowDialogEx(dt1) != DialogResult.OK) return;
             
                        if (ToNode != null)
                        {
                            // Reselecting the sort node, or the dropped-on template's parent sort,
                            // re-runs AfterSelect so the new instance appears.
                            if (Slec2.TypeFlag == "@PRJSORT")
                            {
                                TreeNode nodeToSelect = ToNode;
                                ToNode.TreeView.SelectedNode = null;
                                ToNode.TreeView.SelectedNode = nodeToSelect;
                              
                            }
                            if (Slec2.TypeFlag == "@TEMPLET")
                            {
                                TreeNode nodeToSelect = ToNode.Parent;

                                ToNode.TreeView.SelectedNode = null;
                                ToNode.TreeView.SelectedNode = nodeToSelect;
                            }
                        }
                    }
                }
            }
        }

        #region DragDrop
        /// <summary>
        /// Drop handler for drags between two trees. It finds the node under the cursor, ignores
        /// drops inside the source tree, and passes drops on a sort or template node to
        /// SaveTemlateBySheet, warning for any other target.
        /// </summary>
        public virtual void TreeView_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent("System.Windows.Forms.TreeNode", false))
            {
                Point pt;
                TreeNode DestinationNode;
                // e.X and e.Y are screen coordinates, so they are converted to the tree's client
                // space before GetNodeAt.
                pt = ((TreeView)sender).PointToClient(new Point(e.X, e.Y));                    
                DestinationNode = ((TreeView)sender).GetNodeAt(pt);
                TreeNode newNode;
                newNode = (TreeNode)e.Data.GetData("System.Windows.Forms.TreeNode");

                //判断目标节点是否存在
                if (DestinationNode == null)
                {
                    return;
                }
                else
                {
                    //判断源节点和目的节点是否在同一个TreeView中，如果是，则不处理
                    if (DestinationNode.TreeView != newNode.TreeView)
                    {
                        object obj = DestinationNode.Tag;
                        if (obj == null) return;
                        Selection s = (Selection)obj;
                        if (s.TypeFlag == "@PRJSORT" || s.TypeFlag == "@TEMPLET")
                        {
                            
                            this.SaveTemlateBySheet(DestinationNode, newNode);
                        }
                        else
                        {
                            MessageBoxs.ShowWarningMessage("模板只能拖放到工程划分下，表单不可以拖动，请您重新操作！");
                            return;
                        }
                    }
                }
            }
        }

        public virtual void TreeView_DragEnter(object sender, DragEventArgs e)
        {
            // Prefers Move when the source allows it and falls back to Copy; TreeView_ItemDrag
            // offers only Copy, so drags it starts show Copy.
            e.Effect = (e.AllowedEffect & DragDropEffects.Move) != 0 ? DragDropEffects.Move : DragDropEffects.Copy;
        }

        /// <summary>
        /// Starts a cross-tree drag only for template nodes; e.Item has to be a TreeNode, or
        /// item.Tag throws on the null.
        /// </summary>
        public virtual void TreeView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            TreeNode item = e.Item as TreeNode;
            object Tag = item.Tag;
            if (Tag == null) return;
            Selection s = (Selection)Tag;

            if (s.TypeFlag != "@TEMPLET") return;
            if (item.TreeView != null)
                item.TreeView.DoDragDrop(e.Item, DragDropEffects.Copy);

        }

        //同一棵树内拖动模板或工程划分节点
        public virtual void TreeView_ItemDrags(object sender, ItemDragEventArgs e)
        {
            TreeNode item = e.Item as TreeNode;
            object Tag = item.Tag;
            if (Tag == null) return;
            Selection s = (Selection)Tag;

            if (s.TypeFlag != "@TEMPLET" && s.TypeFlag != "@PRJSORT") return;
            if (item.TreeView != null)
                item.TreeView.DoDragDrop(e.Item, DragDropEffects.Move);
        }

        public void TreeView_DragEnters(object sender, DragEventArgs e)
        {
            // Any drag over the tree shows Move, whatever the source allows.
            e.Effect = DragDropEffects.Move;
        }

        /// <summary>
        /// Drops inside one tree reorder siblings: a sort-node target reorders sorts and a template
        /// target reorders templates; drops from another tree are left to TreeView_DragDrop.
        /// </summary>
        public void TreeView_DragDrops(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent("System.Windows.Forms.TreeNode", false))
            {
                Point pt = ((TreeView)sender).PointToClient(new Point(e.X, e.Y));
                TreeNode DestinationNode = ((TreeView)sender).GetNodeAt(pt);
                TreeNode newNode = (TreeNode)e.Data.GetData("System.Windows.Forms.TreeNode");

                if (DestinationNode == null) return;

                //只处理同一个TreeView中的拖动
                if (DestinationNode.TreeView == newNode.TreeView)
                {
                    object obj = DestinationNode.Tag;
                    if (obj == null) return;
                    Selection s = (Selection)obj;
                    if (s.TypeFlag == "@PRJSORT")
                    {
                        SetNewNodeIndexInSortNodeUse(DestinationNode, newNode);
                    }
                    if (s.TypeFlag == "@TEMPLET")
                    {
                        SetNewNodeIndexInModeNodeUse(DestinationNode, newNode);
                    }
                }
            }
        }

        //调整工程划分节点的显示顺序
        public virtual void SetNewNodeIndexInSortNodeUse(TreeNode DestinationNode, TreeNode NewNode)
        {
            object obj = DestinationNode.Tag;
            if (obj == null) return;
            Selection s = (Selection)obj;
            if (s.TypeFlag != "@PRJSORT") return;
            if (DestinationNode == NewNode) return;

            // The loop finds the destination's position among its siblings.
            int index = 0;
            for (int i = 0; i < DestinationNode.Parent.Nodes.Count; i++)
            {
                if (DestinationNode.Parent.Nodes[i] == DestinationNode)
                {
                    index = i;
                    break;
                }
            }

            // The clone is inserted before the original is removed. If the original sat earlier
            // under the same parent, removing it shifts later nodes down by one, and the DISPORDER
            // loop below reads positions after that shift.
            TreeNode movedNode = (TreeNode)NewNode.Clone();
            DestinationNode.Parent.Nodes.Insert(index, movedNode);
            movedNode.TreeView.SelectedNode = movedNode;
            NewNode.Remove();

            Selection destSelection = (Selection)DestinationNode.Tag;
            string code = destSelection.Code;
            string ctCode = BizCommon.GetNodeCode(DestinationNode, "@PCT");
            string sql = "";
            int codeLength = code.Length;
            // Siblings are found by code length. Example: code 0102 (length 4) gives prefix 01 and
            // selects rows LIKE 01% of length 4; a 2-character code selects all top-level rows of
            // the contract. A code shorter than 2 ends here, after the tree has been rearranged
            // but before anything is saved.
            if (codeLength < 2) return;

            if (codeLength > 2)
            {
                string parentCode = code.Substring(0, codeLength - 2);
                sql = " SELECT ID ,DISPORDER ,CODE FROM BIZ_CDS_PRJSORT  WHERE CTNUM = '" + ctCode + "'  AND ( CODE LIKE  '" + parentCode + "%' AND { fn LENGTH(CODE) } = " + codeLength + ")";
            }
            if (codeLength == 2)
            {
                sql = " SELECT ID ,DISPORDER ,CODE FROM BIZ_CDS_PRJSORT  WHERE CTNUM = '" + ctCode + "' AND { fn LENGTH(CODE) } = 2 ";
            }

            DataSet ds = (DataSet)Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] { sql });
            // Each sibling's DISPORDER becomes its index in the tree; siblings with no matching
            // loaded row are skipped.
            for (int i = 0; i < DestinationNode.Parent.Nodes.Count; i++)
            {
                TreeNode node = DestinationNode.Parent.Nodes[i];
                Selection nodeSelection = (Selection)node.Tag;
                string id = nodeSelection.ID;
                DataRow[] rows = ds.Tables[0].Select("ID = '" + id + "'");
                if (rows.Length > 0)
                {
                    rows[0]["DISPORDER"] = i;
                }
            }

            // The BOBase Update result must print as 1; anything else shows a save failure, while
            // the tree keeps its new order.
            object ret = Agent.CallService("Cyroto.BO.BOBase.dll", "Update", new object[] { ds });
            if (ret.ToString() != "1")
            {
                MessageBoxs.ShowWarningMessage("保存不成功！");
            }
        }

        //调整模板节点的显示顺序及所属工程划分
        public virtual void SetNewNodeIndexInModeNodeUse(TreeNode DestinationNode, TreeNode NewNode)
        {
            object obj = DestinationNode.Tag;
            if (obj == null) return;
            Selection s = (Selection)obj;
            if (s.TypeFlag != "@TEMPLET") return;
            if (DestinationNode == NewNode) return;

            int index = 0;
            for (int i = 0; i < DestinationNode.Parent.Nodes.Count; i++)
            {
                if (DestinationNode.Parent.Nodes[i] == DestinationNode)
                {
                    index = i;
                    break;
                }
            }

            TreeNode movedNode = (TreeNode)NewNode.Clone();
            DestinationNode.Parent.Nodes.Insert(index, movedNode);
            movedNode.TreeView.SelectedNode = movedNode;
            // The moved ID is read before the original node is removed and joins the query through
            // OR, since a template from another sort does not yet match PRJSORT = sortCode.
            string movedID = ((Selection)movedNode.Tag).ID;
            NewNode.Remove();

            Selection parentSelection = (Selection)DestinationNode.Parent.Tag;
            string sortCode = parentSelection.Code;

            string sql = " SELECT ID ,DISPORDER ,PRJSORT FROM BIZ_CDR_PRJMODEUSE WHERE PRJSORT =  '" + sortCode + "' OR ID = '" + movedID + "'";
            DataSet ds = (DataSet)Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] { sql });
            for (int i = 0; i < DestinationNode.Parent.Nodes.Count; i++)
            {
                TreeNode node = DestinationNode.Parent.Nodes[i];
                Selection nodeSelection = (Selection)node.Tag;
                string id = nodeSelection.ID;
                DataRow[] rows = ds.Tables[0].Select("ID = '" + id + "'");
                if (rows.Length > 0)
                {
                    rows[0]["DISPORDER"] = i;
                    rows[0]["PRJSORT"] = sortCode;
                }
            }

            object ret = Agent.CallService("Cyroto.BO.BOBase.dll", "Update", new object[] { ds });
            if (ret.ToString() != "1")
            {
                MessageBoxs.ShowWarningMessage("保存不成功！");
            }
        }

        #endregion

        #region DragDropAndPlug

        //左边树中，当点击到一个节点之后将会有节点信息显示出来Get
        public virtual void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            TreeNode tn= e.Node;
            if (tn == null)
            {
                return; 
            }
            if (tn.Tag == null)
            {
                return;
            }
            //不是Selection就不处理
            if (tn.Tag.GetType() != typeof(Selection))
            {
                return;
            }

            Selection selection = tn.Tag as Selection;
            string cttype = selection.Code;

            #region 默认的获取用户站点工程划分树的脚本

            string OFPRJ = BizCommon.GetNodeCode(tn, "@PRJ");
            string OFDEP = BizCommon.GetNodeCode(tn, "@DEP");
            string CTCODE = BizCommon.GetNodeCode(tn, "@PCT");

            // Each helper checks the node's TypeFlag itself, so only one of the two adds nodes for
            // a given node; both get SCSV 0.
            LeftTreeAddPrjUserSite(tn,0, OFPRJ, OFDEP, CTCODE);
            LeftTreeAddPrjToPrj(tn, 0, OFPRJ, OFDEP, CTCODE);

            if (selection.TypeFlag != "@PRJSORT")
                return;

            //如果类型为工程划分模式
            //在这里加工了工程划分模板
            //从BIZ_CDR_PRJMODEUSE中得到有记录的工程划分
            string sql = " select ID,SCST,CODE,PRJSORT,SCDL,DISPORDER,MODE,VIEWTYPE,PRJMODE from  BIZ_CDR_PRJMODEUSE where " +
                             " PRJSORT = '" + cttype + "'" +
                             " AND   OFDEP = '" + OFDEP + "'" +
                             " AND OFPRJITEM = '" + OFPRJ + "'" +
                             " AND  CTNUM = '" + CTCODE + "'" +
                             " order by  DISPORDER,CODE";
            
            DataTable dt = (DataTable)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { sql });

            if(dt == null)  MessageBoxs.ShowWarningMessage("向工程类别中添加Sheet时获取表为null");
            if (dt == null) return;
            foreach (DataRow r in dt.Rows)
            {
                // Template nodes use image 2 and Flag 5, keep the instance CODE in Code and Value,
                // the sort code in Text and the template ID in Value5.
                TreeNode treenode =  new TreeNode(r["MODE"].ToString(),2,2);
                Selection node = new Selection();
                node.TypeFlag = "@TEMPLET";
                node.ID = r["ID"].ToString();
                node.Value1 = r["SCST"].ToString();
                node.Value = r["CODE"].ToString();
                node.Code = r["CODE"].ToString();
                node.Text = r["PRJSORT"].ToString();
                node.Value2 = r["SCDL"].ToString();
                node.Value3 = r["DISPORDER"].ToString();
                node.Value4 = "false";
                node.Value5 = r["PRJMODE"].ToString();
                node.Flag = "5";
                treenode.ForeColor = Color.DarkBlue; 
                treenode.ImageIndex = 2;
                treenode.SelectedImageIndex = 2;
                treenode.Tag = node;                
                tn.Nodes.Add(treenode);
            }
            #endregion
        }

        #region 添加模版节点

        /// <summary>
        /// When true, adding sort nodes also enables dropping on the tree and hooks the same-tree
        /// drag handlers.
        /// </summary>
        private bool _AllowTemplateModeUse = true;
        public bool AllowTemplateModeUse
        {
            get { return _AllowTemplateModeUse; }
            set { _AllowTemplateModeUse = value; }
        }

        //这个特定的方法需要判断每种Template

        //根据站点类型创建的树既两种情况，本站点和非站点类型的，所有的都会创建用户站点类型的树
        //根据提供参数构造树的主函数，因为树可能会根据不同的
        public void LeftTreeAddPrjUserSite(TreeNode clickNode, int UserSiteType,string prjCode,string depCode,string ctCode)
        {                    
            if (clickNode == null) return;

            Selection SelectNode = clickNode.Tag as Selection;
            if (SelectNode == null) return;
            if (SelectNode.TypeFlag != "@PCT")
            {
                //该节点中已经写进去了信息,分工程划分模式和特定模板模式两种树，如果nodedata模式得当，可以进行指明
                return;
            }
            int CodeLength = BizCommon.GetCodeLength("BIZ_CDS_PRJSORT", "CODE", 1);

            string sql = "select * from BIZ_CDS_PRJSORT" +
               " where   SCSV =" + UserSiteType +
                //其它的两个参数暂时都为空，不放入常量中了
               "  and OFPRJITEM ='" + prjCode + "'" +
               "  and OFDEP ='" + depCode + "'" +
               "  and CTNUM ='" + ctCode + "'" +
                //在该函数中必须获取到最小节点，没有子节点的节点
               "  and {fn length(CODE)}<=" + CodeLength.ToString() +
               "  order by DISPORDER,CODE ";
               
               
            DataTable dt = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[]{sql}) as DataTable;
            if (dt == null) MessageBoxs.ShowWarningMessage("向工程类别中添加Sheet时获取表为null");
            if (dt == null) return;
            foreach (DataRow r in dt.Rows)
            {
                TreeNode treenode = new TreeNode(r["PRJSORT"].ToString(),5,5);
                Selection node = new Selection();
                node.TypeFlag = "@PRJSORT";
                node.ID = r["ID"].ToString();
                node.Value1 = r["SCST"].ToString();
                node.Code = r["CODE"].ToString();
                node.Value = r["CODE"].ToString();
                node.Text = r["PRJSORT"].ToString();
                node.Value2 = r["SCDL"].ToString();
                node.Value3 = r["DISPORDER"].ToString();
                node.Value4 = "false";             
                treenode.ForeColor = Color.DarkBlue; 
                treenode.ImageIndex = 0;
                treenode.SelectedImageIndex = 1;
                treenode.Tag = node;       
                clickNode.Nodes.Add(treenode);
                // Handlers are removed before they are added, so repeated runs of this loop or of
                // LeftTreeAddPrjToPrj do not stack subscriptions of these handlers on the tree.
                if (AllowTemplateModeUse)
                {
                    clickNode.TreeView.AllowDrop = true;
                    //添加对可编辑树节点的事件进行处理

                    clickNode.TreeView.ItemDrag -= new ItemDragEventHandler(TreeView_ItemDrags);
                    clickNode.TreeView.DragEnter -= new DragEventHandler(TreeView_DragEnters);
                    clickNode.TreeView.DragDrop -= new DragEventHandler(TreeView_DragDrops);

                    clickNode.TreeView.ItemDrag += new ItemDragEventHandler(TreeView_ItemDrags);
                    clickNode.TreeView.DragEnter += new DragEventHandler(TreeView_DragEnters);
                    clickNode.TreeView.DragDrop += new DragEventHandler(TreeView_DragDrops);
                }
            }
        }
        /// <summary>
        /// Fills a sort node with its direct child sorts. It finds the node's code level, takes the
        /// code length of the next level, and loads rows of exactly that length whose code starts
        /// with the node's code.
        /// </summary>
        public void LeftTreeAddPrjToPrj(TreeNode clickNode, int UserSiteType, string prjCode, string depCode, string ctCode)
        {
            if (clickNode == null) return;
            Selection SelectNode = clickNode.Tag as Selection;
            if (SelectNode == null) return;

            if (SelectNode.TypeFlag != "@PRJSORT")
            {
                //该节点中已经写进去了信息,分工程划分模式和特定模板模式两种树，如果nodedata模式得当，可以进行指明
                return;
            }
            bool bln = false;
            int Level = BizCommon.GetCodeLevel("BIZ_CDS_PRJSORT", "CODE", SelectNode.Code, ref bln);
            int LongCurCodeLength = BizCommon.GetCodeLength("BIZ_CDS_PRJSORT", "CODE", Level);
            int codelength = 0;
            // A positive level with bln false loads Level + 1 codes; a negative level with bln
            // false falls back to level-1 codes; Level 0 or bln true adds nothing. Example: if
            // level-3 codes are 6 characters, node 0102 at level 2 loads 6-character codes LIKE
            // 0102%.
            if (Level > 0 && !bln)
            {
                codelength = BizCommon.GetCodeLength("BIZ_CDS_PRJSORT", "CODE", Level + 1);
                
            }
            else if (Level < 0 && !bln)
            {
                codelength = BizCommon.GetCodeLength("BIZ_CDS_PRJSORT", "CODE", 1);
            }
            else
            {
                return;
            }

            string sql = " select * from BIZ_CDS_PRJSORT" +
                   " where  SCSV =" + UserSiteType +
                   "    and OFPRJITEM ='" + prjCode + "'" +
                   "  and OFDEP ='" + depCode + "'" +
                   "  and CTNUM ='" + ctCode + "'" +
                   "  and {fn length(CODE)}=" + codelength.ToString() +
                   " and  Code like '" + SelectNode.Code + "%' order by DISPORDER,CODE";

            DataTable dt = (DataTable)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { sql });
            if (dt == null) MessageBoxs.ShowWarningMessage("向工程类别中添加Sheet时获取表为null");
            if (dt == null) return;
            foreach (DataRow r in dt.Rows)
            {
                TreeNode treenode = new TreeNode(r["PRJSORT"].ToString(),2,2);
                Selection node = new Selection();
                node.TypeFlag = "@PRJSORT";
                node.ID = r["ID"].ToString();
                node.Value1 = r["SCST"].ToString();
                node.Code = r["CODE"].ToString();
                node.Value = r["CODE"].ToString();
                node.Text = r["PRJSORT"].ToString();
                node.Value2 = r["SCDL"].ToString();
                node.Value3 = r["DISPORDER"].ToString();
                node.Value4 = "false";
                treenode.ForeColor = Color.DarkBlue; 
                treenode.ImageIndex = 0;
                treenode.SelectedImageIndex = 1;
                treenode.Tag = node;
                clickNode.Nodes.Add(treenode);
            }
            //一个基础的函数就完成了
            if (AllowTemplateModeUse)
            {
                clickNode.TreeView.AllowDrop = true;
                //添加对可编辑树节点的事件进行处理
                clickNode.TreeView.ItemDrag -= new ItemDragEventHandler(TreeView_ItemDrags);

                clickNode.TreeView.DragEnter -= new DragEventHandler(TreeView_DragEnters);

                clickNode.TreeView.DragDrop -= new DragEventHandler(TreeView_DragDrops);


                clickNode.TreeView.ItemDrag += new ItemDragEventHandler(TreeView_ItemDrags);

                clickNode.TreeView.DragEnter += new DragEventHandler(TreeView_DragEnters);

                clickNode.TreeView.DragDrop += new DragEventHandler(TreeView_DragDrops);
            }
        }
        #endregion

        protected virtual void NewTemplate(TreeView Tree, TempateDesignControl sheet)
        {
            string Proj = "";
            string Depart = "";
            string Contract = "";
            PublicEnum Enum = 0;
            if (Tree.SelectedNode == null) return;
            Selection node3 = (Selection)Tree.SelectedNode.Tag;
            if (node3.TypeFlag == "@PUBLICMODE")
            {
                Enum = PublicEnum.Public;
            }
            else
            {
                Enum = PublicEnum.Private;
                Proj = BizCommon.GetNodeCode(Tree.SelectedNode, "@PRIVATPRJ");
                Contract = BizCommon.GetNodeCode(Tree.SelectedNode, "@PRIVATPCT");
            }

            sheet.PublicEnumType = Enum;
            // The OK tool is switched off before the designer is shown.
            sheet.SetToolEnabled("@OK", false, false);
            sheet.NewTemplate(Proj, Contract, Depart);
            sheet.Show();
            RefreshNode(Tree.SelectedNode);
        }

        /// <summary>
        /// Hosts the design control in a new maximized form and loads the template by ID; an
        /// exception thrown while showing the window is caught and ignored.
        /// </summary>
        protected virtual void OpenTemplate(string TemplateID, TempateDesignControl sheet)
        {
            sheet.SetToolEnabled("@OK", false, false);
            CyrotoForm window = new CyrotoForm();
            window.Controls.Add((System.Windows.Forms.Control)sheet);
            sheet.Dock = DockStyle.Fill;
            sheet.OpenTemplate(TemplateID);

            try
            {
                window.WindowState = FormWindowState.Maximized;
                window.Show(); 
            }
            catch{ }
        }
        /// <summary>
        /// Clearing the selection first makes the next assignment raise AfterSelect again for a
        /// node that is already selected.
        /// </summary>
        protected virtual void RefreshNode(TreeNode Node)
        {
            Node.TreeView.SelectedNode = null;
            Node.TreeView.SelectedNode = Node;
        }
        /// <summary>
        /// Edits a template's grid view. The designer is loaded from BizCommon.GetGridViewSet, and
        /// on OK its DataSet is serialized to XML and stored in BIZ_CDR_PRJMODE.GRIDVIEW for the
        /// node's ID. The GridViewSet argument is reassigned inside, so the caller's variable keeps
        /// its old reference.
        /// </summary>
        public virtual void ViewDesignMode(TreeView Tree, DataSet GridViewSet)
        {
            #region change
            if (Tree.SelectedNode == null)
                return;
            Selection selection = Tree.SelectedNode.Tag as Selection;
            if (selection == null)
                return;
            if (selection.TypeFlag != "@TEMPLET")
                return;
            string ModeID = selection.ID;
            if (ModeID == "")
                MessageBoxs.ShowWarningMessage("请打开特定模板后才能设计数据挖掘视图。");
            else
            {
                ViewDesignerNew designer = new ViewDesignerNew();
                designer.ModeID = ModeID;                
                GridViewSet = BizCommon.GetGridViewSet(ModeID);
                designer.GridViewSet = GridViewSet;
                designer.ShowDialog();
                if (designer.DialogResult != DialogResult.OK)
                    return;
                string sConent = DataSetCoder.SerializeDataSetToXml(designer.GridViewSet);
                DataSet ds = (DataSet)Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] { "select ID,GRIDVIEW from BIZ_CDR_PRJMODE where ID = '" + ModeID + "'" });
                if (ds == null)
                    MessageBoxs.ShowWarningMessage("无法保存已经设计的视图");
                else if (ds.Tables[0].Rows.Count == 0)
                    MessageBoxs.ShowWarningMessage("无法保存已经设计的视图");
                else
                {
                    ds.Tables[0].Rows[0]["GRIDVIEW"] = sConent;
                    // Update reports success as 1; null or any other value counts as a failure.
                    object i = Agent.CallService("Cyroto.BO.BOBase.dll", "Update", new object[] { ds });
                    if (i == null)
                        MessageBoxs.ShowWarningMessage("保存失败！");
                    else if (i.ToString() != "1")
                        MessageBoxs.ShowWarningMessage("保存失败！");
                    else
                        MessageBox.Show("保存成功！", "提示");
                }
            }
            #endregion
        }
        /// <summary>
        /// Works like ViewDesignMode but for a use instance. The node ID is a BIZ_CDR_PRJMODEUSE
        /// row whose PRJMODE gives the template ID. The designer gets both IDs and loads the
        /// instance's view, and the result is saved to BIZ_CDR_PRJMODEUSE.GRIDVIEW.
        /// </summary>
        public virtual void ViewDesignModeUse(TreeView Tree, DataSet GridViewSet)
        {
            if (Tree.SelectedNode == null) return;
            Selection selection = Tree.SelectedNode.Tag as Selection;
            if (selection == null) return;
            if (selection.TypeFlag != "@TEMPLET") return;
            string USEModeID = selection.ID;

            // A null scalar, meaning no instance row was found, stops with a warning before the
            // designer opens.
            object _modeid = DACClient.ExcuteScalar("select PRJMODE from BIZ_CDR_PRJMODEUSE where id = '" + USEModeID + "'");
            if (_modeid == null)
            {
                MessageBoxs.ShowWarningMessage("无法找到对应的模板，无法设计");
                return;
            }
            //这儿为什么新写了个UseViewDesignerNew，ViewDesignerNew这个类只是用带模式名作参数，而此处需要特殊处理
            string ModeID = _modeid.ToString();
            UseViewDesignerNew designer = new UseViewDesignerNew();
            designer.ModeID = ModeID;
            designer.UseModeID = USEModeID;

            GridViewSet = designer.GetGridViewSet(USEModeID);
            designer.GridViewSet = GridViewSet;
            designer.ShowDialog();

            //如果设计视图中点了确定按钮则进行保存，如果点取消则直接推出，不作任何处理
            if (designer.DialogResult != DialogResult.OK) return;

            string sConent = DataSetCoder.SerializeDataSetToXml(designer.GridViewSet);
            DataSet ds = (DataSet)Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] { "select ID,GRIDVIEW from BIZ_CDR_PRJMODEUSE where ID = '" + USEModeID + "'" });
            if (ds == null)
            {
                MessageBoxs.ShowWarningMessage("无法保存已经设计的视图");
                return;
            }
            if (ds.Tables[0].Rows.Count == 0)
            {
                MessageBoxs.ShowWarningMessage("无法保存已经设计的视图");
                return;
            }
            ds.Tables[0].Rows[0]["GRIDVIEW"] = sConent;
            object Obj = Agent.CallService("Cyroto.BO.BOBase.dll", "Update", new object[] { ds });
            if (Obj == null)
            {
                MessageBoxs.ShowWarningMessage("保存失败！");
                return;
            }
            else if (Obj.ToString() != "1")
            {
                MessageBoxs.ShowWarningMessage("保存失败！");
                return;
            }
            MessageBox.Show("保存成功！", "提示");
        }
        /// <summary>
        /// Deletes the selected template only when no use instance refers to it. DelTrueTemlate
        /// asks once more and records the answer in bln_Sign; the node leaves the tree only when
        /// that second answer was yes.
        /// </summary>
        public virtual void DelMode(TreeView Tree)
        {
            if (Tree.SelectedNode == null) return;
            if (MessageBoxs.ShowAskMessage("确定要删除\"" + Tree.SelectedNode.Text + "\"吗？") == DialogResult.No)
            {
                return;
            }

            Selection selection = Tree.SelectedNode.Tag as Selection;
            string ModeID = selection.ID;

            //删除实例模板
            string sql1 = "select ID from BIZ_CDR_PRJMODEUSE where prjmode = '" + ModeID + "'";
            // Any returned ID means the template is in use; only a null result allows the delete.
            object useInstanceId = Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteScalar", new object[] { sql1 });

            if (useInstanceId != null)
            {
                MessageBoxs.ShowWarningMessage("\"" + Tree.SelectedNode.Text + "\"正在使用中，不能删除！");
                return;
            }
            this.DelTrueTemlate(ModeID);
            
            if (this.bln_Sign)
            {
                Tree.SelectedNode.Remove();
            }
        }

        /// <summary>
        /// Set by DelTrueTemlate: true once the user confirms the delete, false after No.
        /// </summary>
        protected bool bln_Sign = false;

        /// <summary>
        /// Renames a template in BIZ_CDR_PRJMODE. The loop prompts again for an empty or duplicate
        /// name and stops silently on Cancel, on an unchanged name (ignoring surrounding spaces) or
        /// on a null query result. The saved row gets SCCT 2, SCAP raised by 0.0001, SCTS now and
        /// the new MODE; the node text changes only when Update returns 1.
        /// </summary>
        public virtual void TemplateReNameMode(TreeView Tree)
        {
            if (Tree.SelectedNode == null) return;
            Selection selection = Tree.SelectedNode.Tag as Selection;
            string ModeID = selection.ID;
            string oldname = Tree.SelectedNode.Text;

            //获得新的名称
            NameDialog namedialog;         
            string NewName;

            while (true)
            {
                namedialog = new NameDialog();
                
                namedialog.HereValueType = NameDialog.ValueType.DynamicValue;
               
                namedialog.Value = oldname;

                if (namedialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                NewName = namedialog.Value.ToString();
                
                if (oldname.Trim() == NewName.Trim()) return; //名称上没有发生变化
                if (NewName.Trim() == string.Empty)
                {
                    MessageBoxs.ShowWarningMessage("名称不能为空！");
                    continue;
                }
 

                DataTable dt = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { "select ID from BIZ_CDR_PRJMODE where mode ='" + NewName.Trim().Replace("'", "''") + "'" }) as DataTable;
                if (dt == null) return;
                if (dt.Rows.Count > 0)
                {
                    MessageBoxs.ShowWarningMessage("该名称已经存在，请填写其它名称！");
                    continue;
                }
                break; //名称通过检验
            }

            //写入数据库中
            string sql = "select ID,SCTS,SCCT,SCAP,SCDF,MODE from BIZ_CDR_PRJMODE where ID='" + ModeID + "'";
            DataTable dt1 = (DataTable)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { sql });
            
            if (dt1.Rows.Count == 0)
            {
                return;
            }

            dt1.Rows[0]["SCCT"] = 2;
            double v0 = 1;
            try
            {
                // Example: SCAP 1.0003 becomes 1.0004; a value that does not parse as a double
                // leaves v0 at 1.
                double v1 = double.Parse(dt1.Rows[0]["SCAP"].ToString());
                v0 = v1 + 0.0001;
            }
            catch
            {
            }
            dt1.Rows[0]["SCAP"] = v0;

 
            dt1.Rows[0]["SCTS"] = DateTime.Now;
            // MODE gets NewName as typed, untrimmed, while the duplicate check used the trimmed
            // form.
            dt1.Rows[0]["MODE"] = NewName;
            int Result = int.Parse(Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", new object[] { dt1 }).ToString());
            if (Result == 1)
            {
                MessageBox.Show("重命名成功！", "提示");
                Tree.SelectedNode.Text = NewName;
            }
            else
            {
                MessageBoxs.ShowWarningMessage("重命名失败！");
                return;
            }
        }
        /// <summary>
        /// Keeps only the template ID and the node text in fields; PasteTemplate(TreeView) later
        /// offers the text as the default name.
        /// </summary>
        public virtual void CopyTemplate(TreeView Tree)
        {
            if (Tree.SelectedNode == null) return;
            Selection Selection = Tree.SelectedNode.Tag as Selection;
            string ModeID = Selection.ID;

            CopiedTemplateID = ModeID;

            CopiedSheetDesc = Tree.SelectedNode.Text;
        }

        /// <summary>
        /// Creates a copy of the remembered template through the LoginBO PasteTemplate service. It
        /// sends the public/private flag as an int, the private group and project codes, an empty
        /// department and the chosen name. The service's answer decides the outcome: 2 means the
        /// name exists and prompts again, 1 means success and a refresh, any other value shows a
        /// failure.
        /// </summary>
        public virtual void PasteTemplate(TreeView Tree)
        {
            if (CopiedTemplateID == "") return;
            string group = "";
            string Department = "";
            string ProjectOrProduct = "";
            PublicEnum Enum = 0;
            if (Tree.SelectedNode == null)
            {
                return;
            }
            Selection Selection = Tree.SelectedNode.Tag as Selection;
            if (Selection.TypeFlag == "@PUBLICMODE")
            {
                Enum = PublicEnum.Public;
            }
            else
            {
                Enum = PublicEnum.Private;
                group = BizCommon.GetNodeCode(Tree.SelectedNode, "@PRIVATPRJ");
                ProjectOrProduct = BizCommon.GetNodeCode(Tree.SelectedNode, "@PRIVATPCT");
            }

            //在同一个父节点下，让用户输入一个名称
            NameDialog namedialog;
            string NewName;
            int ret;

            while (true)
            {
                namedialog = new NameDialog();
                namedialog.HereValueType = NameDialog.ValueType.DynamicValue;
                namedialog.Value = CopiedSheetDesc;
                if (namedialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                NewName = namedialog.Value.ToString();
                if (NewName.Trim() == string.Empty)
                {
                    MessageBoxs.ShowWarningMessage("名称不能为空！");
                    continue;
                }

                ret = int.Parse(Agent.CallService("Cyroto.BO.LoginBO.dll", "PasteTemplate", new object[] { CopiedTemplateID, (int)Enum, group, Department, ProjectOrProduct, NewName }).ToString());

                if (ret == 2)
                {
                    MessageBoxs.ShowWarningMessage("该名称已经存在，请填写其它名称！");
                    continue;
                }
                break;
            }
            if (ret == 1)
            {
                MessageBox.Show("粘贴成功！", "提示");
                RefreshNode(Tree.SelectedNode);
            }
            else
            {
                MessageBoxs.ShowWarningMessage("粘贴失败！");
            }
        }
        /// <summary>
        /// Overload that supplies a new design control.
        /// </summary>
        public virtual void NewTemplate(TreeView Tree)
        {
            this.NewTemplate(Tree, new TempateDesignControl());
        }
        /// <summary>
        /// Overload that opens the template in a new design control.
        /// </summary>
        public virtual void OpenTemplate(string TemplateID)
        {
            TempateDesignControl sheet = new TempateDesignControl();
            OpenTemplate(TemplateID, sheet);
        }

        #endregion

        /// <summary>
        /// Changes a template's SCDF from 2 to 1 in BIZ_CDR_PRJMODE and resets SCAP to 1.0000 and
        /// SCCT to 2. SCDF 1 is refused with a message that calls it public. An empty value or any
        /// value other than 1 or 2 returns without a message, and a non-numeric value makes
        /// int.Parse throw.
        /// </summary>
        public void TypeTransformMode(TreeNode tn)
        {
            if (tn == null)
                return;
            Selection selection = tn.Tag as Selection;
            string type = selection.TypeFlag;
            string code = selection.Code;
            string ModeID = selection.ID;
            if (ModeID == "")
                return;

            string sql = "SELECT id,SCDF,SCAP,SCCT FROM  BIZ_CDR_PRJMODE where ID = '" + ModeID + "'";
            DataTable dt = DACClient.GetDataTable(sql);
            if (dt.Rows.Count == 0)
                return;
            int dataNum = 0;
            string scdf = dt.Rows[0]["SCDF"].ToString();
            if (scdf == "1")
            {
                MessageBoxs.ShowWarningMessage("不能把公共模板转换为私有模板，您可以“复制”-->“粘贴”来拷贝一个模板");
                return;
            }
            else if (scdf != "" && int.Parse(scdf) == 2)
            {
                dataNum = 1;
            }
            else
            {
                return;
            }

            dt.Rows[0]["SCDF"] = dataNum;
            dt.Rows[0]["SCAP"] = "1.0000";
            dt.Rows[0]["SCCT"] = 2;
            object a = Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", new object[] { dt });
            if (a.ToString() == "1")
            {
                MessageBox.Show("模板类型转换成功！", "提示");
            }
            else
            {
                MessageBoxs.ShowWarningMessage("模板类型转换失败！");
            }
        } 
        
        /// <summary>
        /// Does the same conversion for BIZ_CDR_PRJSHEET rows, except that an empty SCDF is read as
        /// 1 after the refusal check; it then fails the equals-2 test and returns silently.
        /// </summary>
        public void TypetransformSheet(TreeNode tn)
        {
            #region changed
            if (tn == null)
                return;
            Selection selection = tn.Tag as Selection;
            string type = selection.TypeFlag;
            string code = selection.Code;
            string ModeID = selection.ID;
            if (ModeID == "")
                return;
           

            string sql = "SELECT id,SCDF,SCAP,SCCT FROM   BIZ_CDR_PRJSHEET where ID = '" + ModeID + "'";
            DataTable dt = DACClient.GetDataTable(sql);
            if (dt.Rows.Count == 0)
                return;
            int dataNum = 0;
            string scdf = dt.Rows[0]["SCDF"].ToString();
            if (scdf == "1")
            {
                MessageBoxs.ShowWarningMessage("不能把公共表单转换为私有表单，您可以“复制”-->“粘贴”来拷贝一个表单");
                return;
            }
            if (scdf == "")
                scdf = "1";
            if (int.Parse(scdf) == 2)
            {
                dataNum = 1;
            }
            else
            {
                return;
            }

            dt.Rows[0]["SCDF"] = dataNum;
            dt.Rows[0]["SCAP"] = "1.0000";
            dt.Rows[0]["SCCT"] = 2;
            object a = Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", new object[] { dt });
            if (a.ToString() == "1")
            {
                MessageBox.Show("模板类型转换成功！", "提示");
            }
            else
            {
                MessageBoxs.ShowWarningMessage("模板类型转换失败！");
            }
            #endregion
        } 
    }
}

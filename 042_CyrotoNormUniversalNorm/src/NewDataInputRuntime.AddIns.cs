/*
 * Fills a new row from its parent row using stored column-link definitions, runs DLL add-ins
 * configured for form events, commits open spreadsheet edits before the base close check,
 * re-selects relation-tree nodes so the tree rebuilds after row changes, and decides action
 * permissions. Add-ins run in their configured order, and the first one that fails stops the rest.
 * DataEditStatus is shared state: LockSave and UnLockSave switch it around each forced end of an
 * edit. The RefrehsData flag is set to false while tree nodes are re-selected and set back to true
 * afterwards. Show-dialog events keep their handlers in the component's Events list under fixed
 * keys.
 */
namespace Cyroto.Norm.UniversalNorm
{
   public partial class NewDataInputRuntime:NewDataInputDesigner
    {

       #region 函数
       /// <summary>
       /// 设置所有外部关联主表，都会统一处理。
       /// </summary>
       /// <param name="MyRow">目前行</param>
       protected virtual void SetAllREFData(string TableName, System.Data.DataRow ParentRow, System.Data.DataRow MyRow)
       {
           // Finds the column definitions in table dictionary Tables[3] that belong to TableName
           // and have a non-empty REFEDCOLEXP. The name is escaped so that a quote in it cannot
           // break the filter, for example O'Neil becomes O''Neil.
           System.Data.DataRow[] rows = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[3]
               .Select("TABLENAME = '" + EscapeFilterValue(TableName) + "' AND REFEDCOLEXP IS NOT NULL AND REFEDCOLEXP <> ''");
           for (int j = 0; j < rows.Length; j++)
           {
               //目标表
               string ChildTable = TableName;
               //目标列
               string ChildColumn = rows[j]["COLNAME"].ToString();

               string RelationName = TableName;

               //子表和父表的连接关系
               string ConnectValue = rows[j]["ID"].ToString();
               // Each definition's ID is the key of a SYS_COLREFS expression. A definition with no
               // stored expression is skipped with continue, and the remaining definitions are
               // still handled.
               bool flag = Cyroto.Client.BizUIS.Classes.DataUtility.HaveTxtFile("SYS_COLREFS","EXPRESSION",ConnectValue);
               if (!flag) continue;
               string colref = Cyroto.Client.BizUIS.Classes.DataUtility.GetTxtDatas("SYS_COLREFS", "ID", ConnectValue, "EXPRESSION", 1024 * 10);

               string DocType = Cyroto.Common.Encoder.XmlCoder.GetFistNodeInnerText(colref,"DOCUMENTTYPE");
               // A document type other than REF_SHEET skips only this definition, so definitions
               // later in rows are still applied.
               if(DocType != "REF_SHEET")continue;//目前只处理引用表单
               string xml = Cyroto.Common.Encoder.XmlCoder.GetFistNodeInnerText(colref,"CONTENT");
               // CONTENT holds the serialized link mapping. Its first table has one row per mapped
               // column, pairing a parent column FROMCOL with a child column TOCOL.
               System.Data.DataSet dst = NormUtility.DeSerializeLinkMark(xml);

               for (int i = 0; i < dst.Tables[0].Rows.Count; i++)
               {


                   string MasterColumn = dst.Tables[0].Rows[i]["FROMCOL"].ToString();
                   string ChildColumnTemp = dst.Tables[0].Rows[i]["TOCOL"].ToString();


                   string CoreCol =
                       dst.Tables[0].Rows[i]["ISCORECOL"].ToString();
                   // If the parent row lacks FROMCOL, the child column is overwritten with DBNull
                   // rather than left alone. For example, a mapping CODE→PCODE with no CODE column
                   // in the parent sets PCODE to DBNull.
                   object MCore = System.DBNull.Value;
                   if (ParentRow.Table.Columns.Contains(MasterColumn))
                   {

                       MCore = ParentRow[MasterColumn];
                   }
                   // A TOCOL that the child table does not have is skipped without error.
                   if (MyRow.Table.Columns.Contains(ChildColumnTemp))
                       MyRow[ChildColumnTemp] = MCore;

               }
           }
       }

       /// <summary>
       /// 转义筛选表达式中的字符串值
       /// </summary>
       /// <param name="value"></param>
       /// <returns></returns>
       private static string EscapeFilterValue(string value)
       {
           // Doubling each single quote is the escape for string literals in DataTable.Select
           // filters. A null value is returned unchanged.
           return value == null ? null : value.Replace("'", "''");
       }
       #endregion

       #region 事件
       /// <summary>
       /// Handlers are stored in the component's Events list under the key BeforeShowDialogObj, so
       /// the event needs no delegate field of its own. OnBeforeShowDialog reads them back with the
       /// same key.
       /// </summary>
       public event ShowDialogHandler BeforeShowDialog
       {
           add
           {
               Events.AddHandler(BeforeShowDialogObj, value);
           }
           remove
           {
               Events.RemoveHandler(BeforeShowDialogObj, value);
           }
       }
       /// <summary>
       /// 弹出窗体前调用
       /// </summary>
       /// <param name="sender"></param>
       /// <param name="e"></param>
       protected virtual void OnBeforeShowDialog(object sender, ShowDialogArgs e)
       {
           // The lookup returns all attached handlers combined into one delegate, or null when
           // none are attached, which is why it is checked before the call.
           ShowDialogHandler handler = Events[BeforeShowDialogObj] as ShowDialogHandler;
           if (handler != null) handler(sender, e);
       }




   /// <summary>
   /// Follows the same pattern as BeforeShowDialog, but uses the key AfterShowDialogObj, which
   /// OnAfterShowDialog also reads.
   /// </summary>
   public event ShowDialogHandler AfterShowDialog
   {
       add
       {
           Events.AddHandler(AfterShowDialogObj, value);
       }
       remove
       {
           Events.RemoveHandler(AfterShowDialogObj, value);
       }
   }
       /// <summary>
       /// 弹出窗体后调用
       /// </summary>
       /// <param name="sender"></param>
       /// <param name="e"></param>
       protected virtual void OnAfterShowDialog(object sender, ShowDialogArgs e)
       {
           ShowDialogHandler handler = Events[AfterShowDialogObj] as ShowDialogHandler;
           if (handler != null) handler(sender, e);
       }
       #endregion



       #region 函数
       /// <summary>
       /// 禁止保存
       /// </summary>
       protected virtual void LockSave()
       {
           // Init and Editing are the only two values these two methods switch between.
           DataEditStatus = EditStatus.Init;
       }
       /// <summary>
       /// 允许保存
       /// </summary>
       protected virtual void UnLockSave()
       {
           DataEditStatus = EditStatus.Editing;
       }

       /// <summary>
       /// 编辑控件锁定保存状态，此后数据不可保存，解锁后数据可保存，
       /// 其作用替代了直接的取数据
       /// 保证当前消息被处理完后才能操作数据。
       /// 确保所有不正常的操作，如CellENTER等事件
       /// 但如果所有的控制时间都经过消息
       /// 则此锁可以不用
       /// </summary>
       public override bool VerifyClosing()
       {
           // For every sheet whose active cell has an open editor, the pending edit is committed
           // with the status set to Editing, and the status is then set to Init. After any edit is
           // stopped, the status is therefore Init, whatever it was before. Sheets without an
           // editor are not touched.
           if (null != MainCell)
           {
               for (int i = 0; i < MainCell.Cell.Sheets.Count; i++)
               {
                   FarPoint.Win.Spread.SheetView sheet = MainCell.Cell.Sheets[i];
                   if (null != sheet.ActiveCell.Editor)
                   {
                       UnLockSave();
                       sheet.ActiveCell.Editor.StopEditing();
                       LockSave();
                   }
               }
           }

           // SubCell gets the same treatment as MainCell, and either one may be null.
           if (null != SubCell)
           {
               for (int i = 0; i < SubCell.Cell.Sheets.Count; i++)
               {
                   FarPoint.Win.Spread.SheetView sheet = SubCell.Cell.Sheets[i];
                   if (null != sheet.ActiveCell.Editor)
                   {

                       UnLockSave();
                       sheet.ActiveCell.Editor.StopEditing();
                       LockSave();
                   }
               }
           }

           // The base check runs only after every open edit in both grids has been ended.
           return base.VerifyClosing();

       }
       #endregion

       #region 原版本

       /// <summary>
       /// 调用程序集
       /// </summary>
       /// <param name="e"></param>
       public virtual bool OnInvokeDLLAddIn(AddInArgs e,string EventType,string Event,string InvokeTime)
       {
           try
           {
               // Without a command set, no add-in can be looked up, and the call reports false,
               // not true.
               if (CommandsSet == null)
               {
                   return false ;
               }
               System.Data.DataTable table = CommandsSet.Tables["INTERFACES"];
               // Selects the DLL interface rows that match the event type, event and invoke time,
               // sorted by INDEX so that add-ins run in their configured order.
               System.Data.DataRow[] rows = table.Select(
                   "TYPEFLAG = 'DLL' AND EVENTTYPE = '" + EscapeFilterValue(EventType)
                   + "' AND EVENT = '" + EscapeFilterValue(Event)
                   + "' AND INVOKETIME = '" + EscapeFilterValue(InvokeTime) + "'",
                   "INDEX");
               // The first add-in that returns false or throws ends the loop, and later add-ins do
               // not run. When no rows match, the result is true.
               for (int i = 0; i < rows.Length; i++)
               {
                   string DLL = rows[i]["DLLNAME"].ToString();
                   string Class = rows[i]["CLASSNAME"].ToString();
                   string MethodName = rows[i]["METHODNAME"].ToString();


                   try
                   {
                       bool flag = OnInvokeAddIn(DLL, Class, MethodName, e);
                       if (!flag) 
                       {
                           return flag;
                       }
                   }
                   catch
                   {
                       return false ;
                   }
               }
               return true;
           }
           catch
           {
              // Any exception while querying, such as a missing INTERFACES table or column,
              // becomes false.
              return false ;
           }
       }


       /// <summary>
       /// 调用程序集
       /// </summary>
       /// <param name="DLL">DLLName</param>
       /// <param name="Class">类</param>
       /// <param name="MethodName">函数名称</param>
       /// <param name="e">NewBizUI</param>
       public virtual bool OnInvokeAddIn(string DLL, string Class, string MethodName, AddInArgs e)
       {
           try
           {
               // Passes this form and the args to the add-in. An exception here becomes false, so
               // callers treat a crash the same as a refusal.
               bool flag = NormUtility.InvokeAddIn(DLL, Class, MethodName, this, e);
               return flag;
           }
           catch
           {
               return false;
           }
       }
       #endregion



       /// <summary>
       /// 刷新数据关系树
       /// </summary>
       /// <param name="sheet"></param>
       /// <param name="SelectedNode"></param>
       void RefreshRelationTree(FarPoint.Win.Spread.SheetView sheet,System.Windows.Forms.TreeNode SelectedNode)
       {
           // The node's Tag holds a Selection. The top node is ignored, and the leading @ is
           // stripped from the flag, so @ORDERS is compared as ORDERS.
           if (null == SelectedNode) return;
           Cyroto.Client.Selection selec = SelectedNode.Tag as Cyroto.Client.Selection;
           if (selec.TypeFlag == "@TOPNODE") return;
           string TypeFlag = selec.TypeFlag.Replace("@", "");
           string CurrentTableName = NormUtility.GetTableName(sheet);
           string CurrentID = selec.ID;//ID是当前表的唯一索引值
           InputFlag myInputFlag = SheetInputFlag[sheet];
           string XtableName = myInputFlag.TableName;

           if (string.IsNullOrEmpty(CurrentTableName)
                   || string.IsNullOrEmpty(TypeFlag))
           {
               return;
           }

           //字典节点则不刷新。
           if (selec.TypeFlag != "@DICTIONARY")
           {

               //此处的刷新，单指因换行草操作行为造成的树被清空
               //如果是父子关系，则刷新树，并尽量保持原来的选择节点为选择状态
               bool bFlag = false;
               // When the selected node's type is a parent table of this sheet's table, the same
               // node is cleared and selected again so that selection handling runs once more.
               // RefrehsData is still restored to true if this throws, because the catch swallows
               // the error.
               bFlag = NormUtility.ISParentTbl(CurrentTableName, TypeFlag);
               if (bFlag)
               {
                   RefrehsData = false;
                   try
                   {
                       System.Windows.Forms.TreeView tree = SelectedNode.TreeView;
                       System.Windows.Forms.TreeNode node = SelectedNode;
                       tree.SelectedNode = null;//清掉选择
                       tree.SelectedNode = node;//重新赋予这个节点
                   }
                   catch{}
                   RefrehsData = true;
               }
               //如果表名和Flag相等的情况
               else if (CurrentTableName == TypeFlag)
               {
                   RefrehsData = false;
                   try
                   {
                       System.Windows.Forms.TreeView tree = SelectedNode.TreeView;
                       System.Windows.Forms.TreeNode node = SelectedNode;
                       Cyroto.Client.Selection treeSelection = node.Tag as Cyroto.Client.Selection;
                       string ID = treeSelection.ID;
                       System.Windows.Forms.TreeNode parent = node.Parent;
                       if (null != parent)
                       {
                           tree.SelectedNode = null;//清掉选择
                           tree.SelectedNode = parent;

                           // If no child with that row ID exists after the parent is re-selected,
                           // the parent stays selected.
                           if (parent.Nodes.ContainsKey(ID))
                           {
                               tree.SelectedNode = parent.Nodes[ID];
                           }
                       }
                   }
                   catch{}
                   RefrehsData = true;
               }
           }
       }


       /// <summary>
       /// 权限消息
       /// </summary>
       /// <param name="Message"></param>
       /// <returns></returns>
       public override bool AuthMessage(Cyroto.Interfaces.CyrotoMessage Message)
       {
           // A message whose TypeFlag is not registered in any UIActions group is allowed without
           // a check. A registered one is decided by GetActionAuth, using BizID and the BizUI
           // type.
           string TypeFlag = Message.TypeFlag;
           bool bFlag = HaveAction(TypeFlag);
           if (!bFlag) return true;//如果没有这个权限消息，则不需要进行权限验证
           //权限验证
           bFlag = Cyroto.Auths.Runtime.AuthCommonRuntime.GetActionAuth(
               base.BizID, Message.TypeFlag, Cyroto.Interfaces.UIType.BizUI);

           return bFlag;
       }

       /// <summary>
       /// 是否有该权限处理消息
       /// </summary>
       /// <param name="TypeFlag"></param>
       /// <returns></returns>
       bool HaveAction(string TypeFlag)
       {
           // Copies the outer keys into an array and then searches each group's action dictionary
           // for TypeFlag, returning true at the first group that contains it.
           string[] keySet = new string[UIActions.Keys.Count];
           UIActions.Keys.CopyTo(keySet, 0);
           for (int i = 0; i < keySet.Length; i++)
           {
               string key = keySet[i];
               System.Collections.Generic.Dictionary<string, string> actions = UIActions[key];
               if (actions.ContainsKey(TypeFlag))
               {
                   return true;
               }
           }
           return false;
       }
   }
}

/*
 * Loads and saves the access rights of one auth object, given as AuthObjectFlag plus
 * AuthObjectName, through a remote service, and shows them as checked cells or condition text in
 * the spreadsheet sheets of the AuthWizard form. Each manager derives from AuthManager and has its
 * own constant AuthName key, which is passed with every service call. Loading first clears the
 * sheet's marks, then asks GetTreeAuthRecords for the stored records and matches each record's
 * LikeAs value to a sheet row. Saving calls DeleteTreeAuth and then calls UpdateTreeAuth once for
 * each selected row. ModuleOrganizerManager stands outside that hierarchy and stores a module's
 * entries by group in a list view, while ModuleAuthorizerManager builds the module sheet's rows
 * before rights are applied to them.
 */
using System;
using System.Collections.Generic;

using System.Data;
using System.Windows.Forms;

using FarPoint.Win;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;

using Cyroto.Services;
using Cyroto.Common.ContextCache;
using Cyroto.Common.Encoder;
using Cyroto.Client.BizUI.UIBase;
using Cyroto.Common.BizCommon;
using Cyroto.Norm.UniversalNorm;

namespace Cyroto.Security.AuthStruct {
    #region 一些类型定义

    /// <summary>
    /// 表信息
    /// </summary>
    public class TableInfo {
        /// <summary>
        /// Table name; only this field is collected into the name list that is sent to the service.
        /// </summary>
        public string Name;
        public string Text;
    }

    /// <summary>
    /// AuthWizard的摘要说明。
    /// </summary>
    public partial class AuthWizard : WizardBase {
        //掌控用户是否有权限使用数据权限
        private static bool _DataAuthCanUse = false;
    }
    #endregion

    #region AuthManager

    /// <summary>
    /// 授权管理
    /// </summary>
    public abstract class AuthManager {
        #region 成员变量
        /// <summary>
        /// The wizard form whose sheets and helpers (cell lookup, tag get/set, clearing marks)
        /// every manager reads and writes; it is set once, in the constructor.
        /// </summary>
        protected AuthWizard m_Parent;
        #endregion

        #region 构造方法
        public AuthManager(AuthWizard Parent) {
            m_Parent = Parent;
        } 
        #endregion

        /// <summary>
        /// Overload for rights that are not tied to a module: it passes an empty ModuleIndex.
        /// </summary>
        public void InitAuthInfo(string AuthObjectFlag, string AuthObjectName) {
            InitAuthInfo(AuthObjectFlag, AuthObjectName, "");
        }

        public void SaveAuthInfo(string AuthObjectFlag, string AuthObjectName) {
            SaveAuthInfo(AuthObjectFlag, AuthObjectName, "");
        }

        /// <summary>
        /// Implementations clear their sheet and refill it from stored records; ModuleIndex selects
        /// which module's tables or entries apply.
        /// </summary>
        public abstract void InitAuthInfo(string AuthObjectFlag, string AuthObjectName, string ModuleIndex);
        /// <summary>
        /// Implementations replace the stored records: they delete first, then write one record per
        /// selected row.
        /// </summary>
        public abstract void SaveAuthInfo(string AuthObjectFlag, string AuthObjectName, string ModuleIndex);

        /// <summary>
        /// Constant key that each implementation passes to every service call for its kind of
        /// right.
        /// </summary>
        public abstract string AuthName { get; }
    }
    #endregion

    #region BizCatlogAuthManager
    public class BizCatlogAuthManager : AuthManager {
        public BizCatlogAuthManager(AuthWizard Parent) : base(Parent) { }
        
        #region AuthManager 成员

        public override void InitAuthInfo(string AuthObjectFlag, string AuthObjectName,string ModuleIndex) {
            // Every @Tag cell is cleared first, so an object with no stored records ends up with
            // nothing checked.
            m_Parent.CancelChooseItems(m_Parent.BizSpread_Sheet1, "@Tag");

            string ObjectName = @"Cyroto.BO.LoginBO.dll";
            string MethodName = @"GetTreeAuthRecords";
            DataTable Records = Services.Agent.CallService(ObjectName, MethodName, AuthObjectFlag, AuthObjectName, AuthName) as DataTable;
            // Only a null result counts as a load failure; an empty table just leaves every item
            // unchecked.
            if (Records == null) throw new System.Exception("加载用户 “" + AuthObjectName + "” 的权限失败!");

            foreach (DataRow Record in Records.Rows) {
                string LikeAs = Record["LikeAs"].ToString();

                Cell SelectCell = m_Parent.GetSpreadCell(m_Parent.BizSpread_Sheet1, "@Item", LikeAs, "@Tag");
                // A record whose LikeAs matches no @Item value in the sheet is skipped without
                // error.
                if (SelectCell == null) continue;

                m_Parent.SetCellTag(SelectCell, true);
            }
        }

        public override void SaveAuthInfo(string AuthObjectFlag, string AuthObjectName,string ModuleIndex) {
            string ObjectName = @"Cyroto.BO.LoginBO.dll";
            // All stored catalog rights of this object are removed first, so the rows written
            // below become the complete set and unchecked rows are simply not written again.
            string MethodName = @"DeleteTreeAuth";
            Services.Agent.CallService(ObjectName, MethodName, AuthObjectFlag, AuthObjectName, AuthName);

            int ColIndex = m_Parent.GetSpreadColumnIndex(m_Parent.BizSpread_Sheet1, "@Item");
            // This check runs after the delete above, so a sheet without the @Item column leaves
            // the object with no stored catalog rights.
            if (ColIndex == -1) throw new System.Exception("列标记 ‘@Item’无效！");

            foreach (Row item in m_Parent.BizSpread_Sheet1.Rows) {
                Cell ItemCell = m_Parent.BizSpread_Sheet1.Cells[item.Index, ColIndex];
                if (ItemCell.Tag == null) continue;

                CellTagInfo SheetInfo = (CellTagInfo)ItemCell.Tag;

                // The row is looked up again by its ItemCode to reach its @Tag cell; only rows
                // whose tag reads true are written.
                Cell SelectCell = m_Parent.GetSpreadCell(m_Parent.BizSpread_Sheet1, "@Item", SheetInfo.ItemCode, "@Tag");
                if (SelectCell == null || !m_Parent.GetCellTag(SelectCell)) continue;

                ObjectName = @"Cyroto.BO.LoginBO.dll";
                MethodName = @"UpdateTreeAuth";
                Services.Agent.CallService(ObjectName, MethodName, 
                    AuthObjectFlag,
                    AuthObjectName,
                    SheetInfo.CatlogCode,
                    SheetInfo.ItemTypeFlag,
                    SheetInfo.ItemCode,
                    AuthName);
            }
        }

        /// <summary>
        /// 授权名称
        /// </summary>
        public override string AuthName {
            get { return "A852F436-6CBB-44B8-AF8D-EEB97400BEC9"; }
        }
        #endregion
    }
    #endregion

    #region DataModuleAuthManager
    public class DataModuleAuthManager : AuthManager {
        public DataModuleAuthManager(AuthWizard Parent) : base(Parent) { }

        #region AuthManager 成员

        public override void InitAuthInfo(string AuthObjectFlag, string AuthObjectName,string ModuleIndex) {
            m_Parent.CancelChooseItems(m_Parent.DataSpread_Sheet1, "@Condition");

            // The service is asked only with the names of this module's sheets.
            List<TableInfo> Tables = m_Parent.GetModuleSheets(ModuleIndex);
            List<string> TableNames = new List<string>();
            foreach (TableInfo item in Tables) {
                TableNames.Add(item.Name);
            }
            
            // With no sheets the service is not called at all, and the cleared column stays empty.
            if (TableNames.Count > 0) {
                string ObjectName = @"Cyroto.BO.LoginBO.dll";
                string MethodName = @"GetTreeAuthRecords";
                DataTable Records = Services.Agent.CallService(ObjectName, MethodName, AuthObjectFlag, AuthObjectName, TableNames, AuthName) as DataTable;
                if (Records == null) throw new System.Exception("加载用户 “" + AuthObjectName + "” 的权限失败!");

                foreach (DataRow Record in Records.Rows) {
                    string LikeAs = Record["LikeAs"].ToString();
                    // ExtraData holds the condition text, which is copied unchanged into the
                    // matching row.
                    string Condition = Record["ExtraData"].ToString();

                    Cell ConditionCell = m_Parent.GetSpreadCell(m_Parent.DataSpread_Sheet1, "@Sheet_Column", LikeAs, "@Condition");
                    if (ConditionCell == null) continue;

                    ConditionCell.Text = Condition;
                }
            }
        }

        public override void SaveAuthInfo(string AuthObjectFlag, string AuthObjectName,string ModuleIndex) {
            List<TableInfo> Tables = m_Parent.GetModuleSheets(ModuleIndex);
            List<string> TableNames = new List<string>();
            foreach (TableInfo item in Tables) {
                TableNames.Add(item.Name);
            }
  
            // The delete is limited to this module's sheet names; with none, nothing is deleted,
            // but the loop below still runs over the sheet.
            if (TableNames.Count > 0) {
                string ObjectName = @"Cyroto.BO.LoginBO.dll";
                string MethodName = @"DeleteTreeAuth";
                Services.Agent.CallService(ObjectName, MethodName, AuthObjectFlag, AuthObjectName, TableNames, AuthName);
            }

            int ColIndex = m_Parent.GetSpreadColumnIndex(m_Parent.DataSpread_Sheet1, "@Sheet_Column");
            if (ColIndex == -1) throw new System.Exception("列标记 ‘@Sheet_Column’无效！");

            foreach (Row item in m_Parent.DataSpread_Sheet1.Rows) {
                Cell ItemCell = m_Parent.DataSpread_Sheet1.Cells[item.Index, ColIndex];
                if (ItemCell.Tag == null) continue;

                CellTagInfo SheetInfo = (CellTagInfo)ItemCell.Tag;

                Cell ConditionCell = m_Parent.GetSpreadCell(m_Parent.DataSpread_Sheet1, "@Sheet_Column", SheetInfo.ItemCode, "@Condition");
                // A row with empty condition text gets no record.
                if (ConditionCell == null || string.IsNullOrEmpty(ConditionCell.Text)) continue;

                string ObjectName = @"Cyroto.BO.LoginBO.dll";
                string MethodName = @"UpdateTreeAuth";
                // Unlike the catalog manager, this call passes the condition text before AuthName.
                Services.Agent.CallService(ObjectName, MethodName, 
                    AuthObjectFlag,
                    AuthObjectName,
                    SheetInfo.CatlogCode,
                    SheetInfo.ItemTypeFlag,
                    SheetInfo.ItemCode,
                    ConditionCell.Text,
                    AuthName);
            }
        }

        /// <summary>
        /// 授权名称
        /// </summary>
        public override string AuthName {
            get { return "BB4B6364-3E72-4fb0-AB0F-65D63EDB58AF"; }
        }
        #endregion
    }
    #endregion

    #region ColumnModuleAuthManager
    public class ColumnModuleAuthManager : AuthManager {
        public ColumnModuleAuthManager(AuthWizard Parent) : base(Parent) { }

        #region AuthManager 成员

        public override void InitAuthInfo(string AuthObjectFlag, string AuthObjectName,string ModuleIndex) {
            // Both columns are cleared before stored records are applied, so a column with no
            // record ends up unchecked in both.
            m_Parent.CancelChooseItems(m_Parent.ColumnSpread_Sheet1, "@Browse");
            m_Parent.CancelChooseItems(m_Parent.ColumnSpread_Sheet1, "@Edit");

            // Uses the module's tables, not its sheets as the row-condition manager does.
            List<TableInfo> Tables = m_Parent.GetModuleTables(ModuleIndex);
            List<string> TableNames = new List<string>();
            foreach (TableInfo item in Tables) {
                TableNames.Add(item.Name);
            }

            if (TableNames.Count > 0) {
                string ObjectName = @"Cyroto.BO.LoginBO.dll";
                string MethodName = @"GetTreeAuthRecords";
                DataTable Records = Services.Agent.CallService(ObjectName, MethodName, AuthObjectFlag, AuthObjectName, TableNames, AuthName) as DataTable;
                if (Records == null) throw new System.Exception("加载用户 “" + AuthObjectName + "” 的模块 ‘" + ModuleIndex + "’ 权限失败!");
                
                foreach (DataRow Record in Records.Rows) {
                    string LikeAs = Record["LikeAs"].ToString();
                    // The stored flags are compared as text: only "1" gives true, so "0", "True"
                    // or an empty value all give false.
                    bool CanSee = Convert.ToBoolean(Record["CanSee"].ToString() == "1" ? "True" : "False");
                    bool CanEdit = Convert.ToBoolean(Record["CanEdit"].ToString() == "1" ? "True" : "False");

                    // Each record sets the @Browse and @Edit cells of the row whose @Table_Column
                    // equals LikeAs; either cell may be missing and is then skipped.
                    Cell SelectCell = m_Parent.GetSpreadCell(m_Parent.ColumnSpread_Sheet1, "@Table_Column", LikeAs, "@Browse");
                    if (SelectCell != null) {
                        m_Parent.SetCellTag(SelectCell, CanSee);
                    }

                    SelectCell = m_Parent.GetSpreadCell(m_Parent.ColumnSpread_Sheet1, "@Table_Column", LikeAs, "@Edit");
                    if (SelectCell != null) {
                        m_Parent.SetCellTag(SelectCell, CanEdit);
                    }
                }
            }
        }

        public override void SaveAuthInfo(string AuthObjectFlag, string AuthObjectName,string ModuleIndex) {
            List<TableInfo> Tables = m_Parent.GetModuleTables(ModuleIndex);
            List<string> TableNames = new List<string>();
            foreach (TableInfo item in Tables) {
                TableNames.Add(item.Name);
            }

            if (TableNames.Count > 0) {
                string ObjectName = @"Cyroto.BO.LoginBO.dll";
                string MethodName = @"DeleteTreeAuth";
                Services.Agent.CallService(ObjectName, MethodName, AuthObjectFlag, AuthObjectName, TableNames,AuthName);
            }

            int ColIndex = m_Parent.GetSpreadColumnIndex(m_Parent.ColumnSpread_Sheet1, "@Table_Column");
            if (ColIndex == -1) throw new System.Exception("列标记 ‘@Table_Column’无效！");

            foreach (Row item in m_Parent.ColumnSpread_Sheet1.Rows) {
                Cell ItemCell = m_Parent.ColumnSpread_Sheet1.Cells[item.Index, ColIndex];
                if (ItemCell.Tag == null) continue;

                CellTagInfo SheetInfo = (CellTagInfo)ItemCell.Tag;

                // Both flags default to false, so a row that lacks one of the columns counts as
                // not selected there.
                bool selectBrowse = false;
                bool selectEdit = false;

                Cell SelectCell = m_Parent.GetSpreadCell(m_Parent.ColumnSpread_Sheet1, "@Table_Column", SheetInfo.ItemCode, "@Browse");
                if (SelectCell != null) {
                    selectBrowse = m_Parent.GetCellTag(SelectCell);
                }

                SelectCell = m_Parent.GetSpreadCell(m_Parent.ColumnSpread_Sheet1, "@Table_Column", SheetInfo.ItemCode, "@Edit");
                if (SelectCell != null) {
                    selectEdit = m_Parent.GetCellTag(SelectCell);
                }

                // A row with neither right is not stored at all; for example, browse checked and
                // edit unchecked writes edit "0" and browse "1".
                if (!selectBrowse && !selectEdit) {
                    continue;
                }

                string ObjectName = @"Cyroto.BO.LoginBO.dll";
                string MethodName = @"UpdateTreeAuth";
                // The argument order here is AuthName, then the edit flag, then the browse flag,
                // each sent as "1" or "0" through Convert.ToInt32 of the bool.
                Services.Agent.CallService(ObjectName, MethodName, 
                    AuthObjectFlag,
                    AuthObjectName,
                    SheetInfo.CatlogCode,
                    SheetInfo.ItemTypeFlag,
                    SheetInfo.ItemCode,
                    AuthName,
                    Convert.ToInt32(selectEdit).ToString(),
                    Convert.ToInt32(selectBrowse).ToString());
            }
        }

        /// <summary>
        /// 授权名称
        /// </summary>
        public override string AuthName {
            get { return "B1EA3B17-22B6-4E12-B0B3-32B2AECB756E"; }
        }
        #endregion
    }
    #endregion

    #region ModuleOrganizerManager
    /// <summary>
    /// Reads and writes the grouping of a module's entries in the wizard's ModuleListView; its
    /// records are stored with empty auth-object arguments and with AuthName placed before
    /// ModuleIndex.
    /// </summary>
    public class ModuleOrganizerManager {
        private AuthWizard m_Parent;
        public ModuleOrganizerManager(AuthWizard Parent) {
            m_Parent = Parent;
        }
        /// <summary>
        /// Appends one list item per stored record; the list view is not cleared here, so calling
        /// this twice adds the entries twice.
        /// </summary>
        public void InitAuthInfo(string ModuleIndex) {
            string ObjectName = @"Cyroto.BO.LoginBO.dll";
            string MethodName = @"GetTreeAuthRecords";
            DataTable Records = Services.Agent.CallService(ObjectName, MethodName, "", "", AuthName, ModuleIndex) as DataTable;
            if (Records == null) throw new System.Exception("加载模块 ‘" + ModuleIndex + "’ 的配置失败!");

            foreach (DataRow Record in Records.Rows) {
                string LikeAs = Record["LikeAs"].ToString();
                string TreeTager = Record["TreeTager"].ToString();
                string ModuleCatlog = Record["ModuleCatlog"].ToString();

                // The group is the second dot-separated part of ModuleCatlog: "M1.Reports" gives
                // "Reports", "M1.Reports.X" also gives "Reports", and a value without a dot gives
                // an empty group name.
                string[] Arr = ModuleCatlog.Split('.');
                string GroupName = "";
                if (Arr.Length > 1) {
                    GroupName = Arr[1];
                }

                ListViewGroup SelectGroup = null;
                // Groups are reused by name, so records that share a catalog land in one group.
                if (!m_Parent.ContainGroup(GroupName)) {
                    SelectGroup = new ListViewGroup(GroupName);
                    m_Parent.ModuleListView.Groups.Add(SelectGroup);
                } else {
                    SelectGroup = m_Parent.GetGroup(GroupName);
                }
                
                ListViewItem item = new ListViewItem(LikeAs);
                item.Group = SelectGroup;

                // The Tag keeps TreeTager so that SaveAuthInfo can write it back.
                item.Tag = TreeTager;
                
                m_Parent.ModuleListView.Items.Add(item);
            }

            m_Parent.InitListViewGroups(m_Parent.ModuleListView);
        }
        public void SaveAuthInfo(string ModuleIndex) {
            string ObjectName = @"Cyroto.BO.LoginBO.dll";
            string MethodName = @"DeleteTreeAuth";
            // Removes the module's stored layout, then writes every grouped item back with its
            // catalog rebuilt as ModuleIndex + "." + group header, which is the form that
            // InitAuthInfo splits.
            Services.Agent.CallService(ObjectName, MethodName, "", "", AuthName,ModuleIndex);

            foreach (ListViewGroup Group in m_Parent.ModuleListView.Groups) {
                // Only items that belong to a group are written; an item with no group is not
                // saved.
                foreach (ListViewItem item in Group.Items) {
                    ObjectName = @"Cyroto.BO.LoginBO.dll";
                    MethodName = @"UpdateTreeAuth";
                    Services.Agent.CallService(ObjectName, MethodName, 
                        "",
                        "",
                        ModuleIndex + "." + Group.Header,
                        item.Tag.ToString(),
                        item.Text,
                        AuthName);
                }
            }
        }

        public bool HaveModuleConfigration(string ModuleIndex) {
            string ObjectName = @"Cyroto.BO.LoginBO.dll";
            string MethodName = @"GetTreeAuthRecords";
            DataTable Records = Services.Agent.CallService(ObjectName, MethodName, "", "", AuthName, ModuleIndex) as DataTable;
            // True only when the service returns a table with at least one row; a null result
            // counts as no configuration.
            return (Records != null) && (Records.Rows.Count > 0);
        }

        /// <summary>
        /// 授权名称
        /// </summary>
        public string AuthName {
            get { return "288B44BB-1C83-44ba-9D6B-8325F006AC52"; }
        }
        
    }
    #endregion

    #region ModuleAuthorizerManager
    public class ModuleAuthorizerManager : AuthManager {
        public ModuleAuthorizerManager(AuthWizard Parent) : base(Parent) { }

        /// <summary>
        /// Builds the module sheet from records fetched under TreeName: one row per record, with
        /// the catalog in column 0 and LikeAs in column 1, and the catalog cells of consecutive
        /// equal rows merged.
        /// </summary>
        public void InitAuthStyle(string ModuleIndex,string TreeName) {
            string ObjectName = @"Cyroto.BO.LoginBO.dll";
            string MethodName = @"GetTreeAuthRecords";
            DataTable Ms = Services.Agent.CallService(ObjectName, MethodName, "", "", TreeName, ModuleIndex) as DataTable;
            if (Ms != null) {
                string OldModuleCatlog = "";
                int SpanCells = 0;
                // Records are sorted descending and each one is inserted at row 0, so the sheet
                // ends up in ascending catalog order with equal catalogs next to each other.
                Ms.DefaultView.Sort = "ModuleCatlog desc";
                foreach (DataRowView item in Ms.DefaultView) {
                    m_Parent.ModuleSpread_Sheet1.Rows.Add(0, 1);

                    string LikeAs = item["LikeAs"].ToString();
                    string TreeTager = item["TreeTager"].ToString();
                    string ModuleCatlog = item["ModuleCatlog"].ToString();
                    string[] Arr = ModuleCatlog.Split('.');
                    // Takes the second dot-separated part of ModuleCatlog as the catalog name
                    // shown.
                    string ModuleCatlogItem = Arr[1];

                    m_Parent.ModuleSpread_Sheet1.Cells[0, 0].Text = ModuleCatlogItem;
                    m_Parent.ModuleSpread_Sheet1.Cells[0, 1].Text = LikeAs;

                    // The tag carries what SaveAuthInfo needs later: the catalog, TreeTager and
                    // LikeAs.
                    CellTagInfo DetailInfo = new CellTagInfo();
                    DetailInfo.CatlogCode = ModuleCatlogItem;
                    DetailInfo.ItemTypeFlag = TreeTager;
                    DetailInfo.ItemCode = LikeAs;
                    m_Parent.ModuleSpread_Sheet1.Cells[0, 1].Tag = DetailInfo;

                    // When the catalog changes, the previous group sits in rows 1 to SpanCells
                    // beneath the new row, so it is spanned from row 1; for example, with B, B, A,
                    // after the two B rows SpanCells is 2, A arrives, the B rows get a two-row
                    // span, and counting restarts at 1.
                    if (OldModuleCatlog != ModuleCatlogItem) {
                        if (OldModuleCatlog != "") {
                            m_Parent.ModuleSpread_Sheet1.AddSpanCell(1, 0, SpanCells, 1);
                        }

                        SpanCells = 1;
                        OldModuleCatlog = ModuleCatlogItem;
                    } else {
                        ++SpanCells;
                    }
                }

                // The last group is left at the top of the sheet and is spanned from row 0; with
                // no records SpanCells stays 0 and no span is added.
                if (SpanCells > 0) {
                    m_Parent.ModuleSpread_Sheet1.AddSpanCell(0, 0, SpanCells, 1);
                }
            }
        }

        #region AuthManager 成员

        public override void InitAuthInfo(string AuthObjectFlag, string AuthObjectName, string ModuleIndex) {
            // All @ItemTag cells are cleared, then each stored LikeAs checks the row whose
            // @ModuleItem matches it.
            m_Parent.CancelChooseItems(m_Parent.ModuleSpread_Sheet1, "@ItemTag");

            string ObjectName = @"Cyroto.BO.LoginBO.dll";
            string MethodName = @"GetTreeAuthRecords";
            DataTable Records = Services.Agent.CallService(ObjectName, MethodName, AuthObjectFlag, AuthObjectName, AuthName, ModuleIndex) as DataTable;
            // Only a null result counts as a failure; the message names both the object and the
            // module.
            if (Records == null) throw new System.Exception("加载用户 “" + AuthObjectName + "” 的模块‘" + ModuleIndex + "’权限失败!");

            foreach (DataRow Record in Records.Rows) {
                string LikeAs = Record["LikeAs"].ToString();

                Cell SelectCell = m_Parent.GetSpreadCell(m_Parent.ModuleSpread_Sheet1, "@ModuleItem", LikeAs, "@ItemTag");
                if (SelectCell == null) continue;

                m_Parent.SetCellTag(SelectCell, true);
            }
        }

        public override void SaveAuthInfo(string AuthObjectFlag, string AuthObjectName, string ModuleIndex) {
            string ObjectName = @"Cyroto.BO.LoginBO.dll";
            string MethodName = @"DeleteTreeAuth";
            // Deletes this object's module rights for ModuleIndex before writing one record for
            // each checked row.
            Services.Agent.CallService(ObjectName, MethodName, AuthObjectFlag, AuthObjectName, AuthName, ModuleIndex);

            int ColIndex = m_Parent.GetSpreadColumnIndex(m_Parent.ModuleSpread_Sheet1, "@ModuleItem");
            if (ColIndex == -1) throw new System.Exception("列标记 ‘@ModuleItem’无效！");

            foreach (Row item in m_Parent.ModuleSpread_Sheet1.Rows) {
                Cell ItemCell = m_Parent.ModuleSpread_Sheet1.Cells[item.Index, ColIndex];
                if (ItemCell.Tag == null) continue;

                CellTagInfo ModuleInfo = (CellTagInfo)ItemCell.Tag;

                Cell SelectCell = m_Parent.GetSpreadCell(m_Parent.ModuleSpread_Sheet1, "@ModuleItem", ModuleInfo.ItemCode, "@ItemTag");

                if (SelectCell == null || !m_Parent.GetCellTag(SelectCell)) continue;

                ObjectName = @"Cyroto.BO.LoginBO.dll";
                MethodName = @"UpdateTreeAuth";
                // The catalog is sent with the ModuleIndex prefix put back, because the sheet tag
                // holds only the part after the dot; this matches the form that
                // ModuleOrganizerManager stores.
                Services.Agent.CallService(ObjectName, MethodName, 
                    AuthObjectFlag,
                    AuthObjectName,
                    ModuleIndex + "." + ModuleInfo.CatlogCode,
                    ModuleInfo.ItemTypeFlag,
                    ModuleInfo.ItemCode,
                    AuthName);
            }
        }

        /// <summary>
        /// 授权名称
        /// </summary>
        public override string AuthName {
            get { return "CE0C2283-B5C9-4909-BA0F-A19C147D78E8"; }
        }
        #endregion
    }
    #endregion
}

/*
 * Declares ICreateList, the contract for a tree-driven list. It ties a tree name and per-tag views
 * and tables to loading data for a tag or a tree node, binding it, and creating, saving and
 * deleting rows. It also declares PageNode, which groups a parent TreeNode with an ArrayList of
 * nodes and a list of C1FlexGrid nodes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using System.Data;
using Cyroto.Client.BizUIS;
using Cyroto.Client.BizUI;
using Cyroto.Common.Split;
using Cyroto.Bases.ClassBases;
using Cyroto.Interfaces;
using Cyroto.Client.BizUIS.Controls;
using Cyroto.Services;
using System.Collections;
using Cyroto.Auths.Runtime;
using Cyroto.Client.InputItems;

namespace Cyroto.Projects.Progress
{
    /// <summary>
    /// 创建列表
    /// </summary>
    public interface ICreateList
    {
        /// <summary>
        /// 当前树名
        /// </summary>
        String TreeName
        {
            get;
            set;
        }

        /// <summary>
        /// 标示列表和视图的关系
        /// </summary>
        Dictionary<String, Dictionary<String, Cyroto.Client.BizUIS.Controls.ColumViewStruct>> TagerView
        {
            // Each inner dictionary has the same type as CardDialogBasic.ColumnDictionary, so one
            // view can be passed directly to that dialog's ShowDialog overload.
            get;
            set;
        }

        /// <summary>
        /// 标示列表和表之间的关系
        /// </summary>
        Dictionary<String, String> TagerRelation
        {
            get;
            set;
        }

        /// <summary>
        /// 获取某个节点数据
        /// </summary>
        /// <param name="ViewTager"></param>
        /// <param name="Where"></param>
        /// <returns></returns>
        DataSet GetData(String ViewTager, String Where);
        /// <summary>
        /// 为某节点绑定数据
        /// </summary>
        /// <param name="ViewTager"></param>
        /// <param name="Value"></param>
        void BindData(String ViewTager, DataSet Value);

        /// <summary>
        /// 数据为自身
        /// </summary>
        /// <param name="Node"></param>
        /// <returns></returns>
        DataSet GetSelfData(TreeNode Node);
        /// <summary>
        /// 数据为子数据
        /// </summary>
        /// <param name="Node"></param>
        /// <returns></returns>
        DataSet GetSubData(TreeNode Node);

        /// <summary>
        /// 新建
        /// </summary>
        /// <returns></returns>
        DataRow New();

        /// <summary>
        /// 保存
        /// </summary>
        void Save();
        /// <summary>
        /// 删除
        /// </summary>
        void Delete();
        
    }
}


namespace Cyroto.Projects.Clients
{
    /// <summary>
    /// PageNode is a struct, so assigning it copies the three references; the copies then share the
    /// same ArrayList and List.
    /// </summary>
    public struct PageNode
    {

        public TreeNode ParentNode;
        /// <summary>
        /// 节点对应的Table（表）
        /// </summary>
        public ArrayList Nodes;
        /// <summary>
        /// 节点
        /// </summary>
        public List<C1.Win.C1FlexGrid.Node> TreeNodes;
        
    }
}

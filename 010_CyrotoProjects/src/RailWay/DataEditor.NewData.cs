/*
 * The before and after events of new data on the data editor: a handler is given the template's
 * ID and the values the new data is made from (a before handler sets Handled to stop it; an after
 * handler, to skip what follows).
 */
using Cyroto.Client.BizUIS;
using Cyroto.Interfaces;

namespace Cyroto.Projects.RailWay
{
    public partial class DataEditor
    {
        /// <summary>
        /// 新增数据前
        /// </summary>
        public event BeforeNew BeforeNewData;
        /// <summary>
        /// 新增数据后
        /// </summary>
        public event AfterNew AfterNewData;

        protected virtual void OnBeforeNewData(string ModelID, ValueItemArgs e)
        {
            if (BeforeNewData != null)
            {
                BeforeNewData(ModelID, e);
            }
        }

        protected virtual void OnAfterNewData(string ModelID, ValueItemArgs e)
        {
            if (AfterNewData != null)
            {
                AfterNewData(ModelID, e);
            }
        }
    }
}

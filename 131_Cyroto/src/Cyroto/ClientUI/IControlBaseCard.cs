using System.Windows.Forms;

namespace Cyroto.ClientUI
{
    /// <summary>
    /// 该接口用于指定IControlBase卡片的外观描述及主体控件
    /// </summary>
    interface IControlBaseCard
    {
        /// <summary>
        /// 获取或设置卡片内嵌的控件
        /// </summary>
        Control EmbedControlBase { get; set; }

        /// <summary>
        /// 获取或设置卡片的说明
        /// </summary>
        string Description { get; set; }

        /// <summary>
        /// 获取或设置卡片的key
        /// </summary>
        string Key { get; set; }
    }
}

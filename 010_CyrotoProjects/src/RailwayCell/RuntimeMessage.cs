/*
 * The request the sheet screens hand to the external data editor (railwaydataeditor.exe,
 * superactionapp.exe): what to do (TypeFlag: @OPEN, @OPENS, @NEW ...), its text (MsgStr: a data
 * ID, IDs joined by ';', or report values joined by "<,>"), the user's login context and, for a
 * new report, the serialized check conditions. It goes binary serialized, on the command line as
 * Base64 or through the editor window's SendMessage.
 */
using System;

namespace Cyroto.Projects.RailwayCell
{
    /// <summary>
    /// 运行时消息
    /// </summary>
    [Serializable]
    public class RuntimeMessage
    {
        public string TypeFlag;
        public string MsgStr;
        public Cyroto.Common.ContextCache.AppContext ClientConfig;
        public byte[] message;
    }
}

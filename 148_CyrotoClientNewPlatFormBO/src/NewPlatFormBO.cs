/*
 * The platform's own service for the start program: it reads and writes the list of setups
 * (PruductsInfo.xml) as XML and writes the messages the client logs.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Cyroto.Common.ContextCache;
using Cyroto.Data.DataBase;

namespace Cyroto.Client
{
    public class NewPlatFormBO
    {
        public NewPlatFormBO()
        {
        }

        /// <summary>
        /// 读取产品列表，文件不存在时为空列表
        /// </summary>
        public List<PruductInfo> LoadFromXml(string FileName)
        {
            if (!File.Exists(FileName))
            {
                return new List<PruductInfo>();
            }
            using (FileStream fs = File.OpenRead(FileName))
            {
                return (List<PruductInfo>)new XmlSerializer(typeof(List<PruductInfo>)).Deserialize(fs);
            }
        }
        /// <summary>
        /// 将产品列表保存为xml文件
        /// </summary>
        public void SaveAsXml(string FileName, List<PruductInfo> PruductsInfo)
        {
            using (FileStream fs = File.Create(FileName))
            {
                new XmlSerializer(typeof(List<PruductInfo>)).Serialize(fs, PruductsInfo);
            }
        }
        /// <summary>
        /// 记录客户端消息
        /// </summary>
        public int LogMessage(string Message)
        {
            Log.LogEvents(Message);
            return 1;
        }
    }
}

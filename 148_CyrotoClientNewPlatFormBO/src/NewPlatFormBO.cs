/*
 * The platform's own service for the start program: it reads and writes the list of setups
 * (PruductsInfo.xml) as XML, writes the messages the client logs, and gives the updater its list of
 * files (the XML the update service returns) and the files themselves piece by piece.
 */
using System;
using System.Collections.Generic;
using System.Data;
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
        /// 读取更新服务返回的 xml 文本：第一个表给出文件所在的目录（VALUE），第二个表是文件清单
        /// </summary>
        public DataSet GetAssblyInfo(string UpdateXmlInfo)
        {
            DataSet ds = new DataSet();
            ds.ReadXml(new StringReader(UpdateXmlInfo));
            return ds;
        }
        /// <summary>
        /// 目录 TopPath 下相对路径为 RelatePath 的文件的长度
        /// </summary>
        public long GetFileLenth(string TopPath, string RelatePath)
        {
            return new FileInfo(FilePath(TopPath, RelatePath)).Length;
        }
        /// <summary>
        /// 从文件的 StartPosition 处读取 Length 个字节
        /// </summary>
        public byte[] ReadFile(string TopPath, string RelatePath, long StartPosition, int Length)
        {
            using (FileStream fs = File.OpenRead(FilePath(TopPath, RelatePath)))
            {
                fs.Position = StartPosition;
                byte[] b = new byte[Math.Max(0, Math.Min(Length, fs.Length - StartPosition))];
                fs.Read(b, 0, b.Length);
                return b;
            }
        }
        private static string FilePath(string TopPath, string RelatePath)
        {
            return TopPath.TrimEnd('\\') + "\\" + RelatePath.TrimStart('\\');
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

/*
 * The news shown in the ticker of the main window's status bar, read from NewsList.xml in the start
 * folder: a list of NewsInfo (caption and web address) as XmlSerializer writes it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace FennoNex
{
    /// <summary>
    /// 一条消息
    /// </summary>
    public class NewsInfo
    {
        /// <summary>
        /// 标题
        /// </summary>
        public string Caption { get; set; }

        /// <summary>
        /// 链接地址
        /// </summary>
        public string NetworkAddress { get; set; }
    }

    /// <summary>
    /// 消息列表
    /// </summary>
    public static class NewsList
    {
        /// <summary>
        /// 从文件读取消息列表
        /// </summary>
        public static List<NewsInfo> LoadFromXml(string fileName)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(List<NewsInfo>));
            using (FileStream fs = File.OpenRead(fileName))
            {
                return (List<NewsInfo>)serializer.Deserialize(fs);
            }
        }
    }
}

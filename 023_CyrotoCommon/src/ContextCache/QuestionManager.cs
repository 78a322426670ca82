/*
 * Keeps one process-wide list of help-video questions and moves it to and from a small XML format.
 * Loading reads a HelperInfo root, then a Questions element whose Count attribute says how many
 * Question elements follow, then one attribute set per question. Saving writes the same shape, so
 * a saved file loads back. Lookups scan the list by QuestionID or VideoKey and return the first
 * match. All members are static, so every caller in the AppDomain shares the same list, and a load
 * replaces it for all of them.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;

namespace Cyroto.Common.ContextCache
{
    public class QuestionManager
    {
        /// <summary>
        /// The list starts empty, so lookups made before any load find nothing. LoadFromXml
        /// replaces this list with a new one instead of clearing it.
        /// </summary>
        private static  List<QuestionInfo> Questions = new List<QuestionInfo>();

        /// <summary>
        /// 从指定文件中读取全部问题。如果读取失败，忽略错误
        /// </summary>
        /// <param name="filename"></param>
        public static void LoadFromXml(string filename)
        {
            try
            {
                // A missing file counts as nothing to load and leaves the current list untouched.
                if (!File.Exists(filename))
                    return;
                // 打开文件流
                FileStream fs = new FileStream(filename, FileMode.Open);

                try
                {
                    // The outer catch swallows any exception from opening or parsing. Because the
                    // stream overload assigns a fresh list before reading items, a failure partway
                    // through leaves only the questions read so far.
                    LoadFromXml(fs);
                }
                finally
                {
                    // 关闭流
                    fs.Close();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 从指定数据流中读取全部问题。
        /// </summary>
        /// <param name="stream"></param>
        public static void LoadFromXml(Stream stream)
        {
            #region
            XmlTextReader xmlIn = new XmlTextReader(stream);
            // Setting XmlResolver to null stops the reader from fetching external resources, such
            // as DTDs, that the file references.
            xmlIn.XmlResolver = null;

            // tmp is the same reader object. Setting WhitespaceHandling.None removes whitespace
            // nodes, which MoveToNextElement relies on to land directly on the next element of an
            // indented file.
            XmlTextReader tmp = xmlIn;

            // 设置XmlDocument的空格处理规则
            tmp.WhitespaceHandling = WhitespaceHandling.None;

            // MoveToContent skips the XML declaration and lands on the root element, whose name
            // must be HelperInfo.
            xmlIn.MoveToContent();
            // 检查当前节点是不是请求的节点
            if (xmlIn.Name != "HelperInfo")
                throw new ArgumentException("LoadFromXml.InvalidXmlFormat");

            // 移至下一个元素
            MoveToNextElement(xmlIn);

            // 检查当前节点类型，必须为Questions
            if (xmlIn.Name != "Questions")
            {
                throw new ArgumentException("LoadFromXml.InvalidXmlFormat");
            }

            // 读取数量属性，并初始化列表
            int questionCount = Convert.ToInt32(xmlIn.GetAttribute("Count"));
            // Convert.ToInt32 of a missing attribute (null) gives 0, so a Questions element
            // without Count loads an empty list, while non-numeric text throws FormatException.
            // The count also sets the list's initial capacity.
            Questions = new List<QuestionInfo>(questionCount);

            // 移至下一个元素
            for (int i = 0; i < questionCount; i++)
            {
                // Exactly Count elements are read. Extra Question elements after them are ignored,
                // and too few makes the reader reach end of file, where the name is empty, so the
                // check below throws.
                MoveToNextElement(xmlIn);
                // 检查当前节点类型，必须为Question
                if (xmlIn.Name != "Question")
                {
                    throw new ArgumentException("LoadFromXml.InvalidXmlFormat");
                }

                QuestionInfo program = new QuestionInfo();

                // 读取问题标识属性
                program.QuestionID = xmlIn.GetAttribute("QuestionID");
                // Convert.ToBoolean gives false for a missing attribute and accepts True or False
                // in any letter case, which matches what SaveAsXml writes; any other text throws
                // FormatException.
                program.PrevShowTag = Convert.ToBoolean(xmlIn.GetAttribute("PrevShowTag"));
                // 读取视频路径属性
                program.VideoPath = xmlIn.GetAttribute("VideoPath");
                // 读取视频Key属性
                program.VideoKey = xmlIn.GetAttribute("VideoKey");
                // 存储问题
                QuestionManager.Questions.Add(program);

            }
            // 关闭Xml读取器
            xmlIn.Close();
            #endregion
        }
        /// <summary>
        /// 使控制沿XmlTextReader移动到下一个元素
        /// </summary>
        /// <param name="xmlIn"></param>
        private static void MoveToNextElement(XmlTextReader xmlIn)
        {
            // 移动到下一个元素
            xmlIn.Read();
            // 如果读取器在一个EndElement节点处，则继续移动读取器
            while (xmlIn.NodeType == XmlNodeType.EndElement)
                xmlIn.Read();
        }

        /// <summary>
        /// 按照指定名称和指定的编码格式写入XML文件
        /// </summary>
        /// <param name="filename">文件名</param>
        public static void SaveAsXml(string filename)
        {
            // UTF-16 (Encoding.Unicode) is the encoding used when none is given.
            SaveAsXml(filename, Encoding.Unicode);
        }

        /// <summary>
        /// 按照指定名称和指定的编码格式写入XML文件
        /// </summary>
        /// <param name="filename">文件名</param>
        /// <param name="encoding">编码格式</param>
        public static void SaveAsXml(string filename, Encoding encoding)
        {
            // 写文件流
            FileStream fs = new FileStream(filename, FileMode.Create);

            try
            {
                // FileMode.Create truncates an existing file before writing. Unlike loading, any
                // error here propagates to the caller, and the finally block only makes sure the
                // file handle is released.
                SaveAsXml(fs, encoding);
            }
            finally
            {
                fs.Close();
            }
        }

        /// <summary>
        /// 按照指定名称和指定的编码格式写入XML文件
        /// </summary>
        /// <param name="stream">数据流</param>
        /// <param name="encoding">编码格式</param>
        public static void SaveAsXml(Stream stream, Encoding encoding)
        {
            XmlTextWriter xmlOut = new XmlTextWriter(stream, encoding);

            // 设置阅读格式
            xmlOut.Formatting = Formatting.Indented;

            // 写入XML头
            xmlOut.WriteStartDocument();

            // 写入节点HelperInfo
            xmlOut.WriteStartElement("HelperInfo");
            // 写入Questions节点
            xmlOut.WriteStartElement("Questions");
            // Count is written before the items so the loader can size its list and knows how many
            // Question elements to read. It always equals the number written; for example, three
            // questions give Count 3.
            xmlOut.WriteAttributeString("Count", QuestionManager.Questions.Count.ToString());

            // 遍历列表将各个所需项写入节点
            foreach (QuestionInfo program in QuestionManager.Questions)
            {
                // 写入节点Question
                xmlOut.WriteStartElement("Question");
                // 写入属性QuestionID
                xmlOut.WriteAttributeString("QuestionID", program.QuestionID);

                // bool.ToString writes True or False, which Convert.ToBoolean reads back on load.
                xmlOut.WriteAttributeString("PrevShowTag", program.PrevShowTag.ToString());
                // 写入属性VideoPath

                xmlOut.WriteAttributeString("VideoPath", program.VideoPath);
                // 写入属性VideoKey
                xmlOut.WriteAttributeString("VideoKey", program.VideoKey);
                // 写入节点Question结束标签
                xmlOut.WriteEndElement();
            }

            // 写入节点Questions结束标签
            xmlOut.WriteEndElement();
            // 写入节点HelperInfo结束标签
            xmlOut.WriteEndElement();

            // 写入XML结束标签
            xmlOut.WriteEndDocument();

            // 关闭XML写入器
            xmlOut.Close();
        }
        /// <summary>
        /// 按ID查找问题
        /// </summary>
        /// <param name="ID">问题ID</param>
        /// <returns></returns>
        public static bool FindQuestionByID(string ID)
        {
            // A linear scan that uses ordinal, case-sensitive string equality, so a null ID
            // matches a question whose QuestionID is null. The scan stops at the first hit, so
            // duplicate IDs do not change the result.
            bool flag = false;
            foreach (QuestionInfo Quest in Questions)
            {
                if (Quest.QuestionID == ID)
                {
                    flag = true;
                    break;
                }
            }
            return flag;
        }

        /// <summary>
        /// 按Key查找问题
        /// </summary>
        /// <param name="Key">视频Key</param>
        /// <returns></returns>
        public static bool FindQuestionByKey(string Key)
        {
            // The same scan as FindQuestionByID, applied to VideoKey.
            bool flag = false;
            foreach (QuestionInfo Quest in Questions)
            {
                if (Quest.VideoKey == Key)
                {
                    flag = true;
                    break;
                }
            }
            return flag;
        }

        /// <summary>
        /// 按ID查找问题实体对象
        /// </summary>
        /// <param name="ID">问题ID</param>
        /// <returns></returns>
        public static QuestionInfo GetQuestionByID(string ID)
        {
           // Returns the first question with that ID in list order, which for a loaded list is
           // file order, or null when none matches, so callers must check for null.
           QuestionInfo NewQuestionInfo=null;
            foreach (QuestionInfo Quest in Questions)
            {
                if (Quest.QuestionID == ID)
                {
                    NewQuestionInfo = Quest;
                    break;
                }
            }
            return NewQuestionInfo;
        }

        /// <summary>
        /// 按Key查找问题实体
        /// </summary>
        /// <param name="Key">视频Key</param>
        /// <returns></returns>
        public static QuestionInfo GetQuestionByKey(string Key)
        {
           // A key lookup with the same first-match and null rules as GetQuestionByID.
           QuestionInfo NewQuestionInfo=null;
            foreach (QuestionInfo Quest in Questions)
            {
                if (Quest.VideoKey == Key)
                {
                    NewQuestionInfo = Quest;
                    break;
                }
            }
            return NewQuestionInfo;
        }

    }
}

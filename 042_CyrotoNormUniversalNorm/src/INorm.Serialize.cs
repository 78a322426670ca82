namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// 对象序列化更迟接口，将对象转换成字符串，加快存取速度
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public interface IXMLGenerator<T>
    {
        /// <summary>
        /// 写入XML
        /// </summary>
        /// <returns></returns>
        string WriteXML();

        /// <summary>
        /// 读取XML内容
        /// </summary>
        /// <param name="Xml"></param>
        /// <returns></returns>
        T ReadXML(string Xml);
    }
}

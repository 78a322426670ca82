/*
 * Holds a sort category record of id, description and code. It is filled through either
 * constructor or the setters, and is marked Serializable.
 */
using System;

namespace QuasaLix.Model
{
    /// <summary>
    /// 栏目地址信息:ID, DESCRIPTION:描述 CODE:限于小于8 
    /// </summary>
    [Serializable]
    public class SortInfo
    {
        /// <summary>
        /// All three fields start null, so a parameterless instance returns null from every
        /// property until set. Values are stored as given, with no length check on the code.
        /// </summary>
        string Id=null;
        string DESCRIPTION=null;
        string CODE=null;

        public SortInfo()
        { }
        public SortInfo(string id, string description, string code)
        {
            this.Id = id;
            this.DESCRIPTION = description;
            this.CODE = code;
        }

        public string ID
        {
            set { Id = value; }
            get { return Id; }
        }
        public string Description
        {
            set { DESCRIPTION = value; }
            get { return DESCRIPTION; }
        }
        public string Code
        {
            set { CODE = value; }
            get { return CODE; }
        }

    }
}

/*
 * Returns the text of a node, in the tree cached for this formula's GUID, that matches the single
 * argument as a key. The key is first converted as a literal and, if that throws, read from the
 * referenced cell. The TreeNode cached under GUID plus "_TREENODE" is then searched by
 * BizCommon.GetNodeText. Any failure, or a missing cached tree, yields an empty string.
 */
using Cyroto.Common.ContextCache;
using FarPoint.CalcEngine;

namespace Cyroto.Client
{
    /// <summary>
    ///   取运行时选中的TreeNode的Text值。
    ///   RECORDINPUT 通过选择CODE获取NAME时，按SQL取了多余字段，这个函数是为了解决这个问题。
    ///  该函数为内部特定函数。
    ///  参数 @CODE
    /// </summary>
    public class GetRunTimeNodeText : DnsFormular
    {
        public GetRunTimeNodeText()
            : base()
        {
        }

        public override string Name
        {
            get
            {
                return "GetRunTimeNodeText";
            }
        }

        /// <summary>
        /// MinArgs and MaxArgs are both 1, so exactly one argument is accepted.
        /// </summary>
        public override int MaxArgs
        {
            get
            {
                return 1;
            }
        }

        public override int MinArgs
        {
            get
            {
                return 1;
            }
        }

        public override object Evaluate(object[] args)
        {
            string nodeText = "";

            try
            {
                string key = ""; 
                try 
                { 
                     key = CalcConvert.ToString(args[0]);
                }
                catch
                {
                    //检查是否公式
                    try
                    {
                        FarPoint.CalcEngine.CalcReference currentref = (FarPoint.CalcEngine.CalcReference)args[0];
                        // An empty cell makes ToString throw on null; that exception is swallowed
                        // and the key stays empty.
                        key = currentref.GetValue(currentref.Row, currentref.Column).ToString();
                    }
                    catch
                    {
                    }
                }

                // The as cast gives null when the cache entry is missing or of another type, which
                // skips the node lookup.
                System.Windows.Forms.TreeNode tn = Cyroto.Common.ContextCache.Cache.CustomCache[GUID + "_TREENODE"] as System.Windows.Forms.TreeNode;

                if (tn != null)
                {
                    nodeText = BizCommon.GetNodeText(tn, key);
                }
            }
            catch
            {
            }

            return nodeText;

        }
    }
}

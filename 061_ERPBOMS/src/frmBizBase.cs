/*
 * Opens another form by name: Start takes a type name from its first argument, creates that type
 * from this assembly by reflection, calls its Start(object[]) with an empty array and then closes
 * itself. Null or empty arguments do nothing.
 */
using System;
using System.Reflection;

using Cyroto.Auths;
using Cyroto.Client.BizUI;
using Cyroto.Client.BizUI.UIBase;
using Cyroto.Common.BizCommon;
using Cyroto.Common.ContextCache;

namespace ERPBOMS
{
    class frmBizBase : FormBase
    {
        public frmBizBase()
        {
            GUID = "E85F1B02-3445-4286-87EA-5C1343DEE9A8";
        }
        /// <summary>
        /// 内容进入
        /// </summary>
        /// <param name="args"></param>
        public override void  Start(object[] args)
        {
            if (args == null)
            {
                return;
            }

            if (args.Length == 0)
            {
                return;
            }
            string FormName = args[0].ToString();

            Assembly asm = this.GetType().Assembly;
            if (ClientLoginInfos.ClientLoginInfo.UserRoleType == 0)
            {
            }
            // FormName must be the namespace-qualified name of a type in this assembly with a
            // parameterless constructor and a public Start(object[]); otherwise the lookup returns
            // null and the call below throws.
            Type t = asm.GetType(FormName);
            object o = asm.CreateInstance(FormName);
            t.GetMethod("Start", new Type[] { typeof(object[]) }).Invoke(o, new object[] { new object[] { } });
            this.Close();
        }     
    }
}

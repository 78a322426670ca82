/*
 * Launches another form by class name. Start takes the first argument as a namespace-qualified
 * type name and creates that type from this form's assembly through its parameterless constructor.
 * It then calls the new object's public Start(object[]) with an empty array and closes the
 * launcher.
 */
using System.Windows.Forms;
using Cyroto.Client.BizUI.UIBase;
using Cyroto.Common.ContextCache;
using Cyroto.Services;

namespace CALVOZA
{
    public class BIZBOMS : FormBase
    {
        #region                   构造函数
        /// <summary>
        /// 构造函数
        /// </summary> 
        public BIZBOMS()
        {
            this.GUID = "E85F1B02-3445-4286-87EA-5C1343DEE9A7";
        }
        #endregion
        #region 窗体加载，载入初始数据
        /// <summary>
        /// 按照类型执行
        /// </summary>
        /// <param name="args"></param>
        public override void Start(object[] args)
        {
            if (args == null)
            {

            }
            else
            {
                // An empty argument array returns without opening anything or closing the
                // launcher.
                if (args.Length == 0)
                {
                    return;
                }

                string classType = args[0].ToString();
                System.Reflection.Assembly assembly1 = this.GetType().Assembly;
                if (Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.UserRoleType == 0)
                {
                }

                // For example CALVOZA.JH resolves to JH, while a bare name such as JH is not found
                // by Assembly.GetType.
                System.Type type = assembly1.GetType(classType);
                object ass = assembly1.CreateInstance(classType);

                System.Type myType = type;
                System.Reflection.MethodInfo myMethod=myType.GetMethod("Start", new System.Type[] { typeof(object[]) });
                myMethod.Invoke(ass, new object[] { new object[0] });
                this.Close();
            }
        }
        #endregion 窗体加载，载入初始数据
    }
}

/*
 * Both methods forward their arguments, packed in an object array, to a same-named method of one
 * service assembly through Agent.CallService. GetMessage returns the reply as text, while
 * LogBizException parses the reply as an integer and reports success only when it equals 1.
 */
using Cyroto.Services;
namespace Exceptions
{
    public class  BizException
    {
        public BizException() { }
        /// <summary>
        /// 得到异常并返回结果
        /// </summary>
        public string GetMessage(string TypeCode)
        { 
            string fileName = "Cyroto.BO.LoginBO.dll";
            string methodName = "GetMessage";
            return Agent.CallService(fileName, methodName, new object[] { TypeCode }).ToString();
        }
        /// <summary>
        /// 异常转存数据库
        /// </summary>
        /// <param name="TypeCode">异常类型代码</param>
        /// <param name="Message">异常信息</param>
        /// <returns>1转存成功</returns>
        public bool LogBizException(string TypeCode,string Message)
        {
            string fileName = "Cyroto.BO.LoginBO.dll";
            string methodName = "LogBizException";
            object p = Agent.CallService(fileName, methodName, new object[] { TypeCode, Message });
            // A reply that is not integer text makes int.Parse throw instead of returning false.
            int resultstr = int.Parse(p.ToString());
            bool result = false;
            // Any other value, such as 0, leaves false.
            if (resultstr == 1)
            {
                result = true;
            }
            return result;
        }
    }
}

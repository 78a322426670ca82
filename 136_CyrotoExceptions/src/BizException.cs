/*
 * Both static methods pass a type code to the LoginBO service through Agent.CallService and turn
 * its reply into text or a success flag.
 */
using System;

using Cyroto.Services;

namespace Cyroto.Exceptions
{
    public class BizException
    {
        public BizException()
        {
        }

        public static string GetMessage(string TypeCode)
        {
            string sMessage = (Agent.CallService("Cyroto.BO.LoginBO.dll", "GetMessage", TypeCode)).ToString();

            return sMessage;
        }

        public static bool LogBizException(string TypeCode, string Message)
        {
            // int.Parse throws a FormatException if the reply's text is not an integer.
            int iReturnValue = int.Parse((Agent.CallService("Cyroto.BO.LoginBO.dll", "LogBizException", TypeCode, Message)).ToString());
            bool bReturnValue = false;

            // Only a reply of exactly 1 counts as success; 0 or any other number gives false.
            if (iReturnValue == 1)
            {
                bReturnValue = true;
            }

            return bReturnValue;
        }
    }
}

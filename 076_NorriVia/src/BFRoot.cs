/*
 * The root of the server's business layer: runs a message on the BO assembly it names, loaded
 * by name from the server's program folder (bin). The method is looked up by name on the
 * assembly's public classes and invoked with the message's parameters.
 */
using System;
using System.IO;
using System.Reflection;

namespace NorriVia
{
    public class BFRoot
    {
        /// <summary>
        /// 执行消息中的方法，返回其结果
        /// </summary>
        public static object ExcuteMessage(CompositeType Data)
        {
            Assembly ab = Assembly.Load(Path.GetFileNameWithoutExtension(Data.AssemblyName));
            BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;
            foreach (Type t in ab.GetExportedTypes())
            {
                if (!t.IsClass || t.IsAbstract || t.GetMember(Data.MethodName, MemberTypes.Method, flags).Length == 0)
                {
                    continue;
                }
                try
                {
                    return t.InvokeMember(Data.MethodName, BindingFlags.InvokeMethod | flags, null, Activator.CreateInstance(t), Data.Parameters ?? new object[0]);
                }
                catch (TargetInvocationException ex)
                {
                    throw ex.InnerException;
                }
            }
            throw new MissingMethodException(Data.AssemblyName, Data.MethodName);
        }
    }
}

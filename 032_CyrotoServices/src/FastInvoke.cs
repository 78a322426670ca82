/*
 * Calls a method found by reflection through a compiled delegate instead of MethodInfo.Invoke:
 * GetMethodInvoker builds, once per method, a handler that takes the target and the arguments as
 * an object array and returns the result (null for a void method).
 */
using System.Linq.Expressions;
using System.Reflection;

namespace Cyroto.Services
{
    public class FastInvoke
    {
        public delegate object FastInvokeHandler(object target, object[] paramters);

        public static FastInvokeHandler GetMethodInvoker(MethodInfo methodInfo)
        {
            ParameterExpression target = Expression.Parameter(typeof(object), "target");
            ParameterExpression paramters = Expression.Parameter(typeof(object[]), "paramters");
            ParameterInfo[] ps = methodInfo.GetParameters();
            Expression[] args = new Expression[ps.Length];
            for (int i = 0; i < ps.Length; i++)
            {
                args[i] = Expression.Convert(Expression.ArrayIndex(paramters, Expression.Constant(i)), ps[i].ParameterType);
            }
            Expression instance = methodInfo.IsStatic ? null : Expression.Convert(target, methodInfo.DeclaringType);
            Expression call = Expression.Call(instance, methodInfo, args);
            Expression body = methodInfo.ReturnType == typeof(void)
                ? (Expression)Expression.Block(call, Expression.Constant(null))
                : Expression.Convert(call, typeof(object));
            return Expression.Lambda<FastInvokeHandler>(body, target, paramters).Compile();
        }
    }
}

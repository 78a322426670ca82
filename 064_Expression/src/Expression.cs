/*
 * Wraps a caller-supplied rule in the body of a static method Eval(DataRow dr) of a generated
 * Calculator class. It compiles that source in memory with the C# CodeDom provider, then uses
 * reflection to run Eval once for every row of the given DataTable. The result is either the
 * compiler errors as text or "1".
 */
using System;
using System.Data;
using System.CodeDom.Compiler;
using Microsoft.CSharp;
using System.Reflection;
using System.Text;

namespace Expression
{
	    /// <summary> 
        /// 调用C#.NET动态编译类,依据不同的表达式循环计算出DataTable数据集中的指定列中的值
        /// </summary> 
        /// <param name="dt">DataTable</param> 
        /// <param name="sRule">需要循环处理表达式</param> 
        /// <returns>string</returns> 
        /// <summary>
        /// 代码的主体格式
        /// using System;
        /// using System.Data;
        /// class Calculator
        /// {
        /// 	public static void Eval(DataRow  dr)
        ///     {
        ///       2170=5758*0.5;  //此行是验证条件,需要循环处理表达式
        /// 
        /// }
        /// </summary>
	public class Expression
	{
        #region 调用C#.NET动态编译类
		public string Calculate(DataTable dt,string sRule)
		{
			//声明一个C#编译器
			CodeDomProvider objCodeCompiler=new CSharpCodeProvider();
			//声明参数类型
			System.CodeDom.Compiler.CompilerParameters  objCompilerParameters=new CompilerParameters();
			//声明方法类型
			MethodInfo mi;
			//用于存放源代码
			StringBuilder sb=new StringBuilder();
			//编写源代码,名称引入
			sb.AppendLine("using System;");
			sb.AppendLine("using System.Data;");
			sb.AppendLine("");
			//主体
			sb.AppendLine("class Calculator");
			sb.AppendLine("{");
			sb.AppendLine("public static void Eval(DataRow  dr)");
			sb.AppendLine("{");
			// sRule goes in as-is, so it must be complete C# statements that can reach the current
			// row only through dr.
			sb.AppendLine(sRule);
			sb.AppendLine("}");
			sb.AppendLine("}");
			//判断程序集以.dll为后缀,引入System.dll、System.Data.dll
			objCompilerParameters.ReferencedAssemblies.Add("System.dll");
			// These are the only referenced assemblies, so the rule can use only types from
			// System.dll and System.Data.dll.
			objCompilerParameters.ReferencedAssemblies.Add("System.Data.dll");
			//不创建执行文件
			objCompilerParameters.GenerateExecutable=false;
			//不保存成文件,就放在内存中
			objCompilerParameters.GenerateInMemory=true;
			//开始编译
			CompilerResults cr=objCodeCompiler.CompileAssemblyFromSource(objCompilerParameters,sb.ToString());
			//错误信息
			string sErrors="";
			if(cr.Errors.Count>0) //发生错误
			{
                for (int i = 0; i < cr.Errors.Count; i++)
				{
					// Each error is written as "index: text,". For example, two errors give "0:
					// …,1: …," with the trailing comma kept.
					sErrors=sErrors+i+": "+cr.Errors[i].ToString()+",";
				}
				return sErrors;
			}
			else //没有发生错误,通过反射调用程序
			{
				Assembly objAssembly=cr.CompiledAssembly;
				//动态调用Calculator类中的Eval方法,传递参数是dr
				//Type类型-代表类型声明--类、数组、枚举、接口和值类型
				 Type objType=objAssembly.GetType("Calculator");
				
				//MethodInfo类型-有关类型方法的信息
				mi=objType.GetMethod("Eval",BindingFlags.Public|BindingFlags.Static);
				// Rows run in table order, and changes made through dr land in dt. An empty table
				// still returns "1". If the rule throws, reflection wraps the exception in a
				// TargetInvocationException and the remaining rows are not run.
				foreach(DataRow dr in dt.Rows)
				{
					//参数在后面必须以数组的形式存在
					object[] aoHello=new object[1];
					aoHello[0]=dr;
					
					//调用方法,后面接的是参数
					//后面参数必须以数组的形式存在---参数个数可变
					mi.Invoke(null,aoHello);
				}
				// "1" is the success marker that callers must tell apart from an error string.
				return "1";
			}
		}
        #endregion
	}
}

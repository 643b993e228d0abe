/*
 * Calls properties and methods by name through Type.InvokeMember, for objects whose members are
 * known only at run time, such as late-bound COM objects. Each helper returns what the invoked
 * member returns.
 */
using System.Reflection;

namespace TestSysE
{
	/// <summary>
	/// COM オブジェクトを遅延バインディングで操作する。各メソッドは呼び出しの結果を返す。
	/// </summary>
	public class ComHelper
	{
		public static object GetProperty(object obj, string name)
		{
			return obj.GetType().InvokeMember(name, BindingFlags.GetProperty, null, obj, null);
		}

		public static object SetProperty1(object obj, string name, object value)
		{
			return obj.GetType().InvokeMember(name, BindingFlags.SetProperty, null, obj, new object[] { value });
		}

		public static object ExecMethod(object obj, string name)
		{
			return ExecMethod(obj, name, null);
		}

		public static object ExecMethod(object obj, string name, object[] args)
		{
			// A null args calls the member with no arguments, which is what ExecMethod(obj, name)
			// relies on.
			return obj.GetType().InvokeMember(name, BindingFlags.InvokeMethod, null, obj, args);
		}

		public static object ExecMethod1(object obj, string name, object arg)
		{
			return ExecMethod(obj, name, new object[] { arg });
		}
	}
}

// Stand-in for the UnityScript runtime helpers (Boo.Lang.Runtime.RuntimeServices and
// UnityScript.Lang.UnityRuntimeServices) that scripts compiled from UnityScript call: string
// joining, value equality, unboxing, and member access and calls by name, through reflection.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition (string lhs, string rhs) => lhs + rhs;

		public static bool EqualityOperator (object lhs, object rhs) => Equals(lhs, rhs);

		public static bool ToBool (object value) => value is bool b ? b : value != null;

		public static int UnboxInt32 (object value) => Convert.ToInt32(value);

		public static float UnboxSingle (object value) => Convert.ToSingle(value);

		/// <summary>
		/// Sets the public field or property of that name, static ones included, converting the
		/// value to its type.
		/// </summary>
		public static object SetProperty (object target, string name, object value)
		{
			MemberInfo member = Member(target, name);
			if (member is FieldInfo field)
				field.SetValue(target, Engine.As(value, field.FieldType));
			else
				((PropertyInfo)member).SetValue(target, Engine.As(value, ((PropertyInfo)member).PropertyType));
			return value;
		}

		internal static MemberInfo Member (object target, string name) =>
			target.GetType().GetMember(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static).FirstOrDefault()
			?? throw new MissingMemberException(target.GetType().Name, name);
	}
}

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		public static object GetProperty (object target, string name)
		{
			MemberInfo member = Boo.Lang.Runtime.RuntimeServices.Member(target, name);
			return member is FieldInfo field ? field.GetValue(target) : ((PropertyInfo)member).GetValue(target);
		}

		/// <summary>
		/// Calls the named method; an IEnumerator that it returns on a script starts as a coroutine.
		/// </summary>
		public static object Invoke (object target, string name, object[] args, Type scriptBaseType)
		{
			object result = target.GetType().GetMethods().First(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(target, args);
			if (result is IEnumerator routine && scriptBaseType.IsInstanceOfType(target))
				return ((MonoBehaviour)target).StartCoroutine(routine);
			return result;
		}
	}
}

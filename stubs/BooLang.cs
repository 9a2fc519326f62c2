// Stand-in for Boo.Lang (the runtime of code converted from Boo and UnityScript): RuntimeServices, real late binding
// by reflection that reaches public and non-public instance members, with the numeric conversions and operators
// the converted code asks for; List, Hash and DuckTypedAttribute.
using System;
using System.Collections;
using System.Reflection;

namespace Boo.Lang
{
	public class List : ArrayList { }
	public class Hash : Hashtable { }
	public sealed class DuckTypedAttribute : Attribute { }
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;

		static MemberInfo Member(Type type, string name)
		{
			for (Type t = type; t != null; t = t.BaseType)
			{
				PropertyInfo p = t.GetProperty(name, Members | BindingFlags.DeclaredOnly);
				if (p != null && p.GetIndexParameters().Length == 0) return p;
				FieldInfo f = t.GetField(name, Members | BindingFlags.DeclaredOnly);
				if (f != null) return f;
			}
			throw new MissingMemberException(type.Name, name);
		}

		public static object GetProperty(object target, string name)
		{
			MemberInfo m = Member(target.GetType(), name);
			return m is PropertyInfo ? ((PropertyInfo)m).GetValue(target, null) : ((FieldInfo)m).GetValue(target);
		}

		public static object SetProperty(object target, string name, object value)
		{
			MemberInfo m = Member(target.GetType(), name);
			if (m is PropertyInfo) ((PropertyInfo)m).SetValue(target, Coerce(value, ((PropertyInfo)m).PropertyType), null);
			else ((FieldInfo)m).SetValue(target, Coerce(value, ((FieldInfo)m).FieldType));
			return value;
		}

		// The method of that name and count whose parameters take the arguments (else the first of that name and count),
		// from the most derived class up.
		public static object Invoke(object target, string name, object[] args)
		{
			MethodInfo chosen = null;
			bool fitted = false;
			for (Type t = target.GetType(); t != null && !fitted; t = t.BaseType)
				foreach (MethodInfo method in t.GetMethods(Members | BindingFlags.DeclaredOnly))
				{
					ParameterInfo[] parameters = method.GetParameters();
					if (method.Name != name || parameters.Length != args.Length || method.IsGenericMethodDefinition) continue;
					if (Array.TrueForAll(parameters, p => args[p.Position] == null || Fits(args[p.Position], p.ParameterType))) { chosen = method; fitted = true; break; }
					if (chosen == null) chosen = method;
				}
			if (chosen == null) throw new MissingMethodException(target.GetType().Name, name);
			ParameterInfo[] types = chosen.GetParameters();
			object[] values = new object[args.Length];
			for (int i = 0; i < args.Length; i++) values[i] = Coerce(args[i], types[i].ParameterType);
			try { return chosen.Invoke(target, values); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
		}

		public static object GetSlice(object target, string name, object[] args)
		{
			object list = name == string.Empty ? target : GetProperty(target, name);
			if (list is Array) return ((Array)list).GetValue(UnboxInt32(args[0]));
			if (list is IList) return ((IList)list)[UnboxInt32(args[0])];
			return list.GetType().GetProperty("Item").GetValue(list, args);
		}

		public static object SetSlice(object target, string name, object[] args)
		{
			object list = name == string.Empty ? target : GetProperty(target, name);
			object value = args[args.Length - 1];
			if (list is Array) ((Array)list).SetValue(Coerce(value, list.GetType().GetElementType()), UnboxInt32(args[0]));
			else ((IList)list)[UnboxInt32(args[0])] = value;
			return value;
		}

		static bool IsNumber(object o) { return o is int || o is float || o is double || o is long || o is short || o is byte || o is uint; }

		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (lhs is UnityEngine.Object || rhs is UnityEngine.Object) return (lhs as UnityEngine.Object) == (rhs as UnityEngine.Object) && (lhs == null || lhs is UnityEngine.Object) && (rhs == null || rhs is UnityEngine.Object);
			if (lhs == null || rhs == null) return lhs == rhs;
			if (IsNumber(lhs) && IsNumber(rhs)) return Convert.ToDouble(lhs) == Convert.ToDouble(rhs);
			return lhs.Equals(rhs);
		}

		public static object InvokeBinaryOperator(string operatorName, object lhs, object rhs)
		{
			if (IsNumber(lhs) && IsNumber(rhs))
			{
				double a = Convert.ToDouble(lhs), b = Convert.ToDouble(rhs);
				switch (operatorName)
				{
					case "op_LessThan": return a < b;
					case "op_LessThanOrEqual": return a <= b;
					case "op_GreaterThan": return a > b;
					case "op_GreaterThanOrEqual": return a >= b;
				}
				bool integral = lhs is int && rhs is int;
				double r = operatorName == "op_Addition" ? a + b : operatorName == "op_Subtraction" ? a - b : operatorName == "op_Multiply" ? a * b
					: operatorName == "op_Division" ? (integral ? Math.Truncate(a / b) : a / b) : operatorName == "op_Modulus" ? a % b : double.NaN;
				if (double.IsNaN(r) && operatorName != "op_Division") throw new MissingMethodException("Number", operatorName);
				if (integral) return (int)r;
				if (lhs is double || rhs is double) return r;
				return (float)r;
			}
			if (operatorName == "op_Addition" && (lhs is string || rhs is string)) return string.Concat(lhs, rhs);
			foreach (Type type in new[] { lhs.GetType(), rhs.GetType() })
				foreach (MethodInfo method in type.GetMethods(BindingFlags.Static | BindingFlags.Public))
				{
					ParameterInfo[] p = method.GetParameters();
					if (method.Name != operatorName || p.Length != 2) continue;
					if (!Fits(lhs, p[0].ParameterType) || !Fits(rhs, p[1].ParameterType)) continue;
					return method.Invoke(null, new[] { Coerce(lhs, p[0].ParameterType), Coerce(rhs, p[1].ParameterType) });
				}
			throw new MissingMethodException(lhs.GetType().Name, operatorName);
		}

		static bool Fits(object value, Type type) { return type.IsInstanceOfType(value) || (IsNumber(value) && (type == typeof(float) || type == typeof(int) || type == typeof(double))); }

		public static bool ToBool(object value)
		{
			if (value == null) return false;
			if (value is bool) return (bool)value;
			if (IsNumber(value)) return Convert.ToDouble(value) != 0;
			if (value is string) return ((string)value).Length > 0;
			if (value is UnityEngine.Object) return (UnityEngine.Object)value;
			return true;
		}

		public static float UnboxSingle(object value) { return Convert.ToSingle(value); }
		public static int UnboxInt32(object value) { return Convert.ToInt32(value); }
		public static bool UnboxBoolean(object value) { return (bool)value; }

		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value) || toType == typeof(object)) return value;
			if (toType.IsEnum) return Enum.ToObject(toType, value);
			if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(toType)) return Convert.ChangeType(value, toType);
			MethodInfo cast = Array.Find(toType.GetMethods(BindingFlags.Static | BindingFlags.Public), m => (m.Name == "op_Implicit" || m.Name == "op_Explicit") && m.ReturnType == toType && m.GetParameters()[0].ParameterType.IsInstanceOfType(value));
			return cast != null ? cast.Invoke(null, new[] { value }) : value;
		}

		public static string op_Addition(string lhs, string rhs) { return lhs + rhs; }

		public static bool op_Equality(Array lhs, Array rhs)
		{
			if (lhs == null || rhs == null) return lhs == rhs;
			if (lhs.Length != rhs.Length) return false;
			for (int i = 0; i < lhs.Length; i++) if (!EqualityOperator(lhs.GetValue(i), rhs.GetValue(i))) return false;
			return true;
		}
	}
}

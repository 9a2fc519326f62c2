// Stand-in for UnityScript.Lang (the runtime of scripts converted from UnityScript): UnityRuntimeServices (late
// binding through Boo's RuntimeServices, enumeration, and the write-back of changed value types), the growable
// JavaScript-like Array, and Extensions.get_length.
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		public abstract class ValueTypeChange
		{
			internal abstract void Propagate();
		}

		// After a value type read from a member was changed, the copy is written back to that member.
		public class MemberValueTypeChange : ValueTypeChange
		{
			readonly object _target, _value;
			readonly string _member;
			public MemberValueTypeChange(object target, string member, object value) { _target = target; _member = member; _value = value; }
			internal override void Propagate() { if (_value != null && _value.GetType().IsValueType) RuntimeServices.SetProperty(_target, _member, _value); }
		}

		public class SliceValueTypeChange : ValueTypeChange
		{
			readonly object _target, _index, _value;
			public SliceValueTypeChange(object target, object index, object value) { _target = target; _index = index; _value = value; }
			internal override void Propagate() { if (_value != null && _value.GetType().IsValueType) RuntimeServices.SetSlice(_target, string.Empty, new[] { _index, _value }); }
		}

		public static object GetProperty(object target, string name) { return RuntimeServices.GetProperty(target, name); }
		public static object Invoke(object target, string name, object[] args, Type scriptBaseType) { return RuntimeServices.Invoke(target, name, args); }
		public static IEnumerator GetEnumerator(object obj) { return obj as IEnumerator ?? ((IEnumerable)obj).GetEnumerator(); }
		public static void Update(IEnumerator enumerator, object newValue) { }
		public static void PropagateValueTypeChanges(ValueTypeChange[] changes) { foreach (ValueTypeChange change in changes) change.Propagate(); }
	}

	public class Array : IList
	{
		readonly List<object> _items = new List<object>();
		public Array() { }
		public Array(int length) { this.length = length; }
		public Array(params object[] items) { _items.AddRange(items); }
		public static implicit operator Array(System.Array array) { Array result = new Array(); foreach (object item in array) result._items.Add(item); return result; }

		public int length
		{
			get { return _items.Count; }
			set { while (_items.Count < value) _items.Add(null); if (_items.Count > value) _items.RemoveRange(value, _items.Count - value); }
		}
		public object this[int index]
		{
			get { return _items[index]; }
			set { if (index >= length) length = index + 1; _items[index] = value; }
		}
		public int Push(object value) { _items.Add(value); return _items.Count; }

		public int Add(object value) { return Push(value) - 1; }
		public void Clear() { _items.Clear(); }
		public bool Contains(object value) { return _items.Contains(value); }
		public int IndexOf(object value) { return _items.IndexOf(value); }
		public void Insert(int index, object value) { _items.Insert(index, value); }
		public void Remove(object value) { _items.Remove(value); }
		public void RemoveAt(int index) { _items.RemoveAt(index); }
		public bool IsFixedSize { get { return false; } }
		public bool IsReadOnly { get { return false; } }
		public int Count { get { return _items.Count; } }
		public bool IsSynchronized { get { return false; } }
		public object SyncRoot { get { return this; } }
		public void CopyTo(System.Array array, int index) { ((ICollection)_items).CopyTo(array, index); }
		public IEnumerator GetEnumerator() { return _items.GetEnumerator(); }
	}

	public static class Extensions
	{
		public static int get_length(System.Array array) { return array.Length; }
	}
}

// Stand-in for LitJson (IJsonWrapper / JsonData): a read-only JSON value tree built by JsonMapper from Newtonsoft.Json tokens.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LitJson
{
	public interface IJsonWrapper : IList, IOrderedDictionary
	{
		bool IsArray { get; }
		bool IsObject { get; }
		bool IsInt { get; }
		bool IsLong { get; }
		bool IsDouble { get; }
		bool IsString { get; }
		bool IsBoolean { get; }
		int GetInt();
		long GetLong();
		double GetDouble();
		string GetString();
		bool GetBoolean();
		string ToJson();
	}

	public class JsonData : IJsonWrapper
	{
		// string, int, long, double, bool, a read-only IList of JsonData (array) or a read-only IOrderedDictionary (object)
		readonly object value;

		JsonData(object value)
		{
			this.value = value;
		}

		// JSON null becomes a null JsonData, as in LitJson; integers are int when they fit, else long; other numbers double
		internal static JsonData FromToken(JToken t)
		{
			switch (t.Type)
			{
				case JTokenType.Null:
				case JTokenType.Undefined:
					return null;
				case JTokenType.Array:
					var list = new ArrayList();
					foreach (JToken e in (JArray)t)
						list.Add(FromToken(e));
					return new JsonData(ArrayList.ReadOnly(list));
				case JTokenType.Object:
					var dict = new OrderedDictionary();
					foreach (JProperty p in ((JObject)t).Properties())
						dict[p.Name] = FromToken(p.Value);
					return new JsonData(dict.AsReadOnly());
				case JTokenType.Integer:
					object v = ((JValue)t).Value;
					if (v is long l)
						return l >= int.MinValue && l <= int.MaxValue ? new JsonData((int)l) : new JsonData(l);
					return new JsonData((double)t);
				case JTokenType.Float:
					return new JsonData((double)t);
				case JTokenType.Boolean:
					return new JsonData((bool)t);
				default:
					return new JsonData((string)t);
			}
		}

		public bool IsArray { get { return value is IList; } }
		public bool IsObject { get { return value is IOrderedDictionary; } }
		public bool IsInt { get { return value is int; } }
		public bool IsLong { get { return value is long; } }
		public bool IsDouble { get { return value is double; } }
		public bool IsString { get { return value is string; } }
		public bool IsBoolean { get { return value is bool; } }

		T Get<T>(string what)
		{
			if (!(value is T))
				throw new InvalidOperationException("JsonData instance doesn't hold " + what);
			return (T)value;
		}

		public int GetInt() { return Get<int>("an int"); }
		public long GetLong() { return Get<long>("a long"); }
		public double GetDouble() { return Get<double>("a double"); }
		public string GetString() { return Get<string>("a string"); }
		public bool GetBoolean() { return Get<bool>("a boolean"); }

		static T Cast<T>(JsonData data, string what)
		{
			if (!(data.value is T))
				throw new InvalidCastException("Instance of JsonData doesn't hold " + what);
			return (T)data.value;
		}

		public static explicit operator string(JsonData data) { return Cast<string>(data, "a string"); }
		public static explicit operator int(JsonData data) { return Cast<int>(data, "an int"); }
		public static explicit operator long(JsonData data) { return Cast<long>(data, "a long"); }
		public static explicit operator double(JsonData data) { return Cast<double>(data, "a double"); }
		public static explicit operator bool(JsonData data) { return Cast<bool>(data, "a boolean"); }

		IList List
		{
			get
			{
				if (!IsArray)
					throw new InvalidOperationException("Instance of JsonData is not a list");
				return (IList)value;
			}
		}

		IOrderedDictionary Dict
		{
			get
			{
				if (!IsObject)
					throw new InvalidOperationException("Instance of JsonData is not a dictionary");
				return (IOrderedDictionary)value;
			}
		}

		ICollection Collection { get { return IsArray ? (ICollection)List : Dict; } }

		public int Count { get { return Collection.Count; } }

		public ICollection Keys { get { return Dict.Keys; } }

		public JsonData this[string key]
		{
			get
			{
				if (!Dict.Contains(key))
					throw new KeyNotFoundException("The given key '" + key + "' was not present in the JsonData object.");
				return (JsonData)Dict[key];
			}
		}

		public JsonData this[int index]
		{
			get { return (JsonData)(IsArray ? List[index] : Dict[index]); }
		}

		public string ToJson()
		{
			return ToToken(this).ToString(Formatting.None);
		}

		static JToken ToToken(JsonData data)
		{
			if (data == null)
				return JValue.CreateNull();
			if (data.IsArray)
			{
				var a = new JArray();
				foreach (JsonData e in data.List)
					a.Add(ToToken(e));
				return a;
			}
			if (data.IsObject)
			{
				var o = new JObject();
				foreach (DictionaryEntry e in data.Dict)
					o.Add((string)e.Key, ToToken((JsonData)e.Value));
				return o;
			}
			return new JValue(data.value);
		}

		// ICollection / IList / IDictionary / IOrderedDictionary: reads go to the array or object; the tree is read-only,
		// so writes throw NotSupportedException from the read-only collections.
		public bool IsReadOnly { get { return true; } }
		public bool IsFixedSize { get { return true; } }
		bool ICollection.IsSynchronized { get { return false; } }
		object ICollection.SyncRoot { get { return this; } }
		void ICollection.CopyTo(Array array, int index) { Collection.CopyTo(array, index); }
		IEnumerator IEnumerable.GetEnumerator() { return IsArray ? List.GetEnumerator() : Dict.GetEnumerator(); }

		object IList.this[int index] { get { return List[index]; } set { List[index] = value; } }
		int IList.Add(object item) { return List.Add(item); }
		void IList.Clear() { List.Clear(); }
		bool IList.Contains(object item) { return List.Contains(item); }
		int IList.IndexOf(object item) { return List.IndexOf(item); }
		void IList.Insert(int index, object item) { List.Insert(index, item); }
		void IList.Remove(object item) { List.Remove(item); }
		void IList.RemoveAt(int index) { List.RemoveAt(index); }

		object IDictionary.this[object key] { get { return Dict[key]; } set { Dict[key] = value; } }
		ICollection IDictionary.Values { get { return Dict.Values; } }
		void IDictionary.Add(object key, object item) { Dict.Add(key, item); }
		void IDictionary.Clear() { Dict.Clear(); }
		bool IDictionary.Contains(object key) { return Dict.Contains(key); }
		IDictionaryEnumerator IDictionary.GetEnumerator() { return Dict.GetEnumerator(); }
		void IDictionary.Remove(object key) { Dict.Remove(key); }

		object IOrderedDictionary.this[int index] { get { return Dict[index]; } set { Dict[index] = value; } }
		IDictionaryEnumerator IOrderedDictionary.GetEnumerator() { return Dict.GetEnumerator(); }
		void IOrderedDictionary.Insert(int index, object key, object item) { Dict.Insert(index, key, item); }
		void IOrderedDictionary.RemoveAt(int index) { Dict.RemoveAt(index); }
	}
}

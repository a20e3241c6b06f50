// Stand-in for LitJson (JsonMapper): parsing and writing are handed on to Newtonsoft.Json.
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LitJson
{
	public static class JsonMapper
	{
		// strings stay strings (no date guessing); public fields and properties are mapped, as LitJson does
		static readonly JsonSerializerSettings Settings = new JsonSerializerSettings { DateParseHandling = DateParseHandling.None };

		public static JsonData ToObject(string json)
		{
			using (var reader = new JsonTextReader(new StringReader(json)))
			{
				reader.DateParseHandling = DateParseHandling.None;
				reader.FloatParseHandling = FloatParseHandling.Double;
				return reader.Read() ? JsonData.FromToken(JToken.Load(reader)) : null;
			}
		}

		public static T ToObject<T>(string json)
		{
			return JsonConvert.DeserializeObject<T>(json, Settings);
		}

		public static string ToJson(object obj)
		{
			return JsonConvert.SerializeObject(obj, Settings);
		}
	}
}

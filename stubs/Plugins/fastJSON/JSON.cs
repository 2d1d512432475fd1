// Stand-in for the fastJSON library's JSON class: it hands the work on to Newtonsoft.Json; Parse gives objects as Dictionary<string, object> and arrays as List<object>.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace fastJSON
{
    public sealed class JSONParameters
    {
        public bool EnableAnonymousTypes;
    }

    public sealed class JSON
    {
        public static readonly JSON Instance = new JSON();

        private static readonly JsonSerializerSettings _settings = new JsonSerializerSettings
        {
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore
        };

        public JSONParameters Parameters = new JSONParameters();

        public string ToJSON(object obj)
        {
            return JsonConvert.SerializeObject(obj, _settings);
        }

        public object Parse(string json)
        {
            return ToPlain(JToken.Parse(json));
        }

        public T ToObject<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json, _settings);
        }

        private static object ToPlain(JToken token)
        {
            switch (token)
            {
                case JObject o:
                    return o.Properties().ToDictionary(p => p.Name, p => ToPlain(p.Value));
                case JArray a:
                    return a.Select(ToPlain).ToList();
                case JValue v:
                    return v.Value;
                default:
                    return null;
            }
        }
    }
}

// Stand-in for the fastJSON library's JSON class: it hands the work on to Newtonsoft.Json; like fastJSON it writes public fields and properties and reads them back through non-public setters; Parse gives objects as Dictionary<string, object> and arrays as List<object>.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace fastJSON
{
    public sealed class JSONParameters
    {
        public bool EnableAnonymousTypes;
    }

    public sealed class JSON
    {
        public static readonly JSON Instance = new JSON();

        private class SetterResolver : DefaultContractResolver
        {
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                if (member is PropertyInfo p && p.GetSetMethod(true) != null) property.Writable = true;
                return property;
            }
        }

        private static readonly JsonSerializerSettings _settings = new JsonSerializerSettings
        {
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            ContractResolver = new SetterResolver()
        };

        /// <summary>
        /// No method here reads Parameters, so EnableAnonymousTypes changes nothing, unlike
        /// fastJSON, whose serializer consults its parameters.
        /// </summary>
        public JSONParameters Parameters = new JSONParameters();

        public string ToJSON(object obj)
        {
            // Writes no $type metadata, which fastJSON adds by default through its UseExtensions
            // setting.
            return JsonConvert.SerializeObject(obj, _settings);
        }

        public object Parse(string json)
        {
            return ToPlain(JToken.Parse(json));
        }

        public object ToObject(string json, Type type)
        {
            return JsonConvert.DeserializeObject(json, type, _settings);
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

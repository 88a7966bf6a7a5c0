// Stand-in for SimpleJson (namespace SimpleJson): JsonObject/JsonArray and DeserializeObject, parsing with Newtonsoft.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SimpleJson
{
    // A JSON object: keys keep the order they were added in, and can also be reached by position.
    public class JsonObject : IDictionary<string, object>
    {
        private readonly Dictionary<string, object> _members = new Dictionary<string, object>();
        private readonly List<string> _order = new List<string>();

        public object this[int index]
        {
            get { return _members[_order[index]]; }
        }

        public object this[string key]
        {
            get { return _members[key]; }
            set
            {
                if (!_members.ContainsKey(key))
                {
                    _order.Add(key);
                }
                _members[key] = value;
            }
        }

        public ICollection<string> Keys
        {
            get { return _order.AsReadOnly(); }
        }

        public ICollection<object> Values
        {
            get { return _order.ConvertAll(k => _members[k]).AsReadOnly(); }
        }

        public int Count
        {
            get { return _order.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public void Add(string key, object value)
        {
            _members.Add(key, value);
            _order.Add(key);
        }

        public void Add(KeyValuePair<string, object> item)
        {
            Add(item.Key, item.Value);
        }

        public bool ContainsKey(string key)
        {
            return _members.ContainsKey(key);
        }

        public bool Contains(KeyValuePair<string, object> item)
        {
            object value;
            return _members.TryGetValue(item.Key, out value) && Equals(value, item.Value);
        }

        public bool Remove(string key)
        {
            if (!_members.Remove(key))
            {
                return false;
            }
            _order.Remove(key);
            return true;
        }

        public bool Remove(KeyValuePair<string, object> item)
        {
            return Contains(item) && Remove(item.Key);
        }

        public bool TryGetValue(string key, out object value)
        {
            return _members.TryGetValue(key, out value);
        }

        public void Clear()
        {
            _members.Clear();
            _order.Clear();
        }

        public void CopyTo(KeyValuePair<string, object>[] array, int arrayIndex)
        {
            foreach (KeyValuePair<string, object> pair in this)
            {
                array[arrayIndex++] = pair;
            }
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
        {
            foreach (string key in _order)
            {
                yield return new KeyValuePair<string, object>(key, _members[key]);
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public override string ToString()
        {
            return SimpleJson.SerializeObject(this);
        }
    }

    public class JsonArray : List<object>
    {
        public override string ToString()
        {
            return SimpleJson.SerializeObject(this);
        }
    }

    public static class SimpleJson
    {
        // Objects come back as JsonObject, arrays as JsonArray, whole numbers as long, other
        // numbers as double, and strings, booleans and null as themselves.
        public static object DeserializeObject(string json)
        {
            // Malformed input or extra content throws Newtonsoft's JsonReaderException here,
            // whereas SimpleJson's own DeserializeObject throws a SerializationException.
            using (JsonTextReader reader = new JsonTextReader(new StringReader(json)))
            {
                reader.DateParseHandling = DateParseHandling.None;
                reader.FloatParseHandling = FloatParseHandling.Double;
                JToken token = JToken.ReadFrom(reader);
                while (reader.Read())
                {
                    if (reader.TokenType != JsonToken.Comment)
                    {
                        throw new JsonReaderException("Unexpected content after the JSON value.");
                    }
                }
                return ToPlain(token);
            }
        }

        public static T DeserializeObject<T>(string json)
        {
            object value = DeserializeObject(json);
            if (value == null || value is T)
            {
                return (T)value;
            }
            // Conversion to T follows Newtonsoft's rules for matching members, not SimpleJson's
            // own serializer strategy, so the two can fill a type differently.
            return JToken.FromObject(value).ToObject<T>();
        }

        public static string SerializeObject(object json)
        {
            // The text comes from Newtonsoft with default settings, so it can differ from
            // SimpleJson's own writer: for example, a whole double such as 1.0 is written as "1.0"
            // here but as "1" by SimpleJson.
            return JsonConvert.SerializeObject(json);
        }

        private static object ToPlain(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                    JsonObject obj = new JsonObject();
                    foreach (JProperty property in ((JObject)token).Properties())
                    {
                        obj[property.Name] = ToPlain(property.Value);
                    }
                    return obj;
                case JTokenType.Array:
                    JsonArray array = new JsonArray();
                    foreach (JToken item in (JArray)token)
                    {
                        array.Add(ToPlain(item));
                    }
                    return array;
                case JTokenType.Null:
                case JTokenType.Undefined:
                    return null;
                default:
                    object value = ((JValue)token).Value;
                    if (value is int || value is short || value is byte)
                    {
                        return Convert.ToInt64(value);
                    }
                    return value;
            }
        }
    }
}

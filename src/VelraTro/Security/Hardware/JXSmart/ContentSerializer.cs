/*
 * Implements IContentSerializer by calling JsonConvert directly. The JsonProperty and JsonIgnore
 * attributes on the models therefore decide the JSON names.
 */
using VelraTro.Security.Hardware.JXSmart.Abstractions;
using Newtonsoft.Json;
using System;

namespace VelraTro.Security.Hardware.JXSmart
{
    public class ContentSerializer : Abstractions.IContentSerializer
    {
        public T Deserialize<T>(string value)
        {
            return JsonConvert.DeserializeObject<T>(value);
        }

        public object Deserialize(string value, Type type)
        {
            return JsonConvert.DeserializeObject(value, type);
        }

        public string Serialize<T>(T value)
        {
            return JsonConvert.SerializeObject(value);
        }
    }
}

// Stand-in for FullSerializer (namespace FullSerializer): JSON parsing, printing and object
// (de)serialization handed on to Newtonsoft.Json. Serialized are public fields and public
// properties with a getter and a setter (so CCGKit's deck entries keep `id` and `amount`, whose
// storage is a private byte array) plus non-public members marked [SerializeField];
// [NonSerialized] members are left out.
using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using UnityEngine;

namespace FullSerializer
{
    /// <summary>A parsed JSON value.</summary>
    public sealed class fsData
    {
        internal readonly JToken token;
        internal fsData(JToken token) { this.token = token ?? JValue.CreateNull(); }
        public override string ToString() => token.ToString(Formatting.None);
    }

    /// <summary>Outcome of a (de)serialization: success, or failure with its messages.</summary>
    public struct fsResult
    {
        readonly List<string> errors;
        internal static fsResult Fail(string message) => new fsResult(new List<string> { message });
        fsResult(List<string> errors) { this.errors = errors; }
        public bool Succeeded => errors == null || errors.Count == 0;

        /// <summary>Throws when the operation failed.</summary>
        public fsResult AssertSuccessWithoutWarnings()
        {
            // This stub keeps no warnings, so only errors make it throw; in FullSerializer,
            // recorded warnings also make AssertSuccessWithoutWarnings throw.
            if (!Succeeded) throw new Exception("FullSerializer: " + string.Join("; ", errors));
            return this;
        }
    }

    public static class fsJsonParser
    {
        /// <summary>Parses JSON text; malformed text throws.</summary>
        public static fsData Parse(string input) => new fsData(JToken.Parse(input));
    }

    public static class fsJsonPrinter
    {
        public static string PrettyJson(fsData data) => data.token.ToString(Formatting.Indented);
    }

    public class fsSerializer
    {
        readonly JsonSerializer json = JsonSerializer.Create(new JsonSerializerSettings
        {
            ContractResolver = new UnityMembers(),
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            ObjectCreationHandling = ObjectCreationHandling.Replace,
        });

        public fsResult TrySerialize<T>(T instance, out fsData data) => TrySerialize(typeof(T), instance, out data);

        public fsResult TrySerialize(Type storageType, object instance, out fsData data)
        {
            try
            {
                data = new fsData(instance == null ? JValue.CreateNull() : JToken.FromObject(instance, json));
                return default;
            }
            catch (Exception e)
            {
                data = null;
                return fsResult.Fail(e.Message);
            }
        }

        /// <summary>Reads `data` as `storageType` into `result`; an existing object there is filled in.</summary>
        public fsResult TryDeserialize(fsData data, Type storageType, ref object result)
        {
            try
            {
                if (result != null && !storageType.IsValueType && data.token is JContainer container && !(result is string))
                {
                    using (JsonReader reader = container.CreateReader()) json.Populate(reader, result);
                }
                else result = data.token.ToObject(storageType, json);
                return default;
            }
            catch (Exception e)
            {
                return fsResult.Fail(e.Message);
            }
        }

        sealed class UnityMembers : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
                var members = new List<MemberInfo>();
                for (Type t = objectType; t != null && t != typeof(object); t = t.BaseType)
                {
                    foreach (MemberInfo m in t.GetMembers(flags | BindingFlags.DeclaredOnly))
                    {
                        if (m.IsDefined(typeof(NonSerializedAttribute)) || m.Name.Contains("k__BackingField")) continue;
                        bool marked = m.IsDefined(typeof(SerializeField));
                        if (m is FieldInfo f && (f.IsPublic || marked)) members.Add(f);
                        else if (m is PropertyInfo p && p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0
                                 && ((p.GetMethod.IsPublic && p.SetMethod.IsPublic) || marked)) members.Add(p);
                    }
                }
                return members;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                property.Readable = true;
                property.Writable = true;
                return property;
            }
        }
    }
}

/*
 * Extension methods that write and parse JSON with one shared settings object whose resolver
 * adjusts each property. Members declared in Android's Java binding assembly are dropped, so
 * subclasses of Java.Lang.Object such as City carry only their own properties. Properties with a
 * private setter are made writable so that parsing fills them.
 */
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Helper.Mobile.Serialization
{
    /// <summary>
    /// JSON 序列化（Newtonsoft.Json）：私有 set 的属性也会赋值，Java.Lang.Object 等 Android 基类自身的成员不参与
    /// </summary>
    public static class JsonSerializer
    {
        private static readonly JsonSerializerSettings _settings = new JsonSerializerSettings { ContractResolver = new ContractResolver() };

        public static T FromJson<T>(this string json) => JsonConvert.DeserializeObject<T>(json, _settings);

        public static string ToJson(this object value) => JsonConvert.SerializeObject(value, _settings);

        private sealed class ContractResolver : DefaultContractResolver
        {
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var property = base.CreateProperty(member, memberSerialization);
                if (member.DeclaringType.Assembly == typeof(Java.Lang.Object).Assembly)
                {
                    property.Ignored = true;
                }
                else if (!property.Writable && (member as PropertyInfo)?.GetSetMethod(true) != null)
                {
                    // For example { get; private set; } becomes writable; a property with no
                    // setter stays read-only.
                    property.Writable = true;
                }
                return property;
            }
        }
    }
}

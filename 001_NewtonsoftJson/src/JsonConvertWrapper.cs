/*
 * Implements IJsonConvert by forwarding every call to the static JsonConvert method of the same
 * name, passing the arguments through unchanged and returning its result. The class has no fields,
 * so an instance carries no state of its own and can be reused by any number of callers.
 * Library-wide defaults apply exactly as they would for a direct static call. Nothing is caught,
 * so parse and serialization exceptions reach the caller as JsonConvert throws them. Each
 * forwarding call is resolved at compile time on the parameter's declared type, so every wrapper
 * overload reaches the static overload with the same signature.
 */
using System;
using System.Xml;
using System.Xml.Linq;

// ReSharper disable once CheckNamespace
namespace Newtonsoft.Json
{
    // ReSharper disable once UnusedMember.Global
    public class JsonConvertWrapper : IJsonConvert
    {
        /// <summary>
        /// T is inferred again from anonymousTypeObject on the static call, so the same anonymous
        /// type flows through.
        /// </summary>
        public T DeserializeAnonymousType<T>(string value, T anonymousTypeObject, JsonSerializerSettings settings)
        {
            return JsonConvert.DeserializeAnonymousType(value, anonymousTypeObject, settings);
        }

        public T DeserializeAnonymousType<T>(string value, T anonymousTypeObject)
        {
            return JsonConvert.DeserializeAnonymousType(value, anonymousTypeObject);
        }

        public object DeserializeObject(string value)
        {
            return JsonConvert.DeserializeObject(value);
        }

        public object DeserializeObject(string value, JsonSerializerSettings settings)
        {
            return JsonConvert.DeserializeObject(value, settings);
        }

        public object DeserializeObject(string value, Type type)
        {
            return JsonConvert.DeserializeObject(value, type);
        }

        /// <summary>
        /// T has to be passed explicitly here because it cannot be inferred from a string argument
        /// alone.
        /// </summary>
        public T DeserializeObject<T>(string value)
        {
            return JsonConvert.DeserializeObject<T>(value);
        }

        public object DeserializeObject(string value, Type type, JsonSerializerSettings settings)
        {
            return JsonConvert.DeserializeObject(value, type, settings);
        }

        /// <summary>
        /// The converters array is passed on as the array itself (normal form), so the static
        /// method receives the caller's array. A caller that omits converters binds to the
        /// two-argument overload instead, because C# prefers a candidate that applies without
        /// expanding params.
        /// </summary>
        public object DeserializeObject(string value, Type type, params JsonConverter[] converters)
        {
            return JsonConvert.DeserializeObject(value, type, converters);
        }

        public T DeserializeObject<T>(string value, JsonSerializerSettings settings)
        {
            return JsonConvert.DeserializeObject<T>(value, settings);
        }

        public T DeserializeObject<T>(string value, params JsonConverter[] converters)
        {
            return JsonConvert.DeserializeObject<T>(value, converters);
        }

        /// <summary>
        /// When deserializeRootElementName is given, the converted content is placed under a root
        /// element with that name. writeArrayAttribute marks elements that came from JSON arrays,
        /// so converting back can keep one-element arrays as arrays.
        /// </summary>
        public XmlDocument DeserializeXmlNode(string value, string deserializeRootElementName, bool writeArrayAttribute)
        {
            return JsonConvert.DeserializeXmlNode(value, deserializeRootElementName, writeArrayAttribute);
        }

        public XmlDocument DeserializeXmlNode(string value, string deserializeRootElementName)
        {
            return JsonConvert.DeserializeXmlNode(value, deserializeRootElementName);
        }

        public XmlDocument DeserializeXmlNode(string value)
        {
            return JsonConvert.DeserializeXmlNode(value);
        }

        public XDocument DeserializeXNode(string value, string deserializeRootElementName, bool writeArrayAttribute)
        {
            return JsonConvert.DeserializeXNode(value, deserializeRootElementName, writeArrayAttribute);
        }

        public XDocument DeserializeXNode(string value)
        {
            return JsonConvert.DeserializeXNode(value);
        }

        public XDocument DeserializeXNode(string value, string deserializeRootElementName)
        {
            return JsonConvert.DeserializeXNode(value, deserializeRootElementName);
        }

        /// <summary>
        /// The result is seen only through target, which the caller must supply already
        /// constructed. Properties absent from the JSON keep their current values.
        /// </summary>
        public void PopulateObject(string value, object target)
        {
            JsonConvert.PopulateObject(value, target);
        }

        public void PopulateObject(string value, object target, JsonSerializerSettings settings)
        {
            JsonConvert.PopulateObject(value, target, settings);
        }

        /// <summary>
        /// The type and formatting arguments pass straight through in the same positions as on
        /// JsonConvert. Swapping between a direct static call and this wrapper therefore changes no
        /// behaviour.
        /// </summary>
        public string SerializeObject(object value, Type type, Formatting formatting, JsonSerializerSettings settings)
        {
            return JsonConvert.SerializeObject(value, type, formatting, settings);
        }

        public string SerializeObject(object value, Formatting formatting, JsonSerializerSettings settings)
        {
            return JsonConvert.SerializeObject(value, formatting, settings);
        }

        public string SerializeObject(object value, Type type, JsonSerializerSettings settings)
        {
            return JsonConvert.SerializeObject(value, type, settings);
        }

        public string SerializeObject(object value, Formatting formatting, params JsonConverter[] converters)
        {
            return JsonConvert.SerializeObject(value, formatting, converters);
        }

        /// <summary>
        /// A bare null as the second argument matches both this overload and the settings overload,
        /// so it does not compile until it is cast to one of those types.
        /// </summary>
        public string SerializeObject(object value, params JsonConverter[] converters)
        {
            return JsonConvert.SerializeObject(value, converters);
        }

        public string SerializeObject(object value, Formatting formatting)
        {
            return JsonConvert.SerializeObject(value, formatting);
        }

        public string SerializeObject(object value, JsonSerializerSettings settings)
        {
            return JsonConvert.SerializeObject(value, settings);
        }

        /// <summary>
        /// A call with one argument binds here rather than to the params overload with an empty
        /// array, because C# prefers the candidate applicable without expansion.
        /// </summary>
        public string SerializeObject(object value)
        {
            return JsonConvert.SerializeObject(value);
        }

        /// <summary>
        /// formatting only controls indentation of the JSON text. omitRootObject decides whether
        /// the root element becomes a wrapping property.
        /// </summary>
        public string SerializeXmlNode(XmlNode node, Formatting formatting, bool omitRootObject)
        {
            return JsonConvert.SerializeXmlNode(node, formatting, omitRootObject);
        }

        public string SerializeXmlNode(XmlNode node, Formatting formatting)
        {
            return JsonConvert.SerializeXmlNode(node, formatting);
        }

        public string SerializeXmlNode(XmlNode node)
        {
            return JsonConvert.SerializeXmlNode(node);
        }

        public string SerializeXNode(XObject node, Formatting formatting, bool omitRootObject)
        {
            return JsonConvert.SerializeXNode(node, formatting, omitRootObject);
        }

        public string SerializeXNode(XObject node, Formatting formatting)
        {
            return JsonConvert.SerializeXNode(node, formatting);
        }

        public string SerializeXNode(XObject node)
        {
            return JsonConvert.SerializeXNode(node);
        }

        /// <summary>
        /// Every ToString forward must name JsonConvert explicitly. An unqualified ToString(...)
        /// inside this class would bind to this instance's own overload and recurse until the stack
        /// overflows. These overloads all take arguments, so they sit beside object.ToString()
        /// rather than override it, and calling ToString() on the wrapper with no argument still
        /// returns its type name.
        /// </summary>
        public string ToString(string value, char delimiter, StringEscapeHandling stringEscapeHandling)
        {
            return JsonConvert.ToString(value, delimiter, stringEscapeHandling);
        }

        public string ToString(DateTimeOffset value)
        {
            return JsonConvert.ToString(value);
        }

        public string ToString(DateTimeOffset value, DateFormatHandling format)
        {
            return JsonConvert.ToString(value, format);
        }

        /// <summary>
        /// Produces lowercase JSON literals, so ToString(true) gives "true" where bool.ToString()
        /// would give "True".
        /// </summary>
        public string ToString(bool value)
        {
            return JsonConvert.ToString(value);
        }

        public string ToString(char value)
        {
            return JsonConvert.ToString(value);
        }

        public string ToString(Enum value)
        {
            return JsonConvert.ToString(value);
        }

        public string ToString(int value)
        {
            return JsonConvert.ToString(value);
        }

        public string ToString(short value)
        {
            return JsonConvert.ToString(value);
        }

        /// <summary>
        /// A boxed number passed here reaches JsonConvert.ToString(object), not a typed overload,
        /// because the choice is made on the static type object.
        /// </summary>
        public string ToString(object value)
        {
            return JsonConvert.ToString(value);
        }

        public string ToString(ushort value)
        {
            return JsonConvert.ToString(value);
        }

        public string ToString(long value)
        {
            return JsonConvert.ToString(value);
        }

        public string ToString(ulong value)
        {
            return JsonConvert.ToString(value);
        }

        public string ToString(float value)
        {
            return JsonConvert.ToString(value);
        }

        public string ToString(double value)
        {
            return JsonConvert.ToString(value);
        }

        public string ToString(byte value)
        {
            return JsonConvert.ToString(value);
        }

        public string ToString(sbyte value)
        {
            return JsonConvert.ToString(value);
        }

        public string ToString(decimal value)
        {
            return JsonConvert.ToString(value);
        }

        public string ToString(Guid value)
        {
            return JsonConvert.ToString(value);
        }

        public string ToString(TimeSpan value)
        {
            return JsonConvert.ToString(value);
        }

        public string ToString(Uri value)
        {
            return JsonConvert.ToString(value);
        }

        /// <summary>
        /// This overload quotes with the default double-quote delimiter and escapes the content.
        /// The two-argument form below lets the caller pick the quote character.
        /// </summary>
        public string ToString(string value)
        {
            return JsonConvert.ToString(value);
        }

        public string ToString(DateTime value)
        {
            return JsonConvert.ToString(value);
        }

        public string ToString(string value, char delimiter)
        {
            return JsonConvert.ToString(value, delimiter);
        }

        public string ToString(uint value)
        {
            return JsonConvert.ToString(value);
        }

        /// <summary>
        /// format chooses between ISO-style and Microsoft-style date text. timeZoneHandling, for
        /// example Utc, converts the value before it is written.
        /// </summary>
        public string ToString(DateTime value, DateFormatHandling format, DateTimeZoneHandling timeZoneHandling)
        {
            return JsonConvert.ToString(value, format, timeZoneHandling);
        }
    }
}

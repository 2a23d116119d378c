/*
 * Declares instance methods that mirror the static JSON conversion methods of Newtonsoft.Json's
 * JsonConvert. Code can then take its serializer as a dependency and be given JsonConvertWrapper
 * or a substitute. The members cover several jobs: reading JSON into new objects, filling an
 * existing object, converting JSON to and from XmlDocument or XDocument, writing objects as JSON,
 * and ToString overloads that render one value as JSON literal text. The interface sits in the
 * Newtonsoft.Json namespace, so it is visible wherever that namespace is already imported.
 */
using System;
using System.Xml;
using System.Xml.Linq;

// ReSharper disable once CheckNamespace
namespace Newtonsoft.Json
{
    /// <summary>
    /// Each overload keeps the parameter list and order of the matching static method. Moving a
    /// call from JsonConvert to an instance of this interface therefore only changes the receiver.
    /// </summary>
    public interface IJsonConvert
    {
        /// <summary>
        /// anonymousTypeObject only supplies T for an anonymous type that callers cannot name. The
        /// JSON decides the values of the returned instance.
        /// </summary>
        T DeserializeAnonymousType<T>(string value, T anonymousTypeObject, JsonSerializerSettings settings);

        T DeserializeAnonymousType<T>(string value, T anonymousTypeObject);

        object DeserializeObject(string value);

        object DeserializeObject(string value, JsonSerializerSettings settings);

        object DeserializeObject(string value, Type type);

        T DeserializeObject<T>(string value);

        object DeserializeObject(string value, Type type, JsonSerializerSettings settings);

        /// <summary>
        /// Because params overloads sit beside settings overloads, a bare null in the last position
        /// cannot choose between JsonSerializerSettings and JsonConverter[]. Callers cast the null
        /// to the type they want.
        /// </summary>
        object DeserializeObject(string value, Type type, params JsonConverter[] converters);

        T DeserializeObject<T>(string value, JsonSerializerSettings settings);

        T DeserializeObject<T>(string value, params JsonConverter[] converters);

        XmlDocument DeserializeXmlNode(string value, string deserializeRootElementName, bool writeArrayAttribute);

        XmlDocument DeserializeXmlNode(string value, string deserializeRootElementName);

        XmlDocument DeserializeXmlNode(string value);

        XDocument DeserializeXNode(string value, string deserializeRootElementName, bool writeArrayAttribute);

        XDocument DeserializeXNode(string value);

        XDocument DeserializeXNode(string value, string deserializeRootElementName);

        /// <summary>
        /// Writes the JSON values into the existing target instead of creating a new object, which
        /// is why nothing is returned.
        /// </summary>
        void PopulateObject(string value, object target);

        void PopulateObject(string value, object target, JsonSerializerSettings settings);

        string SerializeObject(object value, Type type, Formatting formatting, JsonSerializerSettings settings);

        string SerializeObject(object value, Formatting formatting, JsonSerializerSettings settings);

        string SerializeObject(object value, Type type, JsonSerializerSettings settings);

        string SerializeObject(object value, Formatting formatting, params JsonConverter[] converters);

        string SerializeObject(object value, params JsonConverter[] converters);

        string SerializeObject(object value, Formatting formatting);

        string SerializeObject(object value, JsonSerializerSettings settings);

        string SerializeObject(object value);

        /// <summary>
        /// When omitRootObject is true, the root element's own name is left out and only its
        /// content is written as JSON.
        /// </summary>
        string SerializeXmlNode(XmlNode node, Formatting formatting, bool omitRootObject);

        string SerializeXmlNode(XmlNode node, Formatting formatting);

        string SerializeXmlNode(XmlNode node);

        string SerializeXNode(XObject node, Formatting formatting, bool omitRootObject);

        string SerializeXNode(XObject node, Formatting formatting);

        string SerializeXNode(XObject node);

        /// <summary>
        /// Each ToString overload renders a single value as JSON literal text. For example,
        /// ToString("hi") yields four characters: the two letters wrapped in double quotes. The
        /// delimiter argument chooses the quote character.
        /// </summary>
        string ToString(string value, char delimiter, StringEscapeHandling stringEscapeHandling);

        string ToString(DateTimeOffset value);

        string ToString(DateTimeOffset value, DateFormatHandling format);

        string ToString(bool value);

        string ToString(char value);

        string ToString(Enum value);

        string ToString(int value);

        string ToString(short value);

        string ToString(object value);

        string ToString(ushort value);

        string ToString(long value);

        string ToString(ulong value);

        string ToString(float value);

        string ToString(double value);

        string ToString(byte value);

        string ToString(sbyte value);

        string ToString(decimal value);

        string ToString(Guid value);

        string ToString(TimeSpan value);

        string ToString(Uri value);

        string ToString(string value);

        string ToString(DateTime value);

        string ToString(string value, char delimiter);

        string ToString(uint value);

        /// <summary>
        /// format chooses the date text style, and timeZoneHandling decides how the value's time
        /// zone is adjusted before it is written.
        /// </summary>
        string ToString(DateTime value, DateFormatHandling format, DateTimeZoneHandling timeZoneHandling);
    }
}

/*
 * Checks, through JsonConvertWrapper, that each IJsonConvert overload gives the Newtonsoft.Json
 * result: serialization with settings, converters and type names, typed and untyped reads,
 * in-place population, XML round trips and single-value literals. Box derives from Shape so that
 * type names can be tested.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using Xunit;

public class JsonConvertWrapperTests
{
    private readonly IJsonConvert json = new JsonConvertWrapper();

    public enum Color { Red, Green }

    public class Shape
    {
        public string Name { get; set; }
    }

    public class Box : Shape
    {
        public Color Color { get; set; }
        public List<int> Sizes { get; set; }
    }

    [Fact]
    public void SerializeObject()
    {
        var box = new Box { Name = "b", Color = Color.Green };
        // Box's own properties come before the inherited Name, and the unset Sizes list is written
        // as null.
        Assert.Equal("{\"Color\":1,\"Sizes\":null,\"Name\":\"b\"}", json.SerializeObject(box));
        Assert.Equal("{\n  \"Name\": \"b\"\n}", json.SerializeObject(new Shape { Name = "b" }, Formatting.Indented).Replace("\r", ""));
        Assert.Equal("{\"Color\":1,\"Name\":\"b\"}",
            json.SerializeObject(box, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore }));
        // The converter only changes enum values: Color becomes "Green" while Sizes stays null.
        Assert.Equal("{\"Color\":\"Green\",\"Sizes\":null,\"Name\":\"b\"}", json.SerializeObject(box, new StringEnumConverter()));
        var typeNames = new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Auto };
        // Auto adds $type only when the runtime type differs from the declared one; here Shape is
        // declared and the object is a Box. The next assert declares Box, so no $type is written.
        Assert.Equal("{\"$type\":\"JsonConvertWrapperTests+Box, NewtonsoftJson.Tests\",\"Color\":1,\"Sizes\":null,\"Name\":\"b\"}",
            json.SerializeObject(box, typeof(Shape), typeNames));
        Assert.Equal("{\"Color\":1,\"Sizes\":null,\"Name\":\"b\"}", json.SerializeObject(box, typeof(Box), typeNames));
    }

    [Fact]
    public void DeserializeObject()
    {
        const string text = "{\"Name\":\"b\",\"Color\":\"Green\",\"Sizes\":[1,2]}";
        Assert.Equal("b", (string)((JObject)json.DeserializeObject(text))["Name"]);
        Assert.Equal(new[] { 1, 2 }, ((Box)json.DeserializeObject(text, typeof(Box))).Sizes);
        Assert.Equal(Color.Green, json.DeserializeObject<Box>(text).Color);
        var typed = json.DeserializeObject<Shape>("{\"$type\":\"JsonConvertWrapperTests+Box, NewtonsoftJson.Tests\",\"Color\":1}",
            new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Auto });
        Assert.Equal(Color.Green, Assert.IsType<Box>(typed).Color);
        Assert.Equal(new Version(1, 2), json.DeserializeObject<Version>("\"1.2\"", new VersionConverter()));
        Assert.Equal(new Version(1, 2), json.DeserializeObject("\"1.2\"", typeof(Version), new VersionConverter()));
        // The sample object only supplies the type; Name is missing from the JSON, so it comes
        // back null rather than "sample".
        var anonymous = json.DeserializeAnonymousType("{\"Id\":5}", new { Id = 0, Name = "sample" });
        Assert.Equal(5, anonymous.Id);
        Assert.Null(anonymous.Name);
        // The unquoted value b is not valid JSON.
        Assert.Throws<JsonReaderException>(() => json.DeserializeObject("{\"Name\":b}"));
    }

    [Fact]
    public void PopulateObjectChangesTheTargetInPlace()
    {
        var box = new Box { Name = "b", Sizes = new List<int> { 1 } };
        // Properties absent from the JSON are left alone, and by default the existing Sizes list
        // is reused and appended to, giving 1, 2.
        json.PopulateObject("{\"Color\":1,\"Sizes\":[2]}", box);
        Assert.Equal(("b", Color.Green), (box.Name, box.Color));
        Assert.Equal(new[] { 1, 2 }, box.Sizes);
        // Replace makes a new list, so the old 1 and 2 are dropped.
        json.PopulateObject("{\"Sizes\":[3]}", box, new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace });
        Assert.Equal(new[] { 3 }, box.Sizes);
    }

    [Fact]
    public void XmlDocumentRoundTrip()
    {
        const string text = "{\"a\":\"x\",\"b\":[\"y\"]}";
        // The true flag writes json:Array on b, so its one-item array reads back as an array
        // rather than as a plain element.
        var document = json.DeserializeXmlNode(text, "root", true);
        Assert.Equal("<root><a>x</a><b json:Array=\"true\" xmlns:json=\"http://james.newtonking.com/projects/json\">y</b></root>",
            document.OuterXml);
        // Omitting the root object drops the root wrapper, so the text matches the input exactly.
        Assert.Equal(text, json.SerializeXmlNode(document, Formatting.None, true));
        // With no root name, an object with two top-level properties cannot form a single XML
        // root.
        Assert.Throws<JsonSerializationException>(() => json.DeserializeXmlNode(text));
    }

    [Fact]
    public void XDocumentRoundTrip()
    {
        const string text = "{\"a\":\"x\",\"b\":[\"y\"]}";
        var document = json.DeserializeXNode(text, "root", true);
        Assert.Equal("<root><a>x</a><b json:Array=\"true\" xmlns:json=\"http://james.newtonking.com/projects/json\">y</b></root>",
            document.ToString(System.Xml.Linq.SaveOptions.DisableFormatting));
        Assert.Equal(text, json.SerializeXNode(document, Formatting.None, true));
    }

    [Fact]
    public void ToStringWritesJsonLiterals()
    {
        Assert.Equal("'it\\'s \"\\u00e9\"'", json.ToString("it's \"é\"", '\'', StringEscapeHandling.EscapeNonAscii));
        var instant = new DateTime(2026, 12, 13, 10, 0, 0, DateTimeKind.Utc);
        Assert.Equal("\"2026-12-13T10:00:00Z\"", json.ToString(instant, DateFormatHandling.IsoDateFormat, DateTimeZoneHandling.Utc));
        Assert.Equal("\"\\/Date(1797156000000)\\/\"", json.ToString(instant, DateFormatHandling.MicrosoftDateFormat, DateTimeZoneHandling.Utc));
        Assert.Equal("1", json.ToString(Color.Green));
        Assert.Equal("1.5", json.ToString((object)1.5m));
        Assert.Equal("null", json.ToString((object)null));
    }
}

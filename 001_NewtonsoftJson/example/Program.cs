/*
 * Runs one Order through the IJsonConvert wrapper: to indented JSON, back to an object, patched in
 * place, then to XML and back to JSON.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

IJsonConvert json = new JsonConvertWrapper();
var order = new Order { Id = 7, Customer = "Ada", Items = new List<string> { "pen", "ink" } };

var text = json.SerializeObject(order, Formatting.Indented);
Console.WriteLine($"Serialized:\n{text}");

var copy = json.DeserializeObject<Order>(text);
Console.WriteLine($"Read back: {copy.Id} {copy.Customer} [{string.Join(", ", copy.Items)}]");

// Only Customer is in the patch, so Id stays 7 and Items keeps pen and ink.
json.PopulateObject("{\"Customer\":\"Grace\"}", copy);
Console.WriteLine($"Populated: {copy.Id} {copy.Customer} [{string.Join(", ", copy.Items)}]");

var xml = json.DeserializeXmlNode(text, "Order");
Console.WriteLine($"As XML: {xml.OuterXml}");
Console.WriteLine($"XML back to JSON: {json.SerializeXmlNode(xml, Formatting.None, true)}");

class Order
{
    public int Id { get; set; }
    public string Customer { get; set; }
    public List<string> Items { get; set; }
}

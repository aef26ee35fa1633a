/*
 * Makes a Dictionary readable and writable by XmlSerializer. Each entry becomes an item element
 * holding a key element and a value element, and each of those wraps the output of that type's own
 * XmlSerializer. WriteXml and ReadXml must agree on this layout. Both methods build fresh
 * serializers on every call.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Veltario.NVR.CoreType.Entity
{
    /// <summary>
    /// Adapter for Xml-Serialization of a dictionary.
    /// </summary>
    /// <remarks>
    /// DataContract serializer can serialize Dictionary directly without this adapter.
    /// </remarks>
    public class XmlSerializerDictionary<TKey, TValue>
              : Dictionary<TKey, TValue>, IXmlSerializable
    {
        /// <summary>
        /// Returning null is what IXmlSerializable expects when no schema is supplied.
        /// </summary>
        public XmlSchema GetSchema() { return null; }

        public void ReadXml(XmlReader reader)
        {
            var keySerializer = new XmlSerializer(typeof(TKey));
            var valueSerializer = new XmlSerializer(typeof(TValue));

            // An empty element, or the end of input, leaves the dictionary unchanged.
            bool wasEmpty = reader.IsEmptyElement;
            if (!reader.Read() || wasEmpty)
                return;
            while (reader.NodeType != XmlNodeType.EndElement)
            {
                reader.ReadStartElement("item");
                reader.ReadStartElement("key");
                var key = (TKey)keySerializer.Deserialize(reader);
                reader.ReadEndElement();

                reader.ReadStartElement("value");
                var value = (TValue)valueSerializer.Deserialize(reader);
                reader.ReadEndElement();

                reader.ReadEndElement();
                // Skips whitespace so the loop test sees either the next item or the closing tag.
                reader.MoveToContent();
                // Dictionary.Add throws ArgumentException on a duplicate key, so a document that
                // repeats a key fails partway through, with the earlier entries already added.
                Add(key, value);
            }
            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            var keySerializer = new XmlSerializer(typeof(TKey));
            var valueSerializer = new XmlSerializer(typeof(TValue));

            foreach (TKey key in this.Keys)
            {
                writer.WriteStartElement("item");

                writer.WriteStartElement("key");
                keySerializer.Serialize(writer, key);
                writer.WriteEndElement();

                writer.WriteStartElement("value");
                valueSerializer.Serialize(writer, this[key]);
                writer.WriteEndElement();

                writer.WriteEndElement();
            }
        }
    }
}

/*
 * Pairs are written one after another by WriteXml and read back by ReadXml, which passes each pair
 * to this.Add in document order. Both methods build one XmlSerializer for TKey and one for TValue
 * per call. ReadXml consumes the wrapper element itself. WriteXml writes only the items, because
 * the caller writes the wrapper.
 */
using System.Collections.Concurrent;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace GALSANIX.Classes
{
    /// <summary>
    /// Observable dictionary that XmlSerializer can write and read. Each pair is written as
    /// &lt;item&gt;&lt;key&gt;…&lt;/key&gt;&lt;value&gt;…&lt;/value&gt;&lt;/item&gt;, the value with the serializer of TValue, so
    /// derived types listed with XmlInclude keep their type.
    /// </summary>
    public class SerializableObservableConcurrentDictionary<TKey, TValue> : ObservableConcurrentDictionary<TKey, TValue>, IXmlSerializable
    {
        /// <summary>
        /// Returning null is the usual IXmlSerializable answer: the serializer then expects no
        /// schema from this type.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

            // IsEmptyElement must be read before ReadStartElement moves past the element. An empty
            // wrapper such as <x/> has no end tag, so calling ReadEndElement on it would throw.
            bool isEmpty = reader.IsEmptyElement;
            reader.ReadStartElement();
            if (isEmpty)
            {
                return;
            }

            // MoveToContent skips whitespace and comments. The loop stops at the wrapper's end
            // tag, so every child element is read as an item.
            while (reader.MoveToContent() == XmlNodeType.Element)
            {
                reader.ReadStartElement("item");
                reader.ReadStartElement("key");
                // Deserialize consumes the key's own root element, for a string key
                // <string>…</string>, and leaves the reader on </key>.
                TKey key = (TKey)keySerializer.Deserialize(reader);
                reader.ReadEndElement();
                reader.ReadStartElement("value");
                TValue value = (TValue)valueSerializer.Deserialize(reader);
                reader.ReadEndElement();
                reader.ReadEndElement();
                // Loaded pairs are added to whatever the instance already holds, because nothing
                // here clears it first.
                this.Add(key, value);
            }

            // Consumes the wrapper's end tag so the caller's reader continues after this
            // dictionary.
            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

            // No wrapper element is written here, because XmlSerializer writes it. This matches
            // ReadXml, which reads the wrapper itself.
            foreach (var pair in this)
            {
                writer.WriteStartElement("item");
                writer.WriteStartElement("key");
                keySerializer.Serialize(writer, pair.Key);
                writer.WriteEndElement();
                writer.WriteStartElement("value");
                valueSerializer.Serialize(writer, pair.Value);
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
        }
    }
}

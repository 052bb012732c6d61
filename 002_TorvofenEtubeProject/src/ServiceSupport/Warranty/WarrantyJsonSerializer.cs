/*
 * Turns a set of WarrantyData units into a JSON request string by driving the framework's
 * JSON-mapping XmlDictionaryWriter, where each element becomes a JSON member and its "type"
 * attribute picks object, array, string, number or null. Serialize opens the writer, then
 * WriteDocumentTo and WriteRootTo wrap everything in a top-level object holding a single "request"
 * object. Inside it, the auth, access_key and data objects are written in that order. Auth and
 * access values come from fresh ServiceSupportAuthentication and ServiceSupportAccessKey instances
 * read through the WarrantyDifinitions tables. Every leaf value goes through WriteValueTo, which
 * picks the JSON type from the value's runtime type.
 */
using Torvofen.EtubeProject.Models.WebApi;
using Torvofen.EtubeProject.Models.WebApi.ServiceSupport;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Xml;

namespace Torvofen.EtubeProject.ServiceSupport.Warranty {
    class WarrantyJsonSerializer {
        /// <summary>
        /// Element names become JSON member names; "root" is the writer's required top-level
        /// element and does not itself appear as a key.
        /// </summary>
        private const string rootElementName = "root";
        private const string authElementName = "auth";
        private const string accessElementName = "access_key";
        private const string dataElementName = "data";
        private const string itemElementName = "item";
        private const string requestElementName = "request";
        private const string switchElementName = "sw";
        private const string typeAttributeName = "type";

        /// <summary>
        /// Values for the "type" attribute, which the JSON writer reads to decide how each element
        /// is emitted.
        /// </summary>
        private const string arrayTypeAttributeValue = "array";
        private const string objectTypeAttributeValue = "object";
        private const string stringTypeAttributeValue = "string";
        private const string numberTypeAttributeValue = "number";
        private const string nullTypeAttributeValue = "null";

        /// <summary>
        /// シリアライズ
        /// </summary>
        public string Serialize(IEnumerable<WarrantyData> units) {
            // An empty sequence yields an empty string rather than a request with an empty data
            // object.
            if (units.Count() == 0) {
                return string.Empty;
            }

            using (var stream = new MemoryStream()) {
                using (XmlDictionaryWriter writer = JsonReaderWriterFactory.CreateJsonWriter(stream)) {
                    WriteDocumentTo(writer, units);
                }
                // The stream is read only after the writer's using block has ended, so everything
                // the writer buffered has been flushed into it.
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }
        
        protected virtual void WriteDocumentTo(XmlDictionaryWriter writer, IEnumerable<WarrantyData> units) {
            writer.WriteStartDocument();
            WriteRootTo(writer, units);
            writer.WriteEndDocument();
        }

        /// <summary>
        /// Produces {"request":{...}}; the two WriteEndElement calls close request and then root.
        /// </summary>
        protected virtual void WriteRootTo(XmlDictionaryWriter writer, IEnumerable<WarrantyData> units) {
            writer.WriteStartElement(rootElementName);
            writer.WriteAttributeString(typeAttributeName, objectTypeAttributeValue);
            writer.WriteStartElement(requestElementName);
            writer.WriteAttributeString(typeAttributeName, objectTypeAttributeValue);

            WriteRootElementTo(writer, units);
            
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        /// <summary>
        /// Member order in the output follows the order of these three calls.
        /// </summary>
        protected virtual void WriteRootElementTo(XmlDictionaryWriter writer, IEnumerable<WarrantyData> units) {
            WriteAuthDataTo(writer);
            WriteAccessDataTo(writer);
            WriteUnitDataTo(writer, units);
        }

        private void WriteAuthDataTo(XmlDictionaryWriter writer) {
            writer.WriteStartElement(authElementName);
            writer.WriteAttributeString(typeAttributeName, objectTypeAttributeValue);

            // Each definition maps this new authentication object to one named value, written as a
            // member of "auth".
            var auth = new ServiceSupportAuthentication();
            foreach (var def in WarrantyDifinitions.RequestAuthDefinition) {
                WriteUnitDataItemTo(writer, new WarrantyDataItem(){
                    Category = def.Category,
                    Name = def.Name,
                    Value = def.GetRequestData(auth)
                });
            }

            writer.WriteEndElement();
        }

        private void WriteAccessDataTo(XmlDictionaryWriter writer) {
            writer.WriteStartElement(accessElementName);
            writer.WriteAttributeString(typeAttributeName, objectTypeAttributeValue);

            var key = new ServiceSupportAccessKey();
            foreach (var def in WarrantyDifinitions.RequestAccessKeyDefinition) {
                WriteUnitDataItemTo(writer, new WarrantyDataItem(){
                    Category = def.Category,
                    Name = def.Name,
                    Value = def.GetRequestData(key)
                });
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Every unit is written into the same "data" object, using "data" as the category to
        /// select its items.
        /// </summary>
        private void WriteUnitDataTo(XmlDictionaryWriter writer, IEnumerable<WarrantyData> units) {
            writer.WriteStartElement(dataElementName);
            writer.WriteAttributeString(typeAttributeName, objectTypeAttributeValue);

            foreach (var unit in units) {
                WriteUnitDataCategoryTo(writer, dataElementName, unit);
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Items are written in two passes: first every item whose name does not start with "sw",
        /// as plain members, then the "sw" items, collected into WarrantySwitchInfo. The "sw" array
        /// is written even when no switch items exist, but a unit lacking the category writes
        /// nothing at all.
        /// </summary>
        protected virtual void WriteUnitDataCategoryTo(XmlDictionaryWriter writer, string category, WarrantyData unit) {
            if (!unit.HasCategory(category)) {
                return;
            }

            unit.ForEachCategoryOfWarranty(category, item => {
                if (!item.Name.StartsWith(switchElementName)) {
                    WriteUnitDataItemTo(writer, item);
                }
                });

            var sw = new WarrantySwitchInfo();
            unit.ForEachCategoryOfWarranty(category, item => {
                if (item.Name.StartsWith(switchElementName)) {
                    // Passes each switch item's serial number with its name and value; whatever
                    // WarrantySwitchInfo.Get returns is what gets written.
                    sw.Set(item.SerialNo, new KeyValuePair<string,object>(item.Name, item.Value));
                }
                });
            WriteSwDataTo(writer, sw.Get());
        }

        protected virtual void WriteUnitDataItemTo(XmlDictionaryWriter writer, WarrantyDataItem item) {
            writer.WriteStartElement(item.Name);
            WriteValueTo(writer, item.Value);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Only the inner dictionaries are emitted: each becomes one object in the "sw" array, and
        /// the outer keys do not appear in the JSON.
        /// </summary>
        protected virtual void WriteSwDataTo(XmlDictionaryWriter writer, Dictionary<string, Dictionary<string, object>> item) {
            writer.WriteStartElement(switchElementName);
            writer.WriteAttributeString(typeAttributeName, arrayTypeAttributeValue);

            foreach (var pair in item) {
                writer.WriteStartElement(itemElementName);
                writer.WriteAttributeString(typeAttributeName, objectTypeAttributeValue);

                foreach (var subpair in pair.Value) {
                    writer.WriteStartElement(subpair.Key);
                    WriteValueTo(writer, subpair.Value);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Must be called right after WriteStartElement, because the type attribute has to come
        /// before any content. Examples: null gives "x":null, 5 gives "x":5, "abc" gives "x":"abc",
        /// and new[]{1,2} gives "x":[1,2].
        /// </summary>
        protected virtual void WriteValueTo(XmlDictionaryWriter writer, object value) {
            if (value == null) {
                WriteNullValueTo(writer);
                return;
            }
            
            var type = value.GetType();
            // Every value type takes the number branch, and any non-array reference type is
            // written as a string.
            if (type.IsValueType) {
                WriteNumberValueTo(writer, value);
            } else if (type.IsArray) {
                WriteArrayValueTo(writer, value);
            } else {
                WriteStringValueTo(writer, value);
            }
        }

        protected virtual void WriteArrayValueTo(XmlDictionaryWriter writer, object value) {
            writer.WriteAttributeString(typeAttributeName, arrayTypeAttributeValue);

            // Each element becomes an "item" child typed by its own runtime type, so nested arrays
            // recurse through WriteValueTo.
            foreach (var item in (Array)value) {
                writer.WriteStartElement(itemElementName);

                WriteValueTo(writer, item);

                writer.WriteEndElement();
            }

        }

        protected virtual void WriteNullValueTo(XmlDictionaryWriter writer) {
            writer.WriteAttributeString(typeAttributeName, nullTypeAttributeValue);
        }

        protected virtual void WriteNumberValueTo(XmlDictionaryWriter writer, object value) {
            writer.WriteAttributeString(typeAttributeName, numberTypeAttributeValue);
            writer.WriteValue(value);
        }

        protected virtual void WriteStringValueTo(XmlDictionaryWriter writer, object value) {
            writer.WriteAttributeString(typeAttributeName, stringTypeAttributeValue);
            writer.WriteValue(value);
        }
    }
}

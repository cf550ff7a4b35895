/*
 * Reads a road feature: its id from any id attribute regardless of prefix, names as string
 * attributes, bounding box, creation date and function, plus the traffic-area and
 * auxiliary-traffic-area properties, each handed to its own parser. Children not named here are
 * ignored, and single-valued properties keep their last occurrence.
 */
using AntFarmUD.Kernel;
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Xml;

namespace AntFarmUD.Types.GML {
    internal class tran_Road {
        /// <summary>
        /// Gml Id
        /// </summary>
        public string Id { get; internal set; }

        /// <summary>
        /// List of String Attributes
        /// </summary>
        public List<gen_StringAttribute> StringAttributes { get; internal set; }

        internal gml_BoundedBy GmlBoundedBy { get; set; }

        /// <summary>
        /// Creation Date
        /// </summary>
        public DateTime CreationDate { get; internal set; }

        public tran_TrafficArea TranTrafficArea { get; private set; }

        public tran_AuxiliaryTrafficArea TranAuxiliaryTrafficArea { get; private set; }

        public tran_Function TranFunction { get; private set; }


        internal tran_Road() {
        }

        internal tran_Road(XmlNode node) {
            var element = node as XmlElement;
            if (element != null) {
                StringAttributes = new List<gen_StringAttribute>();
                if (element.HasAttributes) {
                    foreach (XmlAttribute attribute in element.Attributes) {
                        switch (attribute.LocalName) {
                            case "id":
                                Id = attribute.Value;
                                break;
                        }
                    }
                }

                foreach (XmlNode n in element.ChildNodes) {
                    switch (n.Name) {
                        case "name":
                        case "gml:name":
                            // Names are kept as string attributes rather than as gml_Name, and
                            // each name child adds one entry.
                            StringAttributes.Add(new gen_StringAttribute(n));
                            break;
                        case "gml:boundedBy":
                            GmlBoundedBy = new gml_BoundedBy(n);
                            break;
                        // Only the unprefixed name matches here, so a core:creationDate child is
                        // not read, and an unparsable date leaves default(DateTime).
                        case "creationDate":
                            DateTime resultCreationDate;
                            if (DateTime.TryParse(n.InnerText, out resultCreationDate)) {
                                CreationDate = resultCreationDate;
                            }
                            break;
                        case "tran:trafficArea":
                            TranTrafficArea = new tran_TrafficArea(n);
                            break;
                        case "tran:function":
                            TranFunction = new tran_Function(n);
                            break;
                        case "tran:auxiliaryTrafficArea":
                            // The property element is passed whole; tran_AuxiliaryTrafficArea
                            // looks inside it for the feature element.
                            TranAuxiliaryTrafficArea = new tran_AuxiliaryTrafficArea(n);
                            break;
                    }
                }
            }
        }
    }
}

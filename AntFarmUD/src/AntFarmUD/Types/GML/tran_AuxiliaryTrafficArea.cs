/*
 * Reads the content of a road's auxiliary-traffic-area property into one object. The node handed
 * in is the property element, and its child may be a tran:TrafficArea or a
 * tran:AuxiliaryTrafficArea element; both are read by the same rules. Each supplies the id, name,
 * bounding box, creation date, external reference, generic attributes, class, function, usage,
 * surface material and LoD2 multi-surface geometry. Single-valued fields are overwritten by later
 * occurrences, while generic attributes accumulate in document order, so when both wrapper kinds
 * appear the result mixes their content.
 */
using AntFarmUD.Kernel;
using System;
using System.Collections.Generic;
using System.Xml;

namespace AntFarmUD.Types.GML {
    internal class tran_AuxiliaryTrafficArea {
        /// <summary>
        /// Read from any attribute whose local name is id, so gml:id and other prefixes both match;
        /// if both wrapper kinds appear, the id from the later one is kept.
        /// </summary>
        internal string Id { get; private set; }

        /// <summary>
        /// Null when the feature has no gml:name child.
        /// </summary>
        public gml_Name GmlName { get; private set; }
        /// <summary>
        /// List of String Attributes
        /// </summary>
        public List<gen_StringAttribute> StringAttributes { get; private set; }

        /// <summary>
        /// List of Double Attributes
        /// </summary>
        public List<gen_DoubleAttribute> DoubleAttributes { get; private set; }

        /// <summary>
        /// List of Integer Attributes
        /// </summary>
        public List<gen_IntAttribute> IntAttributes { get; private set; }

        /// <summary>
        /// Parsed from gml:boundedBy; null when absent.
        /// </summary>
        internal gml_BoundedBy GmlBoundedBy { get; private set; }

        /// <summary>
        /// Creation Date
        /// </summary>
        public DateTime CreationDate { get; private set; }

        /// <summary>
        /// Built from the last externalReference or core:externalReference child; null if there is
        /// none.
        /// </summary>
        internal core_ExternalReference ExternalReference { get; private set; }

        public tran_Class TranClass { get; private set; }

        public tran_Function TranFunction { get; private set; }

        public tran_Usage TranUsage { get; private set; }

        public tran_SurfaceMaterial TranSurfaceMaterial { get; private set; }

        /// <summary>
        /// Holds the LoD2 geometry; its multi-surface passes no dimension down, so the coordinates
        /// depend on each posList's own srsDimension attribute.
        /// </summary>
        internal tran_LoD2MultiSurface TranLoD2MultiSurface { get; private set; }

        internal tran_AuxiliaryTrafficArea(XmlNode node) {
            // The lists are created before the element check, so they exist even for a non-element
            // node.
            StringAttributes = new List<gen_StringAttribute>();
            DoubleAttributes = new List<gen_DoubleAttribute>();
            IntAttributes = new List<gen_IntAttribute>();
            var element = node as XmlElement;
            if (element != null) {
                if (element.HasAttributes) {
                }

                // Only the direct children of the property element are inspected here; the
                // feature's own content is read one level further down.
                if (element.HasChildNodes) {
                    foreach (XmlNode n in element.ChildNodes) {
                        switch (n.Name) {
                            // Children are matched by qualified name, so the prefix in the file
                            // must be exactly tran.
                            case "tran:TrafficArea":
                                var trafficAreaElement = n as XmlElement;
                                if (trafficAreaElement != null) {
                                    if (trafficAreaElement.HasAttributes) {
                                        foreach (XmlAttribute attribute in trafficAreaElement.Attributes) {
                                            // LocalName ignores the prefix, unlike the child-name
                                            // matching below.
                                            switch (attribute.LocalName) {
                                                case "id":
                                                    Id = attribute.Value;
                                                    break;
                                            }
                                        }
                                    }

                                    if (trafficAreaElement.HasChildNodes) {
                                        foreach (XmlNode cn in trafficAreaElement.ChildNodes) {
                                            switch (cn.Name) {
                                                case "gml:name":
                                                    // gml_Name keeps only the element's text.
                                                    GmlName = new gml_Name(cn);
                                                    break;
                                                case "gml:boundedBy":
                                                    // The bounding box is read by gml_BoundedBy; a
                                                    // second gml:boundedBy replaces the first.
                                                    GmlBoundedBy = new gml_BoundedBy(cn);
                                                    break;
                                                // Both the unprefixed and the core-prefixed forms
                                                // are accepted.
                                                case "creationDate":
                                                case "core:creationDate":
                                                    DateTime resultCreationDate;
                                                    // DateTime.TryParse uses the current culture; on
                                                    // failure the earlier value is kept.
                                                    if (DateTime.TryParse(cn.InnerText, out resultCreationDate)) {
                                                        CreationDate = resultCreationDate;
                                                    }
                                                    break;
                                                case "externalReference":
                                                case "core:externalReference":
                                                    // With several external references only the last one
                                                    // is kept.
                                                    ExternalReference = new core_ExternalReference(cn);
                                                    break;
                                                case "gen:doubleAttribute":
                                                    // Each generic attribute child is parsed by its own
                                                    // type and appended in document order.
                                                    DoubleAttributes.Add(new gen_DoubleAttribute(cn));
                                                    break;
                                                case "gen:intAttribute":
                                                    IntAttributes.Add(new gen_IntAttribute(cn));
                                                    break;
                                                case "gen:stringAttribute":
                                                    StringAttributes.Add(new gen_StringAttribute(cn));
                                                    break;
                                                case "tran:class":
                                                    // Class, function, usage and surface material each
                                                    // keep only their last occurrence, and each stays
                                                    // null when absent.
                                                    TranClass = new tran_Class(cn);
                                                    break;
                                                case "tran:function":
                                                    TranFunction = new tran_Function(cn);
                                                    break;
                                                case "tran:usage":
                                                    TranUsage = new tran_Usage(cn);
                                                    break;
                                                case "tran:surfaceMaterial":
                                                    TranSurfaceMaterial = new tran_SurfaceMaterial(cn);
                                                    break;
                                                case "tran:lod2MultiSurface":
                                                    // The geometry is read from the gml:MultiSurface
                                                    // inside this property.
                                                    TranLoD2MultiSurface = new tran_LoD2MultiSurface(cn);
                                                    break;
                                            }
                                        }
                                    }
                                }
                                break;
                            // Handled the same way as tran:TrafficArea above; if both wrappers
                            // occur, fields read later overwrite those read earlier, and the
                            // attribute lists hold entries from both.
                            case "tran:AuxiliaryTrafficArea":
                                var auxiliaryTrafficAreaElement = n as XmlElement;
                                if (auxiliaryTrafficAreaElement != null) {
                                    if (auxiliaryTrafficAreaElement.HasAttributes) {
                                        foreach (XmlAttribute attribute in auxiliaryTrafficAreaElement.Attributes) {
                                            switch (attribute.LocalName) {
                                                case "id":
                                                    Id = attribute.Value;
                                                    break;
                                            }
                                        }
                                    }
                                    if (auxiliaryTrafficAreaElement.HasChildNodes) {
                                        foreach (XmlNode cn in auxiliaryTrafficAreaElement.ChildNodes) {
                                            switch (cn.Name) {
                                                case "gml:name":
                                                    GmlName = new gml_Name(cn);
                                                    break;
                                                case "gml:boundedBy":
                                                    GmlBoundedBy = new gml_BoundedBy(cn);
                                                    break;
                                                case "creationDate":
                                                case "core:creationDate":
                                                    DateTime resultCreationDate;
                                                    // An unparsable date here leaves whatever value is
                                                    // already set, which may come from a
                                                    // tran:TrafficArea wrapper read earlier.
                                                    if (DateTime.TryParse(cn.InnerText, out resultCreationDate)) {
                                                        CreationDate = resultCreationDate;
                                                    }
                                                    break;
                                                case "externalReference":
                                                case "core:externalReference":
                                                    ExternalReference = new core_ExternalReference(cn);
                                                    break;
                                                case "gen:doubleAttribute":
                                                    DoubleAttributes.Add(new gen_DoubleAttribute(cn));
                                                    break;
                                                case "gen:intAttribute":
                                                    IntAttributes.Add(new gen_IntAttribute(cn));
                                                    break;
                                                case "gen:stringAttribute":
                                                    StringAttributes.Add(new gen_StringAttribute(cn));
                                                    break;
                                                case "tran:class":
                                                    TranClass = new tran_Class(cn);
                                                    break;
                                                case "tran:function":
                                                    TranFunction = new tran_Function(cn);
                                                    break;
                                                case "tran:usage":
                                                    TranUsage = new tran_Usage(cn);
                                                    break;
                                                case "tran:surfaceMaterial":
                                                    TranSurfaceMaterial = new tran_SurfaceMaterial(cn);
                                                    break;
                                                case "tran:lod2MultiSurface":
                                                    // A later tran:lod2MultiSurface replaces the
                                                    // geometry read from either wrapper.
                                                    TranLoD2MultiSurface = new tran_LoD2MultiSurface(cn);
                                                    break;
                                            }
                                        }
                                    }
                                }
                                break;
                        }
                    }
                }
            }
        }


    }
}

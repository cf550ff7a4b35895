/*
 * Parses a traffic area from the GML property element that wraps it. The wrapper's own attributes
 * are not read; the data comes from its tran:TrafficArea child. That child's id attribute is read,
 * then its children are dispatched by prefixed name: single-valued parts go to their parser types,
 * and repeatable generic attributes are appended to typed lists. tran_Track builds one of these
 * from its tran:trafficArea child.
 */
using AntFarmUD.Translation.ISO19136;
using System;
using System.Collections.Generic;
using System.Xml;
using AntFarmUD;

namespace AntFarmUD.Types.GML
{
    internal class tran_TrafficArea
    {
        #region Properties

        /// <summary>
        /// Comes from the inner tran:TrafficArea element, not from the wrapping property element.
        /// </summary>
        internal string Id { get; private set; }
        /// <summary>
        /// Here gml:name gives a single gml_Name, whereas tran_Track collects names into its string
        /// attribute list.
        /// </summary>
        public gml_Name GmlName { get; private set; }
        public List<gen_StringAttribute> StringAttributes { get; private set; }
        public List<gen_DoubleAttribute> DoubleAttributes { get; private set; }
        public List<gen_IntAttribute> IntAttributes { get; private set; }
        internal gml_BoundedBy GmlBoundedBy { get; private set; }
        public DateTime CreationDate { get; private set; }
        internal core_ExternalReference ExternalReference { get; private set; }
        public tran_Class TranClass { get; private set; }
        public tran_Function TranFunction { get; private set; }
        public tran_Usage TranUsage { get; private set; }
        public tran_SurfaceMaterial TranSurfaceMaterial { get; private set; }
        internal tran_LoD2MultiSurface TranLoD2MultiSurface { get; private set; }
        #endregion

        internal tran_TrafficArea(XmlNode node)
        {
            // The three lists are created before the element check, so they are never null after
            // construction, even for a non-element node; they may be empty.
            StringAttributes = new List<gen_StringAttribute>();
            DoubleAttributes = new List<gen_DoubleAttribute>();
            IntAttributes = new List<gen_IntAttribute>();
            var element = node as XmlElement;
            if (element != null)
            {
                if (element.HasAttributes)
                {
                }
                if (element.HasChildNodes)
                {
                    // Whitespace and other children whose name is not tran:TrafficArea fall
                    // through the switch untouched.
                    foreach (XmlNode childNode in element.ChildNodes)
                    {
                        switch (childNode.Name)
                        {
                            // If the wrapper holds several tran:TrafficArea children, all are read
                            // into this one object: later ones overwrite the id and single-valued
                            // parts and append to the lists.
                            case "tran:TrafficArea":
                                var trafficArea = childNode as XmlElement;
                                if (trafficArea == null) continue;

                                if (trafficArea.HasAttributes)
                                {
                                    foreach (XmlAttribute attribute in trafficArea.Attributes)
                                    {
                                        switch (attribute.LocalName)
                                        {
                                            // Matched on local name, so gml:id is taken regardless
                                            // of its prefix.
                                            case "id":
                                                Id = attribute.Value;
                                                break;
                                        }
                                    }
                                }

                                if (trafficArea.HasChildNodes)
                                {
                                    foreach (XmlNode taNode in trafficArea.ChildNodes)
                                    {
                                        // Dispatch uses the literal prefixed names, so children
                                        // that use other prefixes for the same namespaces are
                                        // skipped.
                                        switch (taNode.Name)
                                        {
                                            case "gml:name":
                                                GmlName = new gml_Name(taNode);
                                                break;
                                            case "gml:boundedBy":
                                                GmlBoundedBy = new gml_BoundedBy(taNode);
                                                break;
                                            case "creationDate":
                                                DateTime date;
                                                // An unparsable date leaves CreationDate at
                                                // DateTime.MinValue.
                                                if (DateTime.TryParse(taNode.InnerText, out date))
                                                {
                                                    CreationDate = date;
                                                }
                                                break;
                                            case "externalReference":
                                                ExternalReference = new core_ExternalReference(taNode);
                                                break;
                                            // gen: attributes may repeat, so each one is appended
                                            // rather than replacing the previous one.
                                            case "gen:doubleAttribute":
                                                DoubleAttributes.Add(new gen_DoubleAttribute(taNode));
                                                break;
                                            case "gen:intAttribute":
                                                IntAttributes.Add(new gen_IntAttribute(taNode));
                                                break;
                                            case "gen:stringAttribute":
                                                StringAttributes.Add(new gen_StringAttribute(taNode));
                                                break;
                                            // class, function, usage and surfaceMaterial are
                                            // single-valued: a second occurrence replaces the
                                            // first.
                                            case "tran:class":
                                                TranClass = new tran_Class(taNode);
                                                break;
                                            case "tran:function":
                                                TranFunction = new tran_Function(taNode);
                                                break;
                                            case "tran:usage":
                                                TranUsage = new tran_Usage(taNode);
                                                break;
                                            case "tran:surfaceMaterial":
                                                TranSurfaceMaterial = new tran_SurfaceMaterial(taNode);
                                                break;
                                            // The LoD2 multi-surface holds the geometry; it stays
                                            // null when the child is absent.
                                            case "tran:lod2MultiSurface":
                                                TranLoD2MultiSurface = new tran_LoD2MultiSurface(taNode);
                                                break;
                                        }
                                    }
                                }
                                // This break leaves the outer switch; the loop goes on to the
                                // wrapper's next child.
                                break;
                        }
                    }
                }
            }
        }
    }
}

/*
 * Reads a polygon's gml:id and its exterior boundary only. The gml:LinearRing inside gml:exterior
 * becomes LinearRing, parsed with the caller's srsDimension, and any other child, such as an
 * interior ring, is ignored.
 */
using System.Xml;

namespace AntFarmUD.Types.GML {
    internal class gml_Polygon {
        internal string Id { get; private set; }
        /// <summary>
        /// Left at the enum's default when there is no gml:exterior child.
        /// </summary>
        internal gml_PolygonType PolygonType { get; private set; }
        internal gml_LinearRing LinearRing { get; private set; }

        internal gml_Polygon() {
        }

        internal gml_Polygon(XmlNode node, int srsDimension) {
            var element = node as XmlElement;
            if (element != null) {
                if (element.HasAttributes) {
                    foreach (XmlAttribute attribute in element.Attributes) {
                        switch (attribute.Name) {
                            case "gml:id":
                                Id = attribute.Value;
                                break;
                        }
                    }
                }
                foreach (XmlNode n in element.ChildNodes) {
                    switch (n.Name) {
                        case "gml:exterior":
                            // Set as soon as gml:exterior is seen, even if it holds no LinearRing,
                            // so Exterior does not guarantee that LinearRing is non-null.
                            PolygonType = gml_PolygonType.Exterior;
                            foreach (XmlNode cn in n.ChildNodes) {
                                switch (cn.Name) {
                                    case "gml:LinearRing":
                                        // With several rings inside the exterior, the last one is
                                        // kept.
                                        LinearRing = new gml_LinearRing(cn, srsDimension);
                                        break;
                                }
                            }
                            break;
                    }
                }
            }
        }
    }
}

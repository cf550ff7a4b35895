/*
 * Holds one surface member. It is either an xlink:href reference to a surface defined elsewhere or
 * an inline gml:Polygon or nested gml:CompositeSurface, each parsed with the srsDimension passed
 * down.
 */
using System.Xml;

namespace AntFarmUD.Types.GML {
    internal class gml_SurfaceMember {
        /// <summary>
        /// Stores the reference text as written; it is not resolved here.
        /// </summary>
        internal string HRef { get; private set; }
        internal gml_Polygon GmlPolygon { get; private set; }
        internal gml_CompositeSurface GmlCompositeSurface { get; private set; }

        internal gml_SurfaceMember() {
        }

        /// <summary>
        /// Constructor for CityGML SurfaceMember encoding.
        /// </summary>
        /// <param name="node">GML node.</param>
        internal gml_SurfaceMember(XmlNode node, int srsDimension = -1) {
            var element = node as XmlElement;
            if (element != null) {
                if (element.HasAttributes) {
                    foreach (XmlAttribute attribute in element.Attributes) {
                        switch (attribute.Name) {
                            case "xlink:href":
                                HRef = attribute.Value;
                                break;
                        }
                    }
                }

                // A member that has only an href has no child geometry, so both geometry
                // properties stay null; if several geometries of one kind appear, the last one
                // wins.
                foreach (XmlNode n in element.ChildNodes) {
                    switch (n.Name) {
                        case "gml:Polygon":
                            GmlPolygon = new gml_Polygon(n, srsDimension);
                            break;
                        case "gml:CompositeSurface":
                            // A nested composite recurses back through gml_CompositeSurface, which
                            // again creates surface members.
                            GmlCompositeSurface = new gml_CompositeSurface(n, srsDimension);
                            break;
                    }
                }
            }
        }
    }
}

/*
 * Reads a solid's exterior shell. The gml:CompositeSurface inside gml:exterior is parsed with a
 * dimension that flows down through surface members and polygons to each linear ring's posList. A
 * positive srsDimension attribute on the solid replaces the caller's dimension before any child is
 * read.
 */
using AntFarmUD.Kernel;
using System.Xml;

namespace AntFarmUD.Types.GML {
    internal class gml_Solid {
        internal gml_CompositeSurface CompositeSurface { get; private set; }
        /// <summary>
        /// Stays None unless a gml:exterior child is found.
        /// </summary>
        internal gml_SolidType SolidType { get; private set; } = gml_SolidType.None;

        internal gml_Solid() {
        }

        internal gml_Solid(XmlNode node, int sourceDimension = -1) {
            var element = node as XmlElement;
            if (element != null) {
                if (element.HasAttributes) {
                    foreach (XmlAttribute attribute in element.Attributes) {
                        switch (attribute.Name) {
                            case "srsDimension":
                                int dimension;
                                if (int.TryParse(attribute.Value, out dimension)) {
                                    if (dimension > 0) {
                                        sourceDimension = dimension;
                                    }
                                }
                                break;
                        }
                    }
                }

                // Attributes are processed first, so the dimension is settled before the children
                // use it.
                foreach (XmlNode n in element.ChildNodes) {
                    switch (n.Name) {
                        case "gml:exterior":
                            // Marked Exterior even when no CompositeSurface is inside, so
                            // CompositeSurface may still be null.
                            SolidType = gml_SolidType.Exterior;
                            foreach (XmlNode cn in n.ChildNodes) {
                                switch (cn.Name) {
                                    case "gml:CompositeSurface":
                                        CompositeSurface = new gml_CompositeSurface(cn, sourceDimension);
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

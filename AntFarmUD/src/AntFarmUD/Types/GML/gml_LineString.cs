/*
 * Wraps the gml:posList child of a line-string element; if several appear the last one wins, and
 * with none PosList stays null.
 */
using System.Xml;

namespace AntFarmUD.Types.GML {
    internal class gml_LineString {
        internal gml_PosList PosList { get; private set; }

        internal gml_LineString() {
        }

        internal gml_LineString(System.Xml.XmlNode node) {
            var element = node as XmlElement;
            if (element != null) {
                foreach (System.Xml.XmlNode n in element.ChildNodes) {
                    switch (n.Name) {
                        case "gml:posList":
                            // No source dimension is given, so the posList relies on its own
                            // srsDimension attribute.
                            PosList = new gml_PosList(n);
                            break;
                    }
                }

            }
        }
    }
}

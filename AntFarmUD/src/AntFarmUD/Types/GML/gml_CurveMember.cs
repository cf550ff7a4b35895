/*
 * Gathers the gml:LineString children of a curve-member node into LineStrings in document order; a
 * node that is not an element yields an empty list rather than null.
 */
using System.Collections.Generic;
using System.Xml;

namespace AntFarmUD.Types.GML {
    internal class gml_CurveMember {
        internal List<gml_LineString> LineStrings { get; private set; }

        internal gml_CurveMember() {
            LineStrings = new List<gml_LineString>();
        }

        /// <summary>
        /// Constructor for CityGML CurveMembers encoding.
        /// </summary>
        /// <param name="node">GML node.</param>
        internal gml_CurveMember(XmlNode node) {
            LineStrings = new List<gml_LineString>();
            var element = node as XmlElement;
            if (element != null) {
                foreach (XmlNode n in element.ChildNodes) {
                    switch (n.Name) {
                        case "gml:LineString":
                            // Each line string parses its own gml:posList with no dimension passed
                            // in, so the posList's srsDimension attribute decides how values are
                            // grouped.
                            LineStrings.Add(new gml_LineString(n));
                            break;
                    }
                }
            }
        }
    }
}

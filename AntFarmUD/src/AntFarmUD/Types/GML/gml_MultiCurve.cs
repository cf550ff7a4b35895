/*
 * Builds one gml_CurveMember per gml:curveMember child in document order, so a multi-curve
 * resolves as MultiCurve, CurveMember, LineString, PosList; non-element input leaves CurveMembers
 * empty.
 */
using System.Collections.Generic;
using System.Xml;

namespace AntFarmUD.Types.GML {
    internal class gml_MultiCurve {
        internal List<gml_CurveMember> CurveMembers { get; private set; }

        internal gml_MultiCurve() {
            CurveMembers = new List<gml_CurveMember>();
        }

        /// <summary>
        /// Constructor for CityGML MultiCurve encoding.
        /// </summary>
        /// <param name="node">GML node.</param>
        internal gml_MultiCurve(XmlNode node) {
            // The list is created before the element check, so callers can iterate it without a
            // null test.
            CurveMembers = new List<gml_CurveMember>();
            var element = node as XmlElement;
            if (element != null) {
                foreach (XmlNode n in element.ChildNodes) {
                    switch (n.Name) {
                        case "gml:curveMember":
                            CurveMembers.Add(new gml_CurveMember(n));
                            break;
                    }
                }
            }
        }
    }
}

/*
 * Wraps a LOD2 terrain intersection and parses its gml:MultiCurve child into gml_MultiCurve. A
 * node that is not an element, or has no such child, leaves MultiCurve null.
 */
using System.Xml;

namespace AntFarmUD.Types.GML
{
    internal class bldg_Lod2TerrainIntersection
    {
        internal gml_MultiCurve MultiCurve { get; private set; }

        internal bldg_Lod2TerrainIntersection()
        {
        }

        internal bldg_Lod2TerrainIntersection(XmlNode node)
        {
            if(node is XmlElement element)
            {
                foreach(XmlNode childNode in element.ChildNodes)
                {
                    // Requires the exact, case-sensitive name "gml:MultiCurve"; the last match
                    // wins.
                    string name = childNode.Name;
                    switch(name)
                    {
                        case "gml:MultiCurve":
                            MultiCurve = new gml_MultiCurve(childNode);
                            break;
                        default:
                            break;
                    }
                }
            }
        }
    }
}

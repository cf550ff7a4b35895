/*
 * Wraps a LOD2 solid property, parsing its gml:Solid child into gml_Solid. The last match wins; if
 * there is none, Solid stays null.
 */
using System.Security.Cryptography;
using System.Xml;

namespace AntFarmUD.Types.GML
{
    internal class bldg_Lod2Solid
    {
        internal gml_Solid Solid { get; set; }

        internal bldg_Lod2Solid()
        {
        }

        /// <summary>
        /// sourceDimension is passed through unchanged to gml_Solid; it is -1 when the caller
        /// supplies none.
        /// </summary>
        internal bldg_Lod2Solid(XmlNode node, int sourceDimension = -1)
        {
            foreach(XmlNode childNode in node.ChildNodes)
            {
                string name = childNode.Name;
                switch(name)
                {
                    case "gml:Solid":
                        Solid = new gml_Solid(childNode, sourceDimension);
                        break;
                    default:
                        break;
                }
            }
        }
    }
}

/*
 * Wraps one bldg:boundedBy element and turns its thematic surface child into a bldg_Surface tagged
 * with the matching surface type. A node that is not an element, or has no recognised surface
 * child, leaves Surface null.
 */
using System;
using System.Xml;

namespace AntFarmUD.Types.GML
{
    internal class bldg_BoundedBy
    {
        internal bldg_Surface Surface { get; private set; }
        internal bldg_BoundedBy()
        {
        }

        internal bldg_BoundedBy(XmlNode node)
        {
            if(node is XmlElement element)
            {
                foreach(XmlNode childNode in element.ChildNodes)
                {
                    // LocalName drops the prefix and lowercasing ignores case, so
                    // "bldg:WallSurface" and "wallsurface" both match. If several surface children
                    // appear, the last one replaces the others.
                    string name = childNode.LocalName.ToLower();
                    switch(name)
                    {
                        case "wallsurface":
                            Surface = new bldg_Surface(childNode, bldg_SurfaceType.WallSurface);
                            break;
                        case "roofsurface":
                            Surface = new bldg_Surface(childNode, bldg_SurfaceType.RoofSurface);
                            break;
                        case "groundsurface":
                            Surface = new bldg_Surface(childNode, bldg_SurfaceType.GroundSurface);
                            break;
                        case "closuresurface":
                            Surface = new bldg_Surface(childNode, bldg_SurfaceType.ClosureSurface);
                            break;
                        default:
                            break;
                    }
                }
            }
        }
    }
}

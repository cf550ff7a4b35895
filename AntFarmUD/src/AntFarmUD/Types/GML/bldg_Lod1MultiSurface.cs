/*
 * Wraps a LOD1 multi-surface property and parses its MultiSurface child into bldg_MultiSurface.
 * The last matching child wins, and Surface stays null if none is found.
 */
using System;
using System.Xml;

namespace AntFarmUD.Types.GML
{
    internal class bldg_Lod1MultiSurface
    {
        internal bldg_MultiSurface MultiSurface { get; private set; }

        internal bldg_Lod1MultiSurface()
        {
        }

        internal bldg_Lod1MultiSurface(XmlNode node)
        {
            foreach (XmlNode childNode in node.ChildNodes)
            {
                // LocalName plus lowercasing ignores both prefix and case.
                string name = childNode.LocalName.ToLower();
                switch (name)
                {
                    case "multisurface":
                        MultiSurface = new bldg_MultiSurface(childNode);
                        break;
                    default:
                        break;
                }
            }
        }
    }
}

/*
 * Parses a multi-surface element into its id, its srsDimension, and a list of surface members. The
 * dimension read from the attributes is handed to every member as it is constructed. A node that
 * is not an element leaves SurfaceMembers null.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace AntFarmUD.Types.GML
{
    internal class bldg_MultiSurface
    {
        internal string Id { get; private set; }
        internal List<gml_SurfaceMember> SurfaceMembers { get; private set; }
        /// <summary>
        /// Stays 0 when the srsDimension attribute is absent or not an integer.
        /// </summary>
        internal int SrsDimension { get; private set; }

        internal bldg_MultiSurface()
        {
        }

        internal bldg_MultiSurface(XmlNode node)
        {
            if (node is XmlElement element)
            {
                SurfaceMembers = new List<gml_SurfaceMember>();
                if (element.HasAttributes)
                {
                    foreach (XmlAttribute attr in element.Attributes)
                    {
                        string name = attr.Name;
                        switch (name)
                        {
                            case "gml:id":
                                Id = attr.Value;
                                break;
                            // The attribute name is matched exactly and unprefixed.
                            case "srsDimension":
                                if (int.TryParse(attr.Value, out int dimension))
                                {
                                    SrsDimension = dimension;
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }
                // Attributes are processed before the children, so SrsDimension is already set
                // when members are built. srsDimension="3" gives each member 3; a missing
                // attribute gives 0.
                foreach (XmlNode childNode in element.ChildNodes)
                {
                    string name = childNode.LocalName.ToLower();
                    switch (name)
                    {
                        case "surfacemember":
                            SurfaceMembers.Add(new gml_SurfaceMember(childNode, SrsDimension));
                            break;
                        default:
                            break;
                    }
                }
            }
        }
    }
}

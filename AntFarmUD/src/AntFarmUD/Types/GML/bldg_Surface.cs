/*
 * Parses a thematic surface element such as a wall or roof surface. It reads the gml:id, the
 * creation date, the LOD2 multi-surface, and any generic string and double attributes. Children
 * are matched by lowercased local name, so prefixes are ignored. The surface type comes from the
 * caller rather than from the XML.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace AntFarmUD.Types.GML
{
    internal class bldg_Surface
    {
        internal string Id { get; private set; }
        internal DateTime CreationDate { get; private set; }
        internal bldg_Lod2MultiSurface Lod2MultiSurface { get; private set; }
        internal List<gen_StringAttribute> StringAttributes { get; private set; }
        internal List<gen_DoubleAttribute> DoubleAttributes { get; private set; }
        /// <summary>
        /// Holds None only until the parsing constructor finishes; that constructor always
        /// overwrites it with its type argument.
        /// </summary>
        internal bldg_SurfaceType SurfaceType { get; private set; } = bldg_SurfaceType.None;

        internal bldg_Surface()
        {
            DoubleAttributes = new List<gen_DoubleAttribute>();
            StringAttributes = new List<gen_StringAttribute>();
        }

        internal bldg_Surface(XmlNode node, bldg_SurfaceType type)
        {
            // For a node that is not an element, both attribute lists stay null, but SurfaceType
            // is still set below.
            if(node is XmlElement element)
            {
                StringAttributes = new List<gen_StringAttribute>();
                DoubleAttributes = new List<gen_DoubleAttribute>();
                if (element.HasAttributes)
                {
                    foreach(XmlAttribute attr in element.Attributes)
                    {
                        string name = attr.Name;
                        switch(name)
                        {
                            case "gml:id":
                                Id = attr.Value;
                                break;
                            default:
                                break;
                        }
                    }
                }
                foreach(XmlNode childNode in element.ChildNodes)
                {
                    string name = childNode.LocalName.ToLower();
                    switch(name)
                    {
                        case "creationdate":
                            if(DateTime.TryParse(childNode.InnerText, out DateTime creationDate))
                            {
                                CreationDate = creationDate;
                            }
                            break;
                        case "lod2multisurface":
                            // A second lod2MultiSurface child replaces the first.
                            Lod2MultiSurface = new bldg_Lod2MultiSurface(childNode);
                            break;
                        case "stringattribute":
                            StringAttributes.Add(new gen_StringAttribute(childNode));
                            break;
                        case "doubleattribute":
                            DoubleAttributes.Add(new gen_DoubleAttribute(childNode));
                            break;
                        default:
                            break;
                    }
                }
            }
            // Assigned after parsing and outside the element check, so every surface built this
            // way carries the caller's type.
            SurfaceType = type;
        }
    }
}

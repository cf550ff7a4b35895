/*
 * Parses a building part into the same properties bldg_Building exposes, so nested parts can be
 * read through that one type. Compared with the building constructor, this one accepts only
 * prefixed element names (except creationDate), reads the id only from gml:id, and does not handle
 * gml:boundedBy or gml:name. Parts nest recursively, either through bldg:consistsOfBuildingPart or
 * through a direct bldg:BuildingPart child.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace AntFarmUD.Types.GML
{
    internal class bldg_BuildingPart : bldg_Building
    {
        internal bldg_BuildingPart()
        {
        }

        /// <summary>
        /// Without an explicit base call, the parameterless bldg_Building constructor runs first,
        /// so all four lists already exist even when node is not an element.
        /// </summary>
        internal bldg_BuildingPart(XmlNode node)
        {
            // These assignments replace three of the lists the base constructor created.
            // BuildingParts keeps the base instance.
            DoubleAttributes = new List<gen_DoubleAttribute>();
            StringAttributes = new List<gen_StringAttribute>();
            BoundedBy = new List<bldg_BoundedBy>();
            if (node is XmlElement element)
            {
                if (element.HasAttributes)
                {
                    foreach (XmlAttribute attr in element.Attributes)
                    {
                        // The exact name "gml:id" is required here, unlike the local-name match in
                        // bldg_Building.
                        string name = attr.Name;
                        switch (name)
                        {
                            case "gml:id":
                                Id = attr.Value;
                                break;
                            default:
                                break;
                        }
                    }
                }
                foreach (XmlNode childNode in element.ChildNodes)
                {
                    string name = childNode.Name;
                    switch (name)
                    {
                        case "creationDate":
                        case "core:creationDate":
                            if (DateTime.TryParse(childNode.InnerText, out DateTime creationDate))
                            {
                                CreationDate = creationDate;
                            }
                            break;
                        case "core:externalReference":
                            ExternalReference = new core_ExternalReference(childNode);
                            break;
                        case "gen:stringAttribute":
                            StringAttributes.Add(new gen_StringAttribute(childNode));
                            break;
                        case "gen:doubleAttribute":
                            DoubleAttributes.Add(new gen_DoubleAttribute(childNode));
                            break;
                        case "bldg:function":
                            BuildingFunction = childNode.InnerText;
                            break;
                        case "bldg:roofType":
                            if (Enum.TryParse(childNode.InnerText, out bldg_RoofType roofType))
                            {
                                RoofType = roofType;
                            }
                            break;
                        case "bldg:measuredHeight":
                            MeasuredHeight = new bldg_MeasuredHeight(childNode);
                            break;
                        case "bldg:storeysAboveGround":
                            if (int.TryParse(childNode.InnerText, out int storeys))
                            {
                                StoreysAboveGround = storeys;
                            }
                            break;
                        // A BuildingPart directly under this part is also accepted, not only one
                        // wrapped in consistsOfBuildingPart.
                        case "bldg:BuildingPart":
                            BuildingParts.Add(new bldg_BuildingPart(childNode));
                            break;
                        case "bldg:consistsOfBuildingPart":
                            foreach (XmlNode partNode in childNode.ChildNodes)
                            {
                                if (partNode.Name == "bldg:BuildingPart")
                                {
                                    BuildingParts.Add(new bldg_BuildingPart(partNode));
                                }
                            }
                            break;
                        // No sourceDimension is available here, so both solids receive the default
                        // of -1.
                        case "bldg:lod1Solid":
                            Lod1Solid = new bldg_Lod1Solid(childNode);
                            break;
                        case "bldg:lod2Solid":
                            Lod2Solid = new bldg_Lod2Solid(childNode);
                            break;
                        case "bldg:lod2TerrainIntersection":
                            TerrainIntersection = new bldg_Lod2TerrainIntersection(childNode);
                            break;
                        case "bldg:boundedBy":
                            BoundedBy.Add(new bldg_BoundedBy(childNode));
                            break;
                        case "bldg:address":
                            Address = new bldg_Address(childNode);
                            break;
                        default:
                            break;
                    }
                }
            }
        }
    }
}

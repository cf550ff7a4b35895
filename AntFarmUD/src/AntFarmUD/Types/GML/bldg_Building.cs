/*
 * Builds a building object from a building element. The id is read by attribute local name; each
 * child is then dispatched on its qualified name, and most cases accept either the conventional
 * prefix or no prefix at all. Repeatable children (string and double attributes, building parts,
 * boundedBy) collect in lists. Single-valued children overwrite each other, so the last occurrence
 * wins. sourceDimension is forwarded only to the LOD1 and LOD2 solids.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace AntFarmUD.Types.GML
{
    internal class bldg_Building
    {
        /// <summary>
        /// Filled from any attribute whose local name is "id", so both gml:id and an unprefixed id
        /// are accepted.
        /// </summary>
        public string Id { get; internal set; }
        /// <summary>
        /// Stays DateTime.MinValue when the element is missing or its text does not parse.
        /// </summary>
        public DateTime CreationDate { get; internal set; }
        internal gml_BoundedBy GmlBoundedBy { get; set; }
        internal core_ExternalReference ExternalReference { get; set; }
        public List<gen_StringAttribute> StringAttributes { get; internal set; }
        public List<gen_DoubleAttribute> DoubleAttributes { get; internal set; }
        public string BuildingFunction { get; internal set; }
        /// <summary>
        /// Enum.TryParse here is case-sensitive and also accepts numeric strings. Text that fails
        /// leaves the enum's default value.
        /// </summary>
        public bldg_RoofType RoofType { get; internal set; }
        public bldg_MeasuredHeight MeasuredHeight { get; internal set; }
        /// <summary>
        /// Stays 0 when missing or not an integer.
        /// </summary>
        public int StoreysAboveGround { get; internal set; }
        internal bldg_Lod1Solid Lod1Solid { get; set; }
        internal bldg_Lod2Solid Lod2Solid { get; set; }
        internal bldg_Lod2TerrainIntersection TerrainIntersection { get; set; }
        internal List<bldg_BuildingPart> BuildingParts { get; set; }
        internal List<bldg_BoundedBy> BoundedBy { get; set; }
        public bldg_Address Address { get; internal set; }
        public gml_Name Gml_Name { get; internal set; }

        /// <summary>
        /// This constructor runs implicitly when bldg_BuildingPart is constructed, which is how a
        /// part's BuildingParts list gets created.
        /// </summary>
        internal bldg_Building()
        {
            StringAttributes = new List<gen_StringAttribute>();
            DoubleAttributes = new List<gen_DoubleAttribute>();
            BuildingParts = new List<bldg_BuildingPart>();
            BoundedBy = new List<bldg_BoundedBy>();
        }
        /// <summary>
        /// This constructor does not chain to the parameterless one. If node is not an XmlElement,
        /// all four lists stay null and every property keeps its default.
        /// </summary>
        internal bldg_Building(XmlNode node, int sourceDimension = -1)
        {
            if (node is XmlElement element)
            {
                DoubleAttributes = new List<gen_DoubleAttribute>();
                StringAttributes = new List<gen_StringAttribute>();
                BuildingParts = new List<bldg_BuildingPart>();
                BoundedBy = new List<bldg_BoundedBy>();
                if (element.HasAttributes)
                {
                    foreach (XmlAttribute attr in element.Attributes)
                    {
                        // LocalName strips the prefix, so any namespace prefix on the id attribute
                        // is accepted.
                        string name = attr.LocalName;
                        switch(name)
                        {
                            case "id":
                                Id = attr.Value;
                                break;
                            default:
                                break;
                        }
                    }
                }
                foreach(XmlNode childNode in element.ChildNodes)
                {
                    // Name includes the prefix and the comparison is case-sensitive. An element
                    // using a prefix other than the ones listed falls to default and is ignored.
                    string name = childNode.Name;
                    switch(name)
                    {
                        case "core:creationDate":
                        case "creationDate":
                            if(DateTime.TryParse(childNode.InnerText, out DateTime creationDate))
                            {
                                CreationDate = creationDate;
                            }
                            break;
                        case "core:externalReference":
                        case "externalReference":
                            ExternalReference = new core_ExternalReference(childNode);
                            break;
                        case "gen:stringAttribute":
                        case "stringAttribute":
                            StringAttributes.Add(new gen_StringAttribute(childNode));
                            break;
                        case "gen:doubleAttribute":
                        case "doubleAttribute":
                            DoubleAttributes.Add(new gen_DoubleAttribute(childNode));
                            break;
                        case "bldg:function":
                        case "function":
                            BuildingFunction = childNode.InnerText;
                            break;
                        case "bldg:roofType":
                        case "roofType":
                            if(Enum.TryParse(childNode.InnerText, out bldg_RoofType roofType))
                            {
                                RoofType = roofType;
                            }
                            break;
                        case "bldg:measuredHeight":
                        case "measuredHeight":
                            MeasuredHeight = new bldg_MeasuredHeight(childNode);
                            break;
                        case "bldg:storeysAboveGround":
                        case "storeysAboveGround":
                            if(int.TryParse(childNode.InnerText, out int storeys))
                            {
                                StoreysAboveGround = storeys;
                            }
                            break;
                        case "bldg:consistsOfBuildingPart":
                        case "consistsOfBuildingPart":
                            // Inside consistsOfBuildingPart only the exact name
                            // "bldg:BuildingPart" is accepted; an unprefixed BuildingPart is
                            // skipped.
                            foreach(XmlNode consistsOfBuildingPartChildNode in childNode.ChildNodes)
                            {
                                string consistsOfBuildingPartName = consistsOfBuildingPartChildNode.Name;
                                switch(consistsOfBuildingPartName)
                                {
                                    case "bldg:BuildingPart":
                                        BuildingParts.Add(new bldg_BuildingPart(consistsOfBuildingPartChildNode));
                                        break;
                                }
                            }
                            break;
                        case "bldg:lod1Solid":
                        case "lod1Solid":
                            Lod1Solid = new bldg_Lod1Solid(childNode, sourceDimension);
                            break;
                        case "bldg:lod2Solid":
                        case "lod2Solid":
                            Lod2Solid = new bldg_Lod2Solid(childNode, sourceDimension);
                            break;
                        case "bldg:lod2TerrainIntersection":
                        case "lod2TerrainIntersection":
                            TerrainIntersection = new bldg_Lod2TerrainIntersection(childNode);
                            break;
                        // gml:boundedBy and bldg:boundedBy are told apart only by their prefix.
                        // Neither case accepts an unprefixed boundedBy.
                        case "gml:boundedBy":
                            GmlBoundedBy = new gml_BoundedBy(childNode);
                            break;
                        case "bldg:boundedBy":
                            BoundedBy.Add(new bldg_BoundedBy(childNode));
                            break;
                        // A second address element replaces the first.
                        case "bldg:address":
                        case "address":
                            Address = new bldg_Address(childNode);
                            break;
                        case "gml:name":
                            Gml_Name = new gml_Name(childNode);
                            break;
                        default:
                            break;
                    }
                }
            }
        }
    }
}

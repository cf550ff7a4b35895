/*
 * Flattens an address subtree into country, town, street, house number and postal code properties.
 * The constructor scans the given node's direct children for a core:Address element, takes its
 * gml:id, and hands the element to LookUpCountry. LookUpCountry searches any depth for the country
 * name and for a Town locality, and passes that locality to LookUpTown. LookUpTown fills the town
 * name and delegates to LookUpStreet and LookUpPostalCode. Any element that is not found leaves
 * its property at the default: null for strings, 0 for the postal code.
 */
using System;
using System.Linq;
using System.Xml;

namespace AntFarmUD.Types.GML
{
    internal class bldg_Address
    {
        /// <summary>
        /// Taken from the gml:id attribute of the core:Address child; stays null when that
        /// attribute is absent.
        /// </summary>
        internal string Id { get; private set; }
        internal string Country { get; private set; }
        internal string Town { get; private set; }
        internal string Street { get; private set; }
        internal string Number { get; private set; }
        /// <summary>
        /// Stays 0 when no postal code number parses, and leading zeros are lost: "0123" is stored
        /// as 123.
        /// </summary>
        internal int PostalCodeNumber { get; private set; }

        internal bldg_Address()
        {
        }

        /// <summary>
        /// Only direct children of node are examined, so the core:Address element must sit exactly
        /// one level below it.
        /// </summary>
        internal bldg_Address(XmlNode node)
        {
            foreach(XmlNode childNode in node.ChildNodes)
            {
                // Lowercasing makes the match case-insensitive, but Name keeps the prefix, so the
                // element must use the core prefix. The same holds for the xal prefix in the
                // lookup methods.
                string name = childNode.Name.ToLower();
                switch(name)
                {
                    case "core:address":
                        if (childNode is XmlElement nElement)
                        {
                            if(nElement.HasAttributes)
                            {
                                foreach(XmlAttribute attr in nElement.Attributes)
                                {
                                    string attrName = attr.Name;
                                    // Attribute names are compared case-sensitively, and only
                                    // gml:id is used.
                                    switch(attrName)
                                    {
                                        case "gml:id":
                                            Id = attr.Value;
                                            break;
                                        default:
                                            break;
                                    }
                                }
                            }
                        }
                        // The descent runs even when the address element has no attributes, so Id
                        // may be null while the other fields are filled.
                        LookUpCountry(childNode);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// The default branch recurses into every other child, so wrapper elements between the
        /// address and the country name or locality are crossed at any depth. A locality element
        /// itself is never recursed into; it is only handled through its Type attribute.
        /// </summary>
        private void LookUpCountry(XmlNode node)
        {
            // Lookup into the next level
            foreach (XmlNode childNode in node.ChildNodes)
            {
                string name = childNode.Name.ToLower();
                switch (name)
                {
                    case "xal:countryname":
                        Country = childNode.InnerText;
                        break;
                    case "xal:locality":
                        if (!(childNode is XmlElement element)) break;
                        if (!element.HasAttributes) break;
                        foreach (XmlAttribute attr in element.Attributes)
                        {
                            string attrName = attr.Name;
                            switch (attrName)
                            {
                                // Both the attribute name and the value "Town" must match exactly,
                                // including case. A locality with any other Type is skipped
                                // together with all of its children.
                                case "Type":
                                    if (attr.Value == "Town")
                                    {
                                        LookUpTown(element);
                                    }
                                    break;
                            }
                        }
                        break;
                    default:
                        LookUpCountry(childNode);
                        break;
                }
            }
        }

        /// <summary>
        /// Looks only at the locality's direct children, so a locality nested inside this one is
        /// not searched.
        /// </summary>
        private void LookUpTown(XmlNode node)
        {
            foreach (XmlNode childNode in node.ChildNodes)
            {
                string name = childNode.Name.ToLower();
                switch (name)
                {
                    case "xal:localityname":
                        Town = childNode.InnerText;
                        break;
                    case "xal:thoroughfare":
                        if (!(childNode is XmlElement element)) break;
                        if (!element.HasAttributes) break;
                        foreach (XmlAttribute attr in element.Attributes)
                        {
                            string attrName = attr.Name;
                            switch (attrName)
                            {
                                case "Type":
                                    // Only a thoroughfare whose Type attribute is exactly "Street"
                                    // contributes street data. If several qualify, the last one
                                    // processed overwrites Street and Number.
                                    if (attr.Value == "Street")
                                    {
                                        LookUpStreet(element);
                                    }
                                    break;
                            }
                        }
                        break;
                    case "xal:postalcode":
                        if (childNode is XmlElement postalElement)
                        {
                            LookUpPostalCode(postalElement);
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Reads only direct children of the thoroughfare. InnerText joins all descendant text, so
        /// markup inside the name is flattened into one string.
        /// </summary>
        private void LookUpStreet(XmlNode node)
        {
            foreach (XmlNode childNode in node.ChildNodes)
            {
                string name = childNode.Name.ToLower();
                switch (name)
                {
                    case "xal:thoroughfarenumber":
                        Number = childNode.InnerText;
                        break;
                    case "xal:thoroughfarename":
                        Street = childNode.InnerText;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Reads only direct xal:PostalCodeNumber children. If there are several, the last one that
        /// parses wins.
        /// </summary>
        private void LookUpPostalCode(XmlNode node)
        {
            foreach (XmlNode childNode in node.ChildNodes)
            {
                string name = childNode.Name.ToLower();
                switch (name)
                {
                    case "xal:postalcodenumber":
                        // Text that is not an integer leaves the previous value in place. "1234"
                        // gives 1234, while a value containing letters or a hyphen fails and keeps
                        // 0 or any earlier match.
                        if(int.TryParse(childNode.InnerText, out int postalCode))
                        {
                            PostalCodeNumber = postalCode;
                        }
                        break;
                    default:
                        break;
                }
            }
        }
    }
}

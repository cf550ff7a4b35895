/*
 * Parses a transport track from a GML element. The id attribute is read first. Each recognised
 * direct child is then handed to its own parser type, except the creation date, which is parsed
 * inline; unrecognised children are ignored.
 */
using AntFarmUD.Translation.ISO19136;
using System;
using System.Collections.Generic;
using System.Xml;
using AntFarmUD;

namespace AntFarmUD.Types.GML
{
    internal class tran_Track
    {
        #region Properties

        public string Id { get; internal set; }
        /// <summary>
        /// Stays null after the empty constructor or when the node is not an element; otherwise it
        /// is a list, empty if no name child is found.
        /// </summary>
        public List<gen_StringAttribute> StringAttributes { get; internal set; }
        internal gml_BoundedBy GmlBoundedBy { get; set; }
        public DateTime CreationDate { get; internal set; }
        public tran_TrafficArea TranTrafficArea { get; private set; }
        #endregion

        internal tran_Track()
        {

        }
        internal tran_Track(XmlNode node)
        {
            var element = node as XmlElement;
            if (element != null)
            {
                StringAttributes = new List<gen_StringAttribute>();
                // Do attributes first
                if (element.HasAttributes)
                {
                    foreach (XmlAttribute attribute in element.Attributes)
                    {
                        // Switches on the local name, so a prefixed id such as gml:id is matched
                        // too.
                        switch (attribute.LocalName)
                        {
                            case "id":
                                Id = attribute.Value;
                                break;
                        }
                    }
                }

                // Now the children
                foreach (XmlNode childNode in element.ChildNodes)
                {
                    // Children are matched on their full prefixed name, so only the prefixes
                    // written in the cases are recognised; a repeated single-valued child
                    // overwrites the earlier one.
                    switch (childNode.Name)
                    {
                        case "name":
                        case "gml:name":
                            StringAttributes.Add(new gen_StringAttribute(childNode));
                            break;
                        case "gml:boundedBy":
                            GmlBoundedBy = new gml_BoundedBy(childNode);
                            break;
                        case "creationDate":
                            DateTime date;
                            // A value that does not parse leaves CreationDate at
                            // DateTime.MinValue.
                            if (DateTime.TryParse(childNode.InnerText, out date))
                            {
                                CreationDate = date;
                            }
                            break;
                        case "tran:trafficArea":
                            TranTrafficArea = new tran_TrafficArea(childNode);
                            break;
                    }
                }
            }
        }
    }
}

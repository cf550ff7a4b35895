/*
 * Reads a linear ring's gml:id and coordinates. Either one gml:posList or a series of gml:pos
 * elements is accepted, and all are gathered into one gml_PosList built with the dimension handed
 * down from the enclosing polygon.
 */
using System.Xml;

namespace AntFarmUD.Types.GML {
    internal class gml_LinearRing {
        internal string Id { get; private set; }
        internal gml_PosList PosList { get; private set; }

        internal gml_LinearRing() {
        }

        internal gml_LinearRing(XmlNode node, int srsDimension) {
            var element = node as XmlElement;
            if (element != null) {
                if (element.HasAttributes) {
                    foreach (XmlAttribute attribute in element.Attributes) {
                        switch (attribute.Name) {
                            case "gml:id":
                                Id = attribute.Value;
                                break;
                        }
                    }
                }

                foreach (XmlNode n in element.ChildNodes) {
                    switch (n.Name) {
                        case "gml:posList":
                            // A posList replaces whatever was collected so far, including
                            // positions built from earlier gml:pos children.
                            PosList = new gml_PosList(n, srsDimension);
                            break;
                        case "gml:pos":
                            // The first gml:pos seeds the list and fixes its SrsDimension; later
                            // ones are appended with that same dimension through Add.
                            if (PosList == null) {
                                PosList = new gml_PosList(n, srsDimension);
                            }
                            else {
                                PosList.Add(n);
                            }
                            break;
                    }
                }

            }
        }
    }
}

/*
 * Holds the text of a tran:surfaceMaterial element: Value is the last plain text child, and it
 * stays null for an empty element or one whose content is CDATA or child elements.
 */
using AntFarmUD.Kernel;
using System.Xml;

namespace AntFarmUD.Types.GML {
    internal class tran_SurfaceMaterial {
        internal string Value { get; private set; }

        internal tran_SurfaceMaterial(XmlNode node) {
            var element = node as XmlElement;
            if (element != null) {
                if (element.HasAttributes) {
                }

                if (element.HasChildNodes) {
                    foreach (XmlNode n in element.ChildNodes) {
                        switch (n.Name) {
                            case "#text":
                                Value = n.Value;
                                break;
                        }
                    }
                }
            }
        }
    }
}

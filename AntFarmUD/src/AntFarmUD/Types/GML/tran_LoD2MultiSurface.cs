/*
 * Wraps the gml:MultiSurface of an lod2MultiSurface property; with several, the last one is kept,
 * and with none GmlMultiSurface stays null.
 */
using AntFarmUD.Kernel;
using System.Xml;

namespace AntFarmUD.Types.GML {
    internal class tran_LoD2MultiSurface {
        internal gml_MultiSurface GmlMultiSurface { get; private set; }

        internal tran_LoD2MultiSurface(XmlNode node) {
            var element = node as XmlElement;
            if (element != null) {
                if (element.HasAttributes) {
                }

                if (element.HasChildNodes) {
                    foreach (XmlNode n in element.ChildNodes) {
                        switch (n.Name) {
                            case "gml:MultiSurface":
                                // The multi-surface is parsed without an inherited dimension.
                                GmlMultiSurface = new gml_MultiSurface(n);
                                break;
                        }
                    }
                }
            }
        }
    }
}

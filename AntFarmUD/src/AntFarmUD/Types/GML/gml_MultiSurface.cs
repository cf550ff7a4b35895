/*
 * Reads a multi-surface's gml:id and turns every gml:surfaceMember child into a gml_SurfaceMember
 * in document order. GmlSurfaceMembers is always created, even when the node is not an element or
 * has no children.
 */
using System.Collections.Generic;
using AntFarmUD.Kernel;
using System.Xml;

namespace AntFarmUD.Types.GML {
    internal class gml_MultiSurface {
        internal string Id { get; private set; }
        internal List<gml_SurfaceMember> GmlSurfaceMembers { get; private set; }

        /// <summary>
        /// Constructor for CityGML MultiSurface encoding.
        /// </summary>
        /// <param name="node">GML node.</param>
        internal gml_MultiSurface(XmlNode node) {
            GmlSurfaceMembers = new List<gml_SurfaceMember>();
            var element = node as XmlElement;
            if (element != null) {
                if (element.HasAttributes) {
                    foreach (XmlAttribute attribute in element.Attributes) {
                        switch (attribute.Name) {
                            case "gml:id":
                                // The match is on the qualified name, so an id attribute with any
                                // other prefix is not picked up.
                                Id = attribute.Value;
                                break;
                        }
                    }
                }

                if (element.HasChildNodes) {
                    foreach (XmlNode n in element.ChildNodes) {
                        switch (n.Name) {
                            case "gml:surfaceMember":
                                // -1 means no dimension is inherited, so each posList below relies
                                // on its own srsDimension attribute to group its values.
                                GmlSurfaceMembers.Add(new gml_SurfaceMember(n, -1));
                                break;
                        }
                    }
                }
            }
        }
    }
}

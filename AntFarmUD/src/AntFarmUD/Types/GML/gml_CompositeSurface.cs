/*
 * Collects each gml:surfaceMember child of a composite-surface node as a gml_SurfaceMember and
 * passes the source dimension down, so nested polygons parse their coordinates with it. Other
 * children are ignored.
 */
using System.Collections.Generic;
using System.Xml;

namespace AntFarmUD.Types.GML {
    internal class gml_CompositeSurface {
        internal List<gml_SurfaceMember> SurfaceMembers { get; private set; }

        internal gml_CompositeSurface() {
            SurfaceMembers = new List<gml_SurfaceMember>();
        }

        /// <summary>
        /// Constructor for CityGML SurfaceMembers encoding.
        /// </summary>
        /// <param name="node">GML node.</param>
        /// <param name="sourceDimension">Dimension of polygon.</param>
        internal gml_CompositeSurface(XmlNode node, int sourceDimension = -1) {
            SurfaceMembers = new List<gml_SurfaceMember>();
            // Only direct children are scanned; deeper composites are reached through
            // gml_SurfaceMember, which can build another gml_CompositeSurface.
            foreach (XmlNode n in node.ChildNodes) {
                switch (n.Name) {
                    case "gml:surfaceMember":
                        SurfaceMembers.Add(new gml_SurfaceMember(n, sourceDimension));
                        break;
                }
            }
        }
    }
}

/*
 * Converts OGR geometries into RhinoCommon values: points become Point3d, line strings and polygon
 * outer rings become Polyline, and multi-part types become object arrays with one slot per
 * sub-geometry. Multi-part readers call the single-part readers on each child. A child of an
 * unhandled type leaves a null slot, so results stay aligned with the source indices and callers
 * must skip nulls. Every method returns object, so callers cast the result.
 */
using System.Collections.Generic;
using System.Dynamic;
using Rhino.Collections;
using Rhino.DocObjects;
using Rhino.Geometry;
using OSGeo.OGR;
using OSGeo.GDAL;

using AntFarmUD.Translation.ISO19136;
using AntFarmUD.Types;

namespace AntFarmUD.Kernel
{
    /// <summary>
    /// Static class to handle geometry object transloations
    /// </summary>
    internal class UDGeometryType
    {
        #region Internal Methods

        /// <summary>
        /// Retrieve a rhino point object
        /// </summary>
        /// <param name="geom">The ogr geometry to read</param>
        internal static object GetPoint(Geometry geom)
        {
            // Only 2D and 2.5D points are converted; any other type, including multi-points,
            // returns null.
            switch (geom.GetGeometryType())
            {
                case wkbGeometryType.wkbPoint25D:
                case wkbGeometryType.wkbPoint:
                    return new Point3d(geom.GetX(0), geom.GetY(0), geom.GetZ(0));
                default:
                    return null;
            }
        }

        internal static object GetPolyhedralSurfaceZ(Geometry geom)
        {

            int count = geom.GetGeometryCount();
            // Slots for missing children or for children that are not 2.5D polygons stay null; the
            // array is returned boxed as object.
            object[] objs = new object[count];


            for (int j = 0; j < count; j++)
            {
                var g = geom.GetGeometryRef(j);
                if (g == null)
                {
                    continue;
                }
                switch (g.GetGeometryType())
                {
                    case wkbGeometryType.wkbPolygon25D:
                        objs[j] = GetPolygon25D(g);
                        break;
                }
            }


            return objs;
        }

        internal static object GetPolygon(Geometry geom)
        {

            // In OGR the first ring of a polygon is the outer boundary and rings report as line
            // strings, so this returns that ring and ignores holes; a polygon with no ring returns
            // null.
            for (int j = 0; j < geom.GetGeometryCount(); j++)
            {
                var g = geom.GetGeometryRef(j);
                if (g == null)
                {
                    continue;
                }
                switch (g.GetGeometryType())
                {
                    case wkbGeometryType.wkbLineString:
                        return GetLineString(g);
                }
            }

            return null;
        }

        internal static object GetPolygon25D(Geometry geom)
        {

            for (int j = 0; j < geom.GetGeometryCount(); j++)
            {
                var g = geom.GetGeometryRef(j);
                if (g == null)
                {
                    continue;
                }
                switch (g.GetGeometryType())
                {
                    // Only a 2.5D ring is read; a polygon whose rings report another type yields
                    // null.
                    case wkbGeometryType.wkbLineString25D:
                        return GetLineString25D(g);
                }
            }

            return null;
        }

        internal static object[] MultiLineString(Geometry geom)
        {
            int count = geom.GetGeometryCount();
            object[] objs = new object[count];
            for (int j = 0; j < count; j++)
            {
                var g = geom.GetGeometryRef(j);
                if (g == null)
                {
                    continue;
                }
                switch (g.GetGeometryType())
                {
                    case wkbGeometryType.wkbLineString:
                        objs[j] = GetLineString(g);
                        break;
                }
            }

            return objs;
        }

        internal static object[] GetMultiPolygon(Geometry geom)
        {
            int count = geom.GetGeometryCount();
            object[] objs = new object[count];

            for (int j = 0; j < count; j++)
            {
                var g = geom.GetGeometryRef(j);
                if (g == null)
                {
                    continue;
                }
                switch (g.GetGeometryType())
                {
                    // Only plain polygons are converted; 2.5D members of a multi-polygon leave
                    // null slots.
                    case wkbGeometryType.wkbPolygon:
                        objs[j] = GetPolygon(g);
                        break;
                }
            }


            return objs;
        }

        internal static object GetLineString(Geometry geom)
        {
            var point3ds = new List<Point3d>();
            for (int j = 0; j < geom.GetPointCount(); j++)
            {
                // Z is read for every vertex, taking whatever OGR reports, which is 0 for 2D data;
                // an empty line string gives an empty Polyline.
                point3ds.Add(new Point3d(geom.GetX(j), geom.GetY(j), geom.GetZ(j)));
            }

            return new Polyline(point3ds);
        }

        internal static object GetLineString25D(Geometry geom)
        {
            var point3ds = new List<Point3d>();
            for (int j = 0; j < geom.GetPointCount(); j++)
            {
                double[] pts;
                // The coordinate dimension picks how many values are read per vertex: with 2,
                // vertex (10, 20) becomes (10, 20, 0); with 3 all three are kept; with 4 no vertex
                // is added, so the result is an empty Polyline.
                switch (geom.CoordinateDimension())
                {
                    case 2:
                        pts = new double[2];
                        geom.GetPoint(j, pts);
                        point3ds.Add(new Point3d(pts[0], pts[1], 0));
                        break;
                    case 3:
                        pts = new double[3];
                        geom.GetPoint(j, pts);
                        point3ds.Add(new Point3d(pts[0], pts[1], pts[2]));
                        break;
                    case 4:
                        break;
                }
            }

            return new Polyline(point3ds);
        }

        internal static object GetMultiLineString25D(Geometry geom)
        {
            int count = geom.GetGeometryCount();
            object[] objs = new object[count];

            // The count is re-read each pass but matches the array length taken above; non-2.5D
            // members leave null slots, and the array is returned boxed as object.
            for (int j = 0; j < geom.GetGeometryCount(); j++)
            {
                var g = geom.GetGeometryRef(j);
                if (g == null)
                {
                    continue;
                }
                switch (g.GetGeometryType())
                {
                    case wkbGeometryType.wkbLineString25D:
                        objs[j] = GetLineString25D(g);
                        break;
                }
            }


            return objs;
        }

        internal static object[] GeometryCollection(Geometry geom)
        {
            int count = geom.GetGeometryCount();
            object[] objs = new object[count];

            for (int j = 0; j < count; j++)
            {
                var g = geom.GetGeometryRef(j);
                if (g == null)
                {
                    continue;
                }
                switch (g.GetGeometryType())
                {
                    // Only line string members are converted; points, polygons and nested
                    // collections in the collection leave null slots.
                    case wkbGeometryType.wkbLineString:
                        objs[j] = GetLineString(g);
                        break;
                }
            }


            return objs;
        }
        #endregion
    }
}

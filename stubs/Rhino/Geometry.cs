/*
 * Plain stand-in for the Rhino CAD host's geometry types (Rhino.Geometry, Rhino.Collections): only
 * the members the project calls. It keeps the points it is given so that a caller can list them; it
 * is not a geometry kernel.
 */
namespace Rhino.Collections
{
    using Rhino.Geometry;

    public class Point3dList : List<Point3d>
    {
        public Point3dList(IEnumerable<Point3d> collection) : base(collection)
        {
        }
    }
}

namespace Rhino.Geometry
{
    using Rhino.Collections;

    public readonly struct Point3d
    {
        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        public Point3d(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }
    }

    public readonly struct Transform
    {
        public static Transform Identity => new Transform();
    }

    public abstract class GeometryBase
    {
        /// <summary>
        /// Every point the geometry was made from.
        /// </summary>
        public abstract IEnumerable<Point3d> Points { get; }
    }

    public class Point : GeometryBase
    {
        readonly Point3d location;

        internal Point(Point3d location)
        {
            this.location = location;
        }

        public override IEnumerable<Point3d> Points => new[] { location };
    }

    public class PointCloud : GeometryBase
    {
        readonly List<Point3d> points = new List<Point3d>();

        public void Add(Point3d point) => points.Add(point);

        public override IEnumerable<Point3d> Points => points;
    }

    public class Polyline : Point3dList
    {
        public Polyline(IEnumerable<Point3d> collection) : base(collection)
        {
        }

        public bool IsClosed => Count > 2 && this[0].Equals(this[Count - 1]);

        public PolylineCurve ToPolylineCurve() => new PolylineCurve(this);

        public NurbsCurve ToNurbsCurve() => new NurbsCurve(this);
    }

    public abstract class Curve : GeometryBase
    {
        internal Polyline Polyline { get; }

        internal Curve(Polyline polyline)
        {
            Polyline = polyline;
        }

        public override IEnumerable<Point3d> Points => Polyline;
    }

    public class PolylineCurve : Curve
    {
        internal PolylineCurve(Polyline polyline) : base(polyline)
        {
        }
    }

    /// <summary>
    /// Only the degree 1 curve through a polyline's points.
    /// </summary>
    public class NurbsCurve : Curve
    {
        internal NurbsCurve(Polyline polyline) : base(polyline)
        {
        }
    }

    public class Mesh : GeometryBase
    {
        internal List<Point3d[]> Faces { get; } = new List<Point3d[]>();

        /// <summary>
        /// Null for an open polyline; otherwise a fan of triangles from its first point.
        /// </summary>
        public static Mesh CreateFromClosedPolyline(Polyline polyline)
        {
            if (!polyline.IsClosed)
            {
                return null;
            }

            Mesh mesh = new Mesh();
            for (int i = 1; i < polyline.Count - 2; i++)
            {
                mesh.Faces.Add(new[] { polyline[0], polyline[i], polyline[i + 1] });
            }

            return mesh;
        }

        public override IEnumerable<Point3d> Points => Faces.SelectMany(f => f);
    }

    /// <summary>
    /// Only the faces' outer loops.
    /// </summary>
    public class Brep : GeometryBase
    {
        internal List<Point3d[]> Faces { get; } = new List<Point3d[]>();

        /// <summary>
        /// One planar face bounded by a closed curve; null for an open curve.
        /// </summary>
        public static Brep[] CreatePlanarBreps(Curve inputLoop, double tolerance)
        {
            if (!inputLoop.Polyline.IsClosed)
            {
                return null;
            }

            Brep brep = new Brep();
            brep.Faces.Add(inputLoop.Polyline.ToArray());
            return new[] { brep };
        }

        public static Brep CreateFromMesh(Mesh mesh, bool trimmedTriangles)
        {
            Brep brep = new Brep();
            brep.Faces.AddRange(mesh.Faces);
            return brep;
        }

        public override IEnumerable<Point3d> Points => Faces.SelectMany(f => f);
    }

    /// <summary>
    /// A placed block: the points of its definition's geometry.
    /// </summary>
    public class InstanceReferenceGeometry : GeometryBase
    {
        readonly IEnumerable<GeometryBase> definition;

        internal InstanceReferenceGeometry(IEnumerable<GeometryBase> definition)
        {
            this.definition = definition;
        }

        public override IEnumerable<Point3d> Points => definition.SelectMany(g => g.Points);
    }
}

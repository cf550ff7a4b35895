/*
 * Plain stand-in for the Rhino CAD host (Rhino, Rhino.DocObjects): only the members the project
 * calls. The document keeps what is added (objects with their attributes, layers, groups, block
 * definitions) so that a caller can list it; RhinoApp.WriteLine prints to the console, the host's
 * command line.
 */
using Rhino.DocObjects;
using Rhino.Geometry;
using Rhino.PlugIns;

namespace Rhino
{
    /// <summary>
    /// Unlike Rhino, this stub does not redraw the document's views.
    /// </summary>
    public static class RhinoApp
    {
        public static void WriteLine(string message) => Console.WriteLine(message);
    }

    public class RhinoDoc
    {
        public ObjectTable Objects { get; } = new ObjectTable();
        public LayerTable Layers { get; } = new LayerTable();
        public GroupTable Groups { get; } = new GroupTable();
        public InstanceDefinitionTable InstanceDefinitions { get; } = new InstanceDefinitionTable();
        public ViewTable Views { get; } = new ViewTable();
        public double ModelAbsoluteTolerance { get; set; } = 0.001;

        public RhinoDoc()
        {
            Objects.Document = this;
        }

        /// <summary>
        /// The host's Import: hands the file to the loaded import plug-in that offers its extension.
        /// </summary>
        public bool Import(string filePath)
        {
            FileIO.FileReadOptions options = new FileIO.FileReadOptions();
            foreach (FileImportPlugIn plugIn in PlugIn.Loaded.OfType<FileImportPlugIn>())
            {
                int index = plugIn.AddFileTypes(options).IndexOf(Path.GetExtension(filePath));
                if (index >= 0)
                {
                    return plugIn.ReadFile(filePath, index, this, options);
                }
            }

            return false;
        }
    }

    public class ObjectTable : List<RhinoObject>
    {
        internal RhinoDoc Document { get; set; }

        public Guid AddPoint(Point3d point) => AddPoint(point, new ObjectAttributes());

        public Guid AddPoint(Point3d point, ObjectAttributes attributes) => Add(new Geometry.Point(point), attributes);

        public Guid AddPointCloud(PointCloud cloud) => AddPointCloud(cloud, new ObjectAttributes());

        public Guid AddPointCloud(PointCloud cloud, ObjectAttributes attributes) => Add(cloud, attributes);

        public Guid AddPolyline(Polyline polyline) => AddPolyline(polyline, new ObjectAttributes());

        public Guid AddPolyline(Polyline polyline, ObjectAttributes attributes) => Add(polyline.ToPolylineCurve(), attributes);

        public Guid AddBrep(Brep brep, ObjectAttributes attributes) => Add(brep, attributes);

        public Guid AddInstanceObject(int instanceDefinitionIndex, Transform instanceXform)
        {
            InstanceDefinition definition = Document.InstanceDefinitions[instanceDefinitionIndex];
            // This stub ignores instanceXform and gives the new object default attributes, so a
            // placed block here lists its definition's points where they are. Rhino applies the
            // transform to place the instance.
            return Add(new InstanceReferenceGeometry(definition.Geometry), new ObjectAttributes());
        }

        Guid Add(GeometryBase geometry, ObjectAttributes attributes)
        {
            // Only the layer index of the given attributes is kept on a fresh attribute set; Rhino
            // keeps the whole set of attributes, such as name and colour.
            RhinoObject rhinoObject = new RhinoObject(geometry, new ObjectAttributes { LayerIndex = attributes.LayerIndex });
            Add(rhinoObject);
            return rhinoObject.Id;
        }
    }

    public class LayerTable : List<Layer>
    {
        public LayerTable()
        {
            Add(new Layer { Name = "Default" });
        }

        public Layer FindName(string layerName) => this.FirstOrDefault(l => l.Name == layerName);

        /// <summary>
        /// -1 when a layer of that name exists.
        /// </summary>
        public new int Add(Layer layer)
        {
            if (FindName(layer.Name) != null)
            {
                return -1;
            }

            layer.Index = Count;
            base.Add(layer);
            return layer.Index;
        }
    }

    public class GroupTable : List<Group>
    {
        public int Add(string groupName)
        {
            base.Add(new Group(groupName, Count));
            return Count - 1;
        }

        public Group FindIndex(int groupIndex) => groupIndex >= 0 && groupIndex < Count ? this[groupIndex] : null;

        public bool AddToGroup(int groupIndex, IEnumerable<Guid> objectIds)
        {
            Group group = FindIndex(groupIndex);
            if (group == null)
            {
                return false;
            }

            group.ObjectIds.AddRange(objectIds);
            return true;
        }
    }

    public class InstanceDefinitionTable : List<InstanceDefinition>
    {
        public int Add(string name, string description, Point3d basePoint, IEnumerable<GeometryBase> geometry)
        {
            return Add(name, description, basePoint, geometry, geometry.Select(g => new ObjectAttributes()));
        }

        public int Add(string name, string description, Point3d basePoint, IEnumerable<GeometryBase> geometry, IEnumerable<ObjectAttributes> attributes)
        {
            // The base point is dropped in this stub, while Rhino stores it with the definition.
            Add(new InstanceDefinition(name, description, geometry.ToList(), attributes.ToList()));
            return Count - 1;
        }
    }

    public class ViewTable
    {
        public int RedrawCount { get; private set; }

        /// <summary>
        /// Only counts calls, so a test can check how often an import redrew.
        /// </summary>
        public void Redraw() => RedrawCount++;
    }
}

namespace Rhino.DocObjects
{
    public class ObjectAttributes
    {
        public int LayerIndex { get; set; }
    }

    public class RhinoObject
    {
        public Guid Id { get; } = Guid.NewGuid();
        public GeometryBase Geometry { get; }
        public ObjectAttributes Attributes { get; }

        internal RhinoObject(GeometryBase geometry, ObjectAttributes attributes)
        {
            Geometry = geometry;
            Attributes = attributes;
        }
    }

    public class Layer
    {
        public string Name { get; set; }
        public System.Drawing.Color Color { get; set; }
        public int Index { get; internal set; } = -1;
    }

    public class Group
    {
        public Guid Id { get; } = Guid.NewGuid();
        public string Name { get; }
        public int Index { get; }
        public List<Guid> ObjectIds { get; } = new List<Guid>();

        internal Group(string name, int index)
        {
            Name = name;
            Index = index;
        }
    }

    public class InstanceDefinition
    {
        public string Name { get; }
        public string Description { get; }
        public List<GeometryBase> Geometry { get; }
        public List<ObjectAttributes> Attributes { get; }

        internal InstanceDefinition(string name, string description, List<GeometryBase> geometry, List<ObjectAttributes> attributes)
        {
            Name = name;
            Description = description;
            Geometry = geometry;
            Attributes = attributes;
        }
    }
}

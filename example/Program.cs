/*
 * The host's part only, so that the plug-in runs as the CAD host runs it: Eto's Gtk application, a
 * stand-in document, the plug-in loaded, the host's Import on each file named on the command line,
 * then what the document and the AntFarm API now hold.
 */
using AntFarm.API;
using Eto.Forms;
using Rhino;
using Rhino.Geometry;

new Application(Eto.Platforms.Gtk);
// The host's theme shows a button's background colour (the data set colour buttons); Gtk's default
// theme paints a gradient over it.
Gtk.CssProvider css = new Gtk.CssProvider();
css.LoadFromData("button { background-image: none; }");
Gtk.StyleContext.AddProviderForScreen(Gdk.Screen.Default, css, 600);
new AntFarmIO.AntFarmIO();
RhinoDoc doc = new RhinoDoc();

foreach (string fileName in args)
{
    doc.Import(fileName);
}

foreach (Rhino.DocObjects.Layer layer in doc.Layers)
{
    var objects = doc.Objects.Where(o => o.Attributes.LayerIndex == layer.Index);
    Console.WriteLine($"Layer {layer.Index} '{layer.Name}' {layer.Color}: " + string.Join(", ", objects.GroupBy(o => o.Geometry.GetType().Name).Select(g => $"{g.Count()} {g.Key}")));
}

foreach (Rhino.DocObjects.Group group in doc.Groups)
{
    Console.WriteLine($"Group '{group.Name}': {group.ObjectIds.Count} objects");
}

foreach (Rhino.DocObjects.InstanceDefinition definition in doc.InstanceDefinitions)
{
    Console.WriteLine($"Block definition '{definition.Name}': {definition.Geometry.Count} curves");
}

List<Point3d> points = doc.Objects.SelectMany(o => o.Geometry.Points).ToList();
if (points.Count > 0)
{
    Console.WriteLine($"Extents: {points.Min(p => p.X)},{points.Min(p => p.Y)},{points.Min(p => p.Z)} to {points.Max(p => p.X)},{points.Max(p => p.Y)},{points.Max(p => p.Z)}");
}

foreach (APIDataSet dataSet in AntFarmAPI.DataSets)
{
    APIColour colour = dataSet.Settings.Colour;
    Console.WriteLine($"Data set '{dataSet.Name}' colour {colour.A},{colour.R},{colour.G},{colour.B}: " + string.Join(", ", dataSet.GetAttributes().Select(a => $"{a.Name} ({a.DataType.Name})")));
    foreach (APIRecord record in dataSet.Records.Values)
    {
        Console.WriteLine($"  {record.ComponentId}: " + string.Join(", ", record.Values.Select(v => $"{v.Key.Name}={v.Value}")));
    }
}

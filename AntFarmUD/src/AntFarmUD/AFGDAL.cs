/*
 * Loads vector GIS files through GDAL/OGR into AFUDLayer objects, then places those layers in a
 * Rhino document and records each feature's attributes against the Rhino object or group made from
 * it. GetLayers opens the file. For each OGR layer, ReportLayer builds a typed DataTable and a
 * parallel geometry array, calling ReportFeature per feature; that fills one row through
 * GetFieldValue and converts the geometry through ReportGeometry, reprojecting it first when
 * asked. RhinoGeometry later walks a layer's geometries, dispatches on geometry type to the Add
 * helpers and hands the collected records to the APIDataSet in one call. The only shared state is
 * the static initialization flag, and the Rhino step depends on Geometries[j] and Data.Rows[j]
 * describing the same feature.
 */
namespace AntFarmUD
{
    using System;
    using System.Collections.Generic;
    using AntFarm;
    using AntFarm.API;
    using AntFarmUD.Kernel;
    using AntFarmUD.Types;
    using OSGeo.GDAL;
    using OSGeo.OGR;
    using OSGeo.OSR;
    using Rhino;

    /// <summary>
    /// Every member is static, so the class holds no per-instance state and is used through the
    /// type name.
    /// </summary>
    public sealed class AFGDAL
    {
        /// <summary>
        /// Set once GDAL has been configured, so later Init calls return without configuring it
        /// again.
        /// </summary>
        static bool IsInitialized;

        #region INITIALIZERS

        /// <summary>
        /// Called at the start of GetLayers and of both driver lookups, so callers need not
        /// configure GDAL themselves before using this class.
        /// </summary>
        public static void Init()
        {
            if (!IsInitialized)
            {
                GdalConfiguration.ConfigureGdal();

                IsInitialized = true;
            }
        }

        #endregion

        #region PRIVATE GDAL METHODS ==============================================================

        /// <summary>
        /// Maps the five vector file types to their OGR driver names. Any other value, GeoTiff
        /// included, yields null, so a caller that opens a file with the result must pass one of
        /// those five types.
        /// </summary>
        static global::OSGeo.OGR.Driver GetOGRDriver(AFUDFileType fileType)
        {
            Init();

            switch (fileType)
            {
                default:
                    return null;
                case AFUDFileType.SHP:
                    return Ogr.GetDriverByName("ESRI Shapefile");
                case AFUDFileType.GeoJSon:
                    return Ogr.GetDriverByName("GeoJSON");
                case AFUDFileType.ESRIJson:
                    return Ogr.GetDriverByName("ESRIJSON");
                case AFUDFileType.GML:
                    return Ogr.GetDriverByName("GML");
                case AFUDFileType.OSM:
                    return Ogr.GetDriverByName("OSM");
            }
        }

        /// <summary>
        /// Raster counterpart of GetOGRDriver: only GeoTiff maps to a driver, and every other file
        /// type returns null.
        /// </summary>
        static global::OSGeo.GDAL.Driver GetGdalDriver(AFUDFileType fileType)
        {
            Init();

            switch (fileType)
            {
                default:
                    return null;
                case AFUDFileType.GeoTiff:
                    return Gdal.GetDriverByName("GTiff");
            }
        }

        #endregion

        #region PUBLIC AFGDAL METHODS =============================================================

        #region GET LAYERS -------------------------------------------------------------------------

        /// <summary>
        /// Opens fileName with the OGR driver for fileType and returns one AFUDLayer per layer, in
        /// the data source's own layer order. A non-empty targetSpatialReferenceString asks for
        /// every feature geometry to be reprojected into that reference; null or empty keeps source
        /// coordinates.
        /// </summary>
        public static AFUDLayer[] GetLayers(string fileName, AFUDFileType fileType, string targetSpatialReferenceString)
        {
            try
            {
                Init();

                // fileType must be one that GetOGRDriver maps, since the driver is used below
                // without a null check.
                global::OSGeo.OGR.Driver driver = GetOGRDriver(fileType);

                bool project = false;
                // Projection is requested only by the presence of a target string; ReportLayer may
                // still switch it off for a layer whose projections already match.
                if (!string.IsNullOrEmpty(targetSpatialReferenceString))
                {
                    project = true;
                }

                // The second argument 0 opens the data source without update access, so the file
                // is only read.
                DataSource dataSource = driver.Open(fileName, 0);
                // The model name is the bare file name, e.g. "parcels.geojson" gives "parcels";
                // every layer from this file gets the same model name.
                string modelName = System.IO.Path.GetFileNameWithoutExtension(fileName);

                // A data source that could not be opened aborts the call with a Failed
                // AFUDException naming the file.
                if (dataSource == null)
                {
                    throw new AFUDException(AFUDExceptionCode.Failed, "FAILURE: Couldn't initialize DataSource from file '" + fileName + "'");
                }

                // The result array is sized to the advertised layer count, so a data source with
                // zero layers returns an empty array rather than null.
                int layerCount = dataSource.GetLayerCount();
                AFUDLayer[] layers = new AFUDLayer[layerCount];

                // One target reference object is built per call and shared by all layers of this
                // file, even when no projection was requested.
                SpatialReference targetSpatialReference = new SpatialReference(null);
                targetSpatialReference.SetProjection(targetSpatialReferenceString);

                for (int i = 0; i < layerCount; i++)
                {
                    Layer layer = dataSource.GetLayerByIndex(i);
                    // A layer that cannot be fetched by index aborts the whole call; no partial
                    // array is returned.
                    if (layer == null)
                    {
                        throw new AFUDException(AFUDExceptionCode.Failed, "FAILURE: Couldn't fetch advertised layer " + i);
                    }

                    layers[i] = ReportLayer(modelName, layer, project, targetSpatialReference);
                }

                return layers;
            }
            catch (AFUDException)
            {
                // AFUDExceptions raised here or during layer reading pass through untouched.
                // ApplicationExceptions are wrapped so callers see one exception type, and any
                // other exception type propagates unchanged.
                throw;
            }
            catch (ApplicationException e)
            {
                throw new AFUDException(e);
            }
        }

        /// <summary>
        /// Builds one AFUDLayer from an OGR layer: name, extent, source and target references, a
        /// DataTable with one typed column per field, and a geometry array whose entry j belongs to
        /// row j. Features with no geometry still add a null entry, which keeps that index pairing
        /// intact for RhinoGeometry.
        /// </summary>
        static AFUDLayer ReportLayer(string modelName, Layer layer, bool project, SpatialReference targetSpatialReference)
        {
            try
            {
                AFUDLayer udLayer = new AFUDLayer(modelName);

                FeatureDefn defn = layer.GetLayerDefn();

                udLayer.Name = defn.GetName();
                udLayer.Extension = new Envelope();
                // Passing 1 as the force flag makes OGR compute the extent even when the driver
                // cannot supply it cheaply; the result is written into the envelope stored on the
                // layer.
                layer.GetExtent(udLayer.Extension, 1);
                udLayer.SourceSpatialReference = layer.GetSpatialRef();
                udLayer.TargetSpatialReference = targetSpatialReference;

                // When the source and target projection strings are both present and equal,
                // reprojection is switched off for this layer only; project is a by-value
                // parameter, so other layers keep the caller's setting.
                if (!string.IsNullOrEmpty(udLayer.SourceProjection) && !string.IsNullOrEmpty(udLayer.TargetProjection) && udLayer.SourceProjection == udLayer.TargetProjection)
                {
                    project = false;
                }

                // Every field starts marked for import, keyed by field name.
                udLayer.ImportColumnDict = new Dictionary<string, bool>();

                // DATA
                System.Data.DataTable dataTable = new System.Data.DataTable(udLayer.Name);
                // Columns follow OGR field order, so column i and field index i line up;
                // ReportFeature depends on that when it fills ItemArray positionally. A repeated
                // field name makes Columns.Add throw DuplicateNameException, which is wrapped
                // below.
                for (int i = 0; i < defn.GetFieldCount(); i++)
                {
                    FieldDefn fDef = defn.GetFieldDefn(i);
                    string name = fDef.GetNameRef();
                    dataTable.Columns.Add(new System.Data.DataColumn(name, GetFieldSystemType(fDef.GetFieldType())));
                    udLayer.ImportColumnDict.Add(name, true);
                }

                // GEOMETRY
                Feature feature = layer.GetNextFeature();
                // The first fetched feature is discarded and reading restarts from the beginning,
                // so the loop below sees every feature whatever the layer's read cursor was before
                // this call.
                layer.ResetReading();

                // The null-conditional dispose covers a layer with no features, where the first
                // fetch returns null.
                feature?.Dispose();
                feature = layer.GetNextFeature();
                List<AFUDGeometry> geometries = new List<AFUDGeometry>();

                // GetNextFeature returns null after the last feature, which ends the loop.
                while (feature is object)
                {
                    System.Data.DataRow row = dataTable.NewRow();
                    // The geometry is appended in the same step that fills the row, so Geometries
                    // and Rows grow together, one entry per feature.
                    geometries.Add(ReportFeature(feature, defn, ref row, project, udLayer.SourceSpatialReference, udLayer.TargetSpatialReference));
                    dataTable.Rows.Add(row);
                    // Each feature is disposed once its values and geometry have been taken,
                    // before the next one is fetched.
                    feature.Dispose();

                    feature = layer.GetNextFeature();
                }

                // Marks all added rows as unchanged, so the table starts with no pending edits.
                dataTable.AcceptChanges();

                udLayer.Data = dataTable;
                udLayer.Geometries = geometries.ToArray();

                return udLayer;
            }
            catch (AFUDException)
            {
                // AFUDExceptions pass through, and each listed argument or data-table exception is
                // wrapped into an AFUDException. ArgumentNullException has to be caught before
                // ArgumentException because it derives from it.
                throw;
            }
            catch (ArgumentNullException e)
            {
                throw new AFUDException(e);
            }
            catch (ArgumentException e)
            {
                throw new AFUDException(e);
            }
            catch (System.Data.ConstraintException e)
            {
                // ConstraintException, DuplicateNameException, InvalidExpressionException and
                // NoNullAllowedException all derive from DataException; each is wrapped
                // individually, and any other exception type propagates.
                throw new AFUDException(e);
            }
            catch (System.Data.DuplicateNameException e)
            {
                throw new AFUDException(e);
            }
            catch (System.Data.InvalidExpressionException e)
            {
                throw new AFUDException(e);
            }
            catch (System.Data.NoNullAllowedException e)
            {
                throw new AFUDException(e);
            }
        }

        /// <summary>
        /// Chooses the DataColumn type for an OGR field type: scalars map to their .NET equivalents
        /// and lists to arrays, e.g. OFTInteger64 gives long and OFTRealList gives double[].
        /// OFTDate and OFTDateTime both map to DateTime and OFTTime to TimeSpan; binary, the wide
        /// string types and any value not listed fall through to object.
        /// </summary>
        static Type GetFieldSystemType(FieldType fieldType)
        {
            switch (fieldType)
            {
                case FieldType.OFTDate:
                    return typeof(DateTime);
                case FieldType.OFTInteger:
                    return typeof(int);
                case FieldType.OFTIntegerList:
                    return typeof(int[]);
                case FieldType.OFTReal:
                    return typeof(double);
                case FieldType.OFTRealList:
                    return typeof(double[]);
                case FieldType.OFTString:
                    return typeof(string);
                case FieldType.OFTStringList:
                    return typeof(string[]);
                // These break out of the switch and so get an object column, which still accepts
                // the strings GetFieldValue returns for the wide string types.
                case FieldType.OFTWideString: // DEPRECATED
                case FieldType.OFTWideStringList: // DEPRECATED
                case FieldType.OFTBinary:
                    break;
                case FieldType.OFTTime:
                    return typeof(TimeSpan);
                case FieldType.OFTDateTime:
                    return typeof(DateTime);
                case FieldType.OFTInteger64: // GDAL >= 2.0
                    return typeof(long);
                case FieldType.OFTInteger64List: // GDAL >= 2.0
                    return typeof(long[]);
            }

            return typeof(object);
        }

        /// <summary>
        /// Fills row with the feature's field values in field order and returns the converted
        /// geometry. The row is edited in place, and assigning ItemArray throws if a value cannot
        /// be stored in its column, which ReportLayer wraps.
        /// </summary>
        static AFUDGeometry ReportFeature(Feature feat, FeatureDefn def, ref System.Data.DataRow row, bool project, SpatialReference source, SpatialReference target)
        {
            try
            {
                int count = feat.GetFieldCount();
                object[] values = new object[count];
                row.ItemArray = new object[count];

                // Values are read by index i against field definition i, matching the columns
                // ReportLayer built from the same definition.
                for (int i = 0; i < count; i++)
                {
                    FieldDefn fDef = def.GetFieldDefn(i);
                    values[i] = GetFieldValue(fDef, feat, i);
                }

                row.ItemArray = values;

                // Field values are set before the geometry is read, so a failed transform throws
                // after the row has been filled but before ReportLayer adds it to the table.
                return ReportGeometry(feat, project, source, target);
            }
            catch (AFUDException)
            {
                throw;
            }
        }

        /// <summary>
        /// Reads field index of feat as the .NET value matching GetFieldSystemType for the same
        /// field type; binary fields and any type not handled return null. The list getters report
        /// their element count through count, which is not used.
        /// </summary>
        static object GetFieldValue(FieldDefn fdef, Feature feat, int index)
        {
            int count;
            switch (fdef.GetFieldType())
            {
                case FieldType.OFTInteger:
                    return feat.GetFieldAsInteger(index);

                case FieldType.OFTIntegerList:
                    return feat.GetFieldAsIntegerList(index, out count);

                case FieldType.OFTInteger64List:
                    return feat.GetFieldAsInteger64List(index, out count);

                case FieldType.OFTReal:
                    return feat.GetFieldAsDouble(index);

                case FieldType.OFTRealList:
                    return feat.GetFieldAsDoubleList(index, out count);

                case FieldType.OFTString:
                    return feat.GetFieldAsString(index);

                case FieldType.OFTStringList:
                    return feat.GetFieldAsStringList(index);

                case FieldType.OFTWideString: // DEPRECATED
                    return feat.GetFieldAsString(index);

                case FieldType.OFTWideStringList: // DEPRECATED
                    return feat.GetFieldAsStringList(index);

                case FieldType.OFTBinary: // Unsupported
                    break;

                // Only the time of day is kept, as hour, minute and whole seconds, e.g. 13:05:42.7
                // becomes a TimeSpan of 13:05:42; the date parts and the time zone flag are
                // ignored.
                case FieldType.OFTTime:
                    int year, month, day, hour, min, tz;
                    float fsec;
                    feat.GetFieldAsDateTime(index, out year, out month, out day, out hour, out min, out fsec, out tz);
                    return new TimeSpan(hour, min, (int)fsec);

                case FieldType.OFTDate:
                // A zero year, month or day is treated as no date and gives null. Otherwise the
                // time zone flag is ignored and fractional seconds are truncated, e.g. 30.9
                // seconds become 30.
                case FieldType.OFTDateTime:
                    int year2, month2, day2, hour2, min2, tz2;
                    float fsecond;
                    feat.GetFieldAsDateTime(index, out year2, out month2, out day2, out hour2, out min2, out fsecond, out tz2);
                    if (year2 != 0 && month2 != 0 && day2 != 0)
                    {
                        return new DateTime(year2, month2, day2, hour2, min2, (int)fsecond);
                    }

                    return null;

                case FieldType.OFTInteger64: // GDAL >= 2.0
                    return feat.GetFieldAsInteger64(index);
            }

            return null;
        }

        /// <summary>
        /// Converts the feature's geometry into an AFUDGeometry carrying the OGR type and a
        /// converted object, or returns null when the feature has no geometry. Types without a
        /// converter below still produce an AFUDGeometry whose object is null.
        /// </summary>
        static AFUDGeometry ReportGeometry(Feature feat, bool project, SpatialReference source, SpatialReference target)
        {
            try
            {
                Geometry geom = feat.GetGeometryRef();
                if (geom is object)
                {
                    object geomObj = null;

                // Reprojection runs only when it was requested, both references exist and they
                // differ by the != comparison; a new CoordinateTransformation is built for each
                // feature. Transform changes geom in place, so the converters below read projected
                // coordinates.
                if (project && source is object && target is object && source != target)
                {
                    var transform = new CoordinateTransformation(source, target);
                    // A non-zero OGR error code from Transform aborts the whole layer with a
                    // Transform AFUDException.
                    if (geom.Transform(transform) != 0)
                    {
                        throw new AFUDException(AFUDExceptionCode.Transform, "FAILURE: Couldn't transform geometry " + geom?.ToString());
                    }
                }

                    // RhinoGeometry only adds objects when points arrive as Point3d, line strings
                    // and polygons as Polyline, and multi or collection types as object arrays, so
                    // each converter's result has to take those shapes.
                    switch (geom.GetGeometryType())
                    {
                        case wkbGeometryType.wkbUnknown:
                            // do nothing
                            break;
                        case wkbGeometryType.wkbPoint:
                            geomObj = UDGeometryType.GetPoint(geom);
                            break;
                        case wkbGeometryType.wkbLineString:
                            geomObj = UDGeometryType.GetLineString(geom);
                            break;
                        case wkbGeometryType.wkbPolygon:
                            geomObj = UDGeometryType.GetPolygon(geom);
                            break;
                        case wkbGeometryType.wkbMultiLineString:
                            geomObj = UDGeometryType.MultiLineString(geom);
                            break;
                        case wkbGeometryType.wkbMultiLineString25D:
                            geomObj = UDGeometryType.GetMultiLineString25D(geom);
                            break;
                        case wkbGeometryType.wkbMultiPolygon:
                            geomObj = UDGeometryType.GetMultiPolygon(geom);
                            break;
                        case wkbGeometryType.wkbPolyhedralSurfaceZ:
                            geomObj = UDGeometryType.GetPolyhedralSurfaceZ(geom);
                            break;
                        case wkbGeometryType.wkbGeometryCollection:
                            geomObj = UDGeometryType.GeometryCollection(geom);
                            break;
                        // Types in this group, and any unknown type, keep geomObj null; the
                        // AFUDGeometry still records the type, so the feature keeps its geometry
                        // slot.
                        case wkbGeometryType.wkbPoint25D:
                        case wkbGeometryType.wkbLineString25D:
                        case wkbGeometryType.wkbLinearRing:
                        case wkbGeometryType.wkbPolygon25D:
                        case wkbGeometryType.wkbTriangle: // GDAL >= 2.0
                        case wkbGeometryType.wkbTriangleZ:
                        case wkbGeometryType.wkbTriangleM:
                        case wkbGeometryType.wkbTriangleZM:
                        case wkbGeometryType.wkbMultiPoint:
                        case wkbGeometryType.wkbMultiPoint25D:
                        case wkbGeometryType.wkbMultiPolygon25D:
                        case wkbGeometryType.wkbPolyhedralSurface: // GDAL >= 2.0
                        case wkbGeometryType.wkbPolyhedralSurfaceM:
                        case wkbGeometryType.wkbPolyhedralSurfaceZM:
                        case wkbGeometryType.wkbGeometryCollection25D:
                        case wkbGeometryType.wkbNone:
                        case wkbGeometryType.wkbCircularString:
                        case wkbGeometryType.wkbCircularStringZ:
                        case wkbGeometryType.wkbCircularStringM:
                        case wkbGeometryType.wkbCircularStringZM:
                        case wkbGeometryType.wkbCompoundCurve:
                        case wkbGeometryType.wkbCompoundCurveZ:
                        case wkbGeometryType.wkbCompoundCurveM:
                        case wkbGeometryType.wkbCompoundCurveZM:
                        case wkbGeometryType.wkbCurvePolygon:
                        case wkbGeometryType.wkbCurvePolygonZ:
                        case wkbGeometryType.wkbCurvePolygonM:
                        case wkbGeometryType.wkbCurvePolygonZM:
                        case wkbGeometryType.wkbMultiCurve:
                        case wkbGeometryType.wkbMultiCurveZ:
                        case wkbGeometryType.wkbMultiCurveM:
                        case wkbGeometryType.wkbMultiCurveZM:
                        case wkbGeometryType.wkbMultiSurface:
                        case wkbGeometryType.wkbMultiSurfaceZ:
                        case wkbGeometryType.wkbMultiSurfaceM:
                        case wkbGeometryType.wkbMultiSurfaceZM:
                        case wkbGeometryType.wkbCurve:
                        case wkbGeometryType.wkbCurveZ:
                        case wkbGeometryType.wkbCurveM:
                        case wkbGeometryType.wkbCurveZM:
                        case wkbGeometryType.wkbSurface:
                        case wkbGeometryType.wkbSurfaceZ:
                        case wkbGeometryType.wkbSurfaceM:
                        case wkbGeometryType.wkbSurfaceZM:
                            // Ignored type
                            break;
                        default:
                            // Unknown type
                            break;
                    }

                    // The geometry type is read again after any transform, and it is this type
                    // that RhinoGeometry switches on.
                    return new AFUDGeometry(geom.GetGeometryType(), geomObj);
                }

                return null;
            }
            catch (AFUDException)
            {
                throw;
            }
        }

        #endregion

        #region RHINO METHODS ==================================================================

        /// <summary>
        /// Adds every geometry of layer to doc, collects one APIRecord per created object or group,
        /// then passes them to dataSet.UpdateRecords together with isMerge. skip and the data set's
        /// attributes go to Utils.GetRecord along with the matching data row.
        /// </summary>
        internal static void RhinoGeometry(AFUDLayer layer, List<int> skip, APIDataSet dataSet, RhinoDoc doc, bool isMerge)
        {
            List<APIAttribute> attributes = dataSet.GetAttributes();

            Dictionary<Guid, APIRecord> records = new Dictionary<Guid, APIRecord>();

            // A single attributes object is shared by every object this call adds.
            Rhino.DocObjects.ObjectAttributes objectAttrs = new Rhino.DocObjects.ObjectAttributes();
            int layerIndex = -1;

            // In merge mode an existing document layer with the same name is reused, or a new one
            // is created with the layer's colour. Otherwise a new layer is made only when
            // CreateRhinoLayer is set; with neither, layerIndex stays -1 and objects are added
            // without these attributes.
            if (isMerge)
            {
                var existingLayer = doc.Layers.FindName(layer.Name);
                if (existingLayer != null)
                {
                    layerIndex = existingLayer.Index;
                }
                else
                {
                    Rhino.DocObjects.Layer l = new Rhino.DocObjects.Layer()
                    {
                        Color = System.Drawing.Color.FromArgb(layer.Colour.A, layer.Colour.R, layer.Colour.G, layer.Colour.B),
                        Name = layer.Name
                    };
                    // If Layers.Add returns a negative index, layerIndex stays negative and the
                    // Add helpers fall back to their overloads without attributes.
                    layerIndex = doc.Layers.Add(l);
                }
                objectAttrs.LayerIndex = layerIndex;
            }
            else if (layer.CreateRhinoLayer)
            {
                Rhino.DocObjects.Layer l = new Rhino.DocObjects.Layer()
                {
                    Color = System.Drawing.Color.FromArgb(layer.Colour.A, layer.Colour.R, layer.Colour.G, layer.Colour.B),
                    Name = layer.Name
                };
                layerIndex = doc.Layers.Add(l);
                objectAttrs.LayerIndex = layerIndex;
            }

            // Index j addresses both layer.Geometries and layer.Data.Rows, relying on ReportLayer
            // having built them in step; null geometry entries are skipped along with their rows.
            for (int j = 0; j < layer.Geometries.Length; j++)
            {
                AFUDGeometry g = layer.Geometries[j];
                if (g is object)
                {
                    switch (g.Type)
                    {
                        default:
                            // NOT SUPPORTED 
                            break;
                        case wkbGeometryType.wkbUnknown:
                            // NO GEOMETRY
                            break;
                        case wkbGeometryType.wkbPoint:
                            AddPoint(g.Geometry, doc, layerIndex, objectAttrs, layer.Data.Rows[j], attributes, skip, ref records);
                            break;
                        case wkbGeometryType.wkbLineString:
                        // Polygons go through the same path as line strings, so a polygon whose
                        // converted object is a Polyline becomes a polyline curve, not a surface.
                        case wkbGeometryType.wkbPolygon:
                            AddPolyline(g.Geometry, doc, layerIndex, objectAttrs, layer.Data.Rows[j], attributes, skip, ref records);
                            break;
                        case wkbGeometryType.wkbMultiPoint:
                            // g.Geometry is typed object, so this binds to the
                            // AddPointCloud(object) overload, which adds something only when the
                            // object is a PointCloud.
                            AddPointCloud(g.Geometry, doc, layerIndex, objectAttrs, layer.Data.Rows[j], attributes, skip, ref records);
                            break;
                        case wkbGeometryType.wkbMultiLineString:
                        // Multi line strings and multi polygons both become one block instance of
                        // curves; multi polygons do not get surfaces on this path.
                        case wkbGeometryType.wkbMultiPolygon:
                            AddLineGeometries(g.Geometry, doc, layerIndex, objectAttrs, layer.Data.Rows[j], attributes, skip, ref records);
                            break;
                        case wkbGeometryType.wkbMultiLineString25D:
                            AddLineGeometries(g.Geometry, doc, layerIndex, objectAttrs, layer.Data.Rows[j], attributes, skip, ref records);
                            break;
                        case wkbGeometryType.wkbMultiSurface:
                        case wkbGeometryType.wkbPolyhedralSurfaceZ:
                        case wkbGeometryType.wkbMultiPolygon25D:
                            // Only these types are turned into surfaces, as grouped Breps plus a
                            // block for any open outlines.
                            AddSurfaceGeometries(g.Geometry, doc, layerIndex, objectAttrs, layer.Data.Rows[j], attributes, skip, ref records);
                            break;
                        case wkbGeometryType.wkbGeometryCollection:
                            // A geometry collection is treated like a multi line string, so only
                            // its Polyline members become curves.
                            AddLineGeometries(g.Geometry, doc, layerIndex, objectAttrs, layer.Data.Rows[j], attributes, skip, ref records);
                            break;
                        case wkbGeometryType.wkbPoint25D:
                        case wkbGeometryType.wkbLineString25D:
                        case wkbGeometryType.wkbLinearRing:
                        case wkbGeometryType.wkbPolygon25D:
                        case wkbGeometryType.wkbTriangle: // GDAL >= 2.0
                        case wkbGeometryType.wkbTriangleZ:
                        case wkbGeometryType.wkbTriangleM:
                        case wkbGeometryType.wkbTriangleZM:
                        case wkbGeometryType.wkbMultiPoint25D:
                        case wkbGeometryType.wkbPolyhedralSurface: // GDAL >= 2.0
                        case wkbGeometryType.wkbPolyhedralSurfaceM:
                        case wkbGeometryType.wkbPolyhedralSurfaceZM:
                        case wkbGeometryType.wkbGeometryCollection25D:
                        case wkbGeometryType.wkbNone:
                        case wkbGeometryType.wkbCircularString:
                        case wkbGeometryType.wkbCircularStringZ:
                        case wkbGeometryType.wkbCircularStringM:
                        case wkbGeometryType.wkbCircularStringZM:
                        case wkbGeometryType.wkbCompoundCurve:
                        case wkbGeometryType.wkbCompoundCurveZ:
                        case wkbGeometryType.wkbCompoundCurveM:
                        case wkbGeometryType.wkbCompoundCurveZM:
                        case wkbGeometryType.wkbCurvePolygon:
                        case wkbGeometryType.wkbCurvePolygonZ:
                        case wkbGeometryType.wkbCurvePolygonM:
                        case wkbGeometryType.wkbCurvePolygonZM:
                        case wkbGeometryType.wkbMultiCurve:
                        case wkbGeometryType.wkbMultiCurveZ:
                        case wkbGeometryType.wkbMultiCurveM:
                        case wkbGeometryType.wkbMultiCurveZM:
                        case wkbGeometryType.wkbMultiSurfaceZ:
                        case wkbGeometryType.wkbMultiSurfaceM:
                        case wkbGeometryType.wkbMultiSurfaceZM:
                        case wkbGeometryType.wkbCurve:
                        case wkbGeometryType.wkbCurveZ:
                        case wkbGeometryType.wkbCurveM:
                        case wkbGeometryType.wkbCurveZM:
                        case wkbGeometryType.wkbSurface:
                        case wkbGeometryType.wkbSurfaceZ:
                        case wkbGeometryType.wkbSurfaceM:
                        case wkbGeometryType.wkbSurfaceZM:
                            // NOT SUPPORTED 
                            break;
                    }
                }
            }

            // The data set is updated once, after every geometry in the layer has been handled.
            dataSet.UpdateRecords(records, isMerge);
        }

        /// <summary>
        /// Adds a single point when the boxed object is a Point3d; anything else adds nothing. A
        /// non-empty id yields one record stored under its ComponentId, and Dictionary.Add throws
        /// if that key is already present.
        /// </summary>
        static void AddPoint(object geom, RhinoDoc doc, int layerIndex, Rhino.DocObjects.ObjectAttributes objectAttributes, System.Data.DataRow row, List<APIAttribute> attributes, List<int> skip, ref Dictionary<Guid, APIRecord> records)
        {
            if (geom is Rhino.Geometry.Point3d point)
            {
                Guid id = Guid.Empty;
                if (layerIndex > -1)
                {
                    id = doc.Objects.AddPoint(point, objectAttributes);
                }
                else
                {
                    id = doc.Objects.AddPoint(point);
                }

                if (id != Guid.Empty)
                {
                    APIRecord record = Utils.GetRecord(id, skip, attributes, row);
                    records.Add(record.ComponentId, record);
                }
            }
        }

        /// <summary>
        /// Collects every Point3d among geoms into one point cloud and skips entries of other
        /// types; the cloud is added even when it ends up empty.
        /// </summary>
        static void AddPointCloud(AFUDGeometry[] geoms, RhinoDoc doc, int layerIndex, Rhino.DocObjects.ObjectAttributes objectAttributes, System.Data.DataRow row, List<APIAttribute> attributes, List<int> skip, ref Dictionary<Guid, APIRecord> records)
        {
            Rhino.Geometry.PointCloud cloud = new Rhino.Geometry.PointCloud();
            for (int i = 0; i < geoms.Length; i++)
            {
                object geom = geoms[i].Geometry;
                if (geom is Rhino.Geometry.Point3d point)
                {
                    cloud.Add(point);
                }
            }

            Guid id = Guid.Empty;
            if (layerIndex > -1)
            {
                id = doc.Objects.AddPointCloud(cloud, objectAttributes);
            }
            else
            {
                id = doc.Objects.AddPointCloud(cloud);
            }

            if (id != Guid.Empty)
            {
                APIRecord record = Utils.GetRecord(id, skip, attributes, row);
                records.Add(record.ComponentId, record);
            }
        }

        /// <summary>
        /// Adds a ready-made PointCloud; any other object, including null, fails the pattern match
        /// and adds nothing.
        /// </summary>
        static void AddPointCloud(object geom, RhinoDoc doc, int layerIndex, Rhino.DocObjects.ObjectAttributes objectAttributes, System.Data.DataRow row, List<APIAttribute> attributes, List<int> skip, ref Dictionary<Guid, APIRecord> records)
        {
            if (geom is Rhino.Geometry.PointCloud cloud)
            {
                Guid id = Guid.Empty;
                if (layerIndex > -1)
                {
                    id = doc.Objects.AddPointCloud(cloud, objectAttributes);
                }
                else
                {
                    id = doc.Objects.AddPointCloud(cloud);
                }

                if (id != Guid.Empty)
                {
                    APIRecord record = Utils.GetRecord(id, skip, attributes, row);
                    records.Add(record.ComponentId, record);
                }
            }
        }

        /// <summary>
        /// Adds a Polyline as a polyline object. A Guid.Empty result means nothing was added, so no
        /// record is made.
        /// </summary>
        static void AddPolyline(object geom, RhinoDoc doc, int layerIndex, Rhino.DocObjects.ObjectAttributes objectAttributes, System.Data.DataRow row, List<APIAttribute> attributes, List<int> skip, ref Dictionary<Guid, APIRecord> records)
        {
            if (geom is Rhino.Geometry.Polyline polyline)
            {
                Guid id = Guid.Empty;
                if (layerIndex > -1)
                {
                    id = doc.Objects.AddPolyline(polyline, objectAttributes);
                }
                else
                {
                    id = doc.Objects.AddPolyline(polyline);
                }

                if (id != Guid.Empty)
                {
                    APIRecord record = Utils.GetRecord(id, skip, attributes, row);
                    records.Add(record.ComponentId, record);
                }
            }
        }

        /// <summary>
        /// Turns every Polyline in an object array into a PolylineCurve, puts the curves in a new
        /// block definition and places one instance of it, so the whole multi geometry is one
        /// object carrying one record. Entries that are not Polyline are skipped.
        /// </summary>
        static void AddLineGeometries (object geom, RhinoDoc doc, int layerIndex, Rhino.DocObjects.ObjectAttributes objectAttributes, System.Data.DataRow row, List<APIAttribute> attributes, List<int> skip, ref Dictionary<Guid, APIRecord> records)
        {
            if (geom is object[] geoms)
            {
                // A fresh Guid string serves as both the block name and its description, so each
                // call gets a distinct definition name.
                Guid name = Guid.NewGuid();
                List<Rhino.Geometry.GeometryBase> geometries = new List<Rhino.Geometry.GeometryBase>();
                List<Rhino.DocObjects.ObjectAttributes> objAttrs = new List<Rhino.DocObjects.ObjectAttributes>();

                for (int i = 0; i < geoms.Length; i++)
                {
                    if (geoms[i] is Rhino.Geometry.Polyline polyline)
                    {
                        geometries.Add(polyline.ToPolylineCurve());
                        // One attributes entry per curve keeps the two lists the same length for
                        // InstanceDefinitions.Add.
                        objAttrs.Add(objectAttributes);
                    }
                }

                int id = -1;
                if (layerIndex >= 0)
                {
                    // The base point is the origin and the instance is placed with the identity
                    // transform, so the curves stay at their file coordinates.
                    id = doc.InstanceDefinitions.Add(name.ToString(), name.ToString(), new Rhino.Geometry.Point3d(), geometries, objAttrs);
                }
                else
                {
                    id = doc.InstanceDefinitions.Add(name.ToString(), name.ToString(), new Rhino.Geometry.Point3d(), geometries);
                }

                // A negative index means the definition was not created; then no instance and no
                // record are made.
                if (id >= 0)
                {
                    Guid g = doc.Objects.AddInstanceObject(id, Rhino.Geometry.Transform.Identity);
                    if (g != Guid.Empty)
                    {
                        // The record is tied to the instance object's id, not to the curves inside
                        // the definition.
                        APIRecord record = Utils.GetRecord(g, skip, attributes, row);
                        records.Add(record.ComponentId, record);
                    }
                }
            }
        }

        /// <summary>
        /// Builds surfaces from three kinds of member. A single Polyline becomes a planar Brep; a
        /// Polyline array gives planar Breps for closed rings and curves for open ones; a nested
        /// object array of Polyline arrays gives a mesh-derived Brep for each closed ring. Breps
        /// are added as separate objects gathered into one group, curves go into one block
        /// instance, and each of the two that succeeds adds its own record for the same row.
        /// </summary>
        static void AddSurfaceGeometries (object geom, RhinoDoc doc, int layerIndex, Rhino.DocObjects.ObjectAttributes objectAttributes, System.Data.DataRow row, List<APIAttribute> attributes, List<int> skip, ref Dictionary<Guid, APIRecord> records)
        {
            if (geom is object[] geoms && geoms.Length > 0)
            {
                Guid name = Guid.NewGuid();

                List<Rhino.Geometry.Brep> breps = new List<Rhino.Geometry.Brep>();
                List<Rhino.Geometry.GeometryBase> geometries = new List<Rhino.Geometry.GeometryBase>();
                List<Rhino.DocObjects.ObjectAttributes> objAttrs = new List<Rhino.DocObjects.ObjectAttributes>();

                for (int i = 0; i < geoms.Length; i++)
                {
                    if (geoms[i] is Rhino.Geometry.Polyline polyline)
                    {
                        // A polyline whose planar Brep creation gives null or more than one Brep
                        // contributes no surface; only a single-Brep result is kept.
                        Rhino.Geometry.Brep[] bs = Rhino.Geometry.Brep.CreatePlanarBreps(polyline.ToNurbsCurve(), doc.ModelAbsoluteTolerance);
                        if (bs != null)
                        {
                            if (bs.Length == 1)
                            {
                                breps.Add(bs[0]);
                                objAttrs.Add(objectAttributes);
                            }
                        }

                        // objAttrs holds at least one entry per Brep, since every breps.Add is
                        // paired with an objAttrs.Add, and every entry is the same
                        // objectAttributes instance, so the Brep and block steps get the same
                        // attributes whichever index they read.
                        objAttrs.Add(objectAttributes);
                    }
                    else if (geoms[i] is Rhino.Geometry.Polyline[] polyLines)
                    {
                        for (int j = 0; j < polyLines.Length; j++)
                        {
                            // Open rings cannot bound a planar surface and are kept as curves
                            // instead.
                            if (polyLines[j].IsClosed)
                            {
                                Rhino.Geometry.Brep[] bs = Rhino.Geometry.Brep.CreatePlanarBreps(polyLines[j].ToNurbsCurve(), doc.ModelAbsoluteTolerance);
                                if (bs != null)
                                {
                                    if (bs.Length == 1)
                                    {
                                        breps.Add(bs[0]);
                                        objAttrs.Add(objectAttributes);
                                    }
                                }
                            }
                            else
                            {
                                geometries.Add(polyLines[j].ToPolylineCurve());
                                objAttrs.Add(objectAttributes);
                            }
                        }
                    }
                    else if (geoms[i] is object[] ob)
                    {
                        for (int k = 0; k < ob.Length; k++)
                        {
                            if (ob[k] is Rhino.Geometry.Polyline[] polyLines2)
                            {
                                for (int j = 0; j < polyLines2.Length; j++)
                                {
                                    if (polyLines2[j].IsClosed)
                                    {
                                        // Closed rings at this depth are meshed and the mesh
                                        // converted to a Brep; a ring that does not mesh is
                                        // dropped, and open rings here are ignored.
                                        Rhino.Geometry.Mesh m = Rhino.Geometry.Mesh.CreateFromClosedPolyline(polyLines2[j]);
                                        if (m != null)
                                        {
                                            Rhino.Geometry.Brep b = Rhino.Geometry.Brep.CreateFromMesh(m, true);

                                            breps.Add(b);
                                            objAttrs.Add(objectAttributes);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                if (breps.Count > 0)
                {
                    List<Guid> ids = new List<Guid>();
                    for (int i = 0; i < breps.Count; i++)
                    {
                        // Unlike the other helpers this always passes objectAttributes, so with
                        // layerIndex -1 the Breps get the default attributes created in
                        // RhinoGeometry.
                        ids.Add(doc.Objects.AddBrep(breps[i], objAttrs[i]));
                    }

                    // The group shares the block's Guid name. Its Id, not any Brep id, keys the
                    // record, and no record is made when AddToGroup reports failure.
                    int g = doc.Groups.Add(name.ToString());
                    Rhino.DocObjects.Group group = doc.Groups.FindIndex(g);

                    if (doc.Groups.AddToGroup(g, ids))
                    {
                        APIRecord record = Utils.GetRecord(group.Id, skip, attributes, row);
                        records.Add(record.ComponentId, record);
                    }
                }


                if (geometries.Count > 0)
                {
                    // Open curves go into a block definition placed once at the origin with the
                    // identity transform, as in AddLineGeometries.
                    int id = doc.InstanceDefinitions.Add(name.ToString(), name.ToString(), new Rhino.Geometry.Point3d(), geometries, objAttrs);
                    if (id >= 0)
                    {
                        Guid g = doc.Objects.AddInstanceObject(id, Rhino.Geometry.Transform.Identity);
                        if (g != Guid.Empty)
                        {
                            APIRecord record = Utils.GetRecord(g, skip, attributes, row);
                            records.Add(record.ComponentId, record);
                        }
                    }
                }
            }
        }

        #endregion
        #endregion
    }
}

/*
 * Parses a CityGML city model element into a name, a description, a bounding envelope and a list
 * of city object members, and then offers that content in three forms. GetDataTable flattens each
 * building, track, road or square member into one DataTable row. It reads the member's public
 * properties by reflection and passes each one to AddProperty, which adds columns the first time a
 * name appears, so the schema grows as members are visited. GetExtension turns the model's bounds
 * into an OGR envelope. GetGeometries turns each member's surfaces into nested arrays of Rhino
 * polylines, which GetPolyline can reproject point by point.
 */
namespace AntFarmUD.Types.GML
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Linq;
    using System.Reflection;
    using System.Xml;

    using Rhino.Geometry;

    using OSGeo.OGR;
    using OSGeo.OSR;

    /// <summary>
    /// One parsed city model; the member list filled during construction is the state that both the
    /// table builder and the geometry builder read.
    /// </summary>
    public class Core_CityModel
    {
        #region    Properties

        /// <summary>
        /// Also used as the DataTable name in GetDataTable.
        /// </summary>
        public string Name { get; set; }

        internal string Description { get; set; }
        /// <summary>
        /// Model-wide bounds; during parsing its envelope also supplies the source dimension handed
        /// to each member.
        /// </summary>
        internal gml_BoundedBy BoundedBy { get; set; }
        internal List<core_CityObjectMember> CityObjectMembers { get; set; }
        /// <summary>
        /// True when at least one member was parsed.
        /// </summary>
        public bool HasObjects
        {
            get
            {
                if (this.CityObjectMembers.Count > 0)
                {
                    return true;
                }
                return false;
            }
        }

        #endregion Properties

        #region    Constructors

        /// <summary>
        /// Starts with an empty member list and no bounds, so HasObjects is false and GetExtension
        /// returns an unset envelope.
        /// </summary>
        internal Core_CityModel()
        {
            this.CityObjectMembers = new List<core_CityObjectMember>();
        }
        /// <summary>
        /// Reads the children of the model element in document order. If the node is not an
        /// XmlElement, nothing is set, not even the member list.
        /// </summary>
        public Core_CityModel(XmlNode node)
        {
            if (node is XmlElement element)
            {
                this.CityObjectMembers = new List<core_CityObjectMember>();

                foreach (XmlNode child in element.ChildNodes)
                {
                    // Matching on LocalName ignores the namespace prefix, so
                    // "core:cityObjectMember" and "cityObjectMember" are treated alike.
                    switch (child.LocalName)
                    {
                        case "description":
                            this.Description = child.InnerText;
                            break;

                        case "name":
                            this.Name = child.InnerText;
                            break;

                        // Order matters: members that come before boundedBy in the XML are parsed
                        // without the envelope's dimension.
                        case "boundedBy":
                            this.BoundedBy = new gml_BoundedBy(child);
                            break;

                        case "cityObjectMember":
                            // Passes -1 when no envelope, or no dimension, has been read yet.
                            this.CityObjectMembers.Add(new core_CityObjectMember(child, this.BoundedBy?.Envelope?.SourceDimension ?? -1));
                            break;
                    }
                }
            }
        }

        #endregion Constructors

        #region    Methods

        /// <summary>
        /// Builds one row per member that holds a building, track, road or square, and wraps data
        /// and reflection errors in AFUDException. Columns are created lazily by AddProperty, so a
        /// row made before a column existed holds DBNull in that column.
        /// </summary>
        public DataTable GetDataTable()
        {
            try
            {
                // Makes string comparisons in the table, including the GMLID primary key,
                // case-sensitive, so ids that differ only in case count as distinct.
                DataTable dataTable = new DataTable(this.Name) { CaseSensitive = true };

                // The else-if chain means a member with both a building and a road is written only
                // as the building.
                foreach (core_CityObjectMember cityObject in this.CityObjectMembers)
                {
                    if (cityObject.Bldg_Building != null)
                    {
                        DataRow row = dataTable.NewRow();

                        foreach (PropertyInfo property in cityObject.Bldg_Building.GetType().GetProperties())
                        {
                            string propertyName = property.Name;
                            object value = property.GetValue(cityObject.Bldg_Building);

                            // The same table and row are passed on each call, so columns added for
                            // one property stay in place for every later property and member.
                            this.AddProperty(value, propertyName, property, ref dataTable, ref row);
                        }

                        // Once GMLID is the primary key, adding a row with a repeated or missing
                        // id throws ConstraintException or NoNullAllowedException, which are
                        // wrapped below.
                        dataTable.Rows.Add(row);
                    }
                    else if (cityObject.Tran_Track != null)
                    {
                        DataRow row = dataTable.NewRow();

                        foreach (PropertyInfo property in cityObject.Tran_Track.GetType().GetProperties())
                        {
                            string propertyName = property.Name;
                            object value = property.GetValue(cityObject.Tran_Track);

                            this.AddProperty(value, propertyName, property, ref dataTable, ref row);
                        }

                        dataTable.Rows.Add(row);
                    }
                    else if (cityObject.Tran_Road != null)
                    {
                        DataRow row = dataTable.NewRow();

                        foreach (PropertyInfo property in cityObject.Tran_Road.GetType().GetProperties())
                        {
                            string propertyName = property.Name;
                            object value = property.GetValue(cityObject.Tran_Road);

                            this.AddProperty(value, propertyName, property, ref dataTable, ref row);
                        }

                        dataTable.Rows.Add(row);
                    }
                    else if (cityObject.Tran_Square != null)
                    {
                        DataRow row = dataTable.NewRow();

                        foreach (PropertyInfo property in cityObject.Tran_Square.GetType().GetProperties())
                        {
                            string propertyName = property.Name;
                            object value = property.GetValue(cityObject.Tran_Square);

                            this.AddProperty(value, propertyName, property, ref dataTable, ref row);
                        }

                        dataTable.Rows.Add(row);
                    }
                }

                return dataTable;
            }
            catch (ArgumentNullException exArg)
            {
                throw new AFUDException(exArg);
            }
            catch (ArgumentException exArg)
            {
                throw new AFUDException(exArg);
            }
            catch (ConstraintException exConstraint)
            {
                throw new AFUDException(exConstraint);
            }
            catch (DeletedRowInaccessibleException exRow)
            {
                throw new AFUDException(exRow);
            }
            catch (DuplicateNameException exDuplicate)
            {
                throw new AFUDException(exDuplicate);
            }
            catch (InvalidExpressionException exExpr)
            {
                throw new AFUDException(exExpr);
            }
            catch (InvalidCastException exCast)
            {
                throw new AFUDException(exCast);
            }
            catch (NoNullAllowedException exNull)
            {
                throw new AFUDException(exNull);
            }
            catch (NotSupportedException exNoSupport)
            {
                throw new AFUDException(exNoSupport);
            }
            catch (TypeLoadException exTypeLoad)
            {
                throw new AFUDException(exTypeLoad);
            }
            catch (DataException exData)
            {
                throw new AFUDException(exData);
            }
        }

        /// <summary>
        /// Maps one property value to zero or more cells of the current row, choosing a handler by
        /// the value's runtime type. A column's type is fixed by the first value that creates it.
        /// Later values under the same name are converted to that type when assigned, and a failed
        /// conversion raises ArgumentException to GetDataTable. Values that match no handler are
        /// dropped, and so are nulls, empty strings, RoofType.Null and NaN heights.
        /// </summary>
        private void AddProperty(object value, string colName, PropertyInfo property, ref DataTable dataTable, ref DataRow row)
        {
            // An empty string fails this test, reaches the final else and is dropped.
            if (value != null && value is string stringValue && !string.IsNullOrEmpty(stringValue))
            {
                // For example, a property "Id" holding "b1" becomes column GMLID with value "b1",
                // so it cannot clash with a generic attribute named "id".
                if (colName.Equals("id", StringComparison.CurrentCultureIgnoreCase))
                {
                    colName = "GMLID";
                }

                if (!dataTable.Columns.Contains(colName))
                {
                    DataColumn newColumn = new DataColumn(colName, typeof(string));
                    dataTable.Columns.Add(newColumn);

                    // Tests the unrenamed property name, and only when the column is first
                    // created, so the primary key is set once per table.
                    if (property.Name.Equals("id", StringComparison.CurrentCultureIgnoreCase))
                    {
                        dataTable.PrimaryKey = new DataColumn[] { newColumn };
                    }
                }

                row[colName] = value;
            }
            else if (value is DateTime dateValue)
            {
                if (!dataTable.Columns.Contains(colName))
                {
                    DataColumn newColumn = new DataColumn(colName, typeof(DateTime));
                    dataTable.Columns.Add(newColumn);
                }

                row[colName] = value;
            }
            else if (value is List<gen_StringAttribute> stringAttributes)
            {
                foreach (gen_StringAttribute attribute in stringAttributes)
                {
                    if (!dataTable.Columns.Contains(attribute.Name))
                    {
                        dataTable.Columns.Add(new DataColumn(attribute.Name, typeof(string)));
                    }

                    row[attribute.Name] = attribute.Value;
                }
            }
            else if (value is List<gen_DoubleAttribute> doubleAttributes)
            {
                foreach (gen_DoubleAttribute attribute in doubleAttributes)
                {
                    if (!dataTable.Columns.Contains(attribute.Name))
                    {
                        dataTable.Columns.Add(new DataColumn(attribute.Name, typeof(double)));
                    }

                    row[attribute.Name] = attribute.Value;
                }
            }
            else if (value is List<gen_IntAttribute> intAttributes)
            {
                foreach (gen_IntAttribute attribute in intAttributes)
                {
                    if (!dataTable.Columns.Contains(attribute.Name))
                    {
                        dataTable.Columns.Add(new DataColumn(attribute.Name, typeof(int)));
                    }

                    row[attribute.Name] = attribute.Value;
                }
            }
            else if (value is bldg_RoofType roofType && roofType != bldg_RoofType.Null)
            {
                // The enum's ToString gives the member name, which is then used to look up the
                // field that carries the Description attribute.
                FieldInfo fieldInfo = roofType.GetType().GetField(roofType.ToString());
                if (fieldInfo.GetCustomAttributes(typeof(DescriptionAttribute), false) is DescriptionAttribute[] attributes && attributes.Any())
                {
                    value = attributes.First().Description;
                }

                if (!dataTable.Columns.Contains(colName))
                {
                    dataTable.Columns.Add(new DataColumn(colName, typeof(string)));
                }

                row[colName] = value;
            }
            else if (value is bldg_MeasuredHeight measuredHeight && !double.IsNaN(measuredHeight.Height))
            {
                if (!dataTable.Columns.Contains(colName))
                {
                    dataTable.Columns.Add(new DataColumn(colName, typeof(double)));
                }

                row[colName] = measuredHeight.Height;
            }
            else if (value is bldg_Address address)
            {
                if (!string.IsNullOrEmpty(address.Country))
                {
                    if (!dataTable.Columns.Contains("Country"))
                    {
                        dataTable.Columns.Add(new DataColumn("Country", typeof(string)));
                    }

                    row["Country"] = address.Country;
                }

                if (!string.IsNullOrEmpty(address.Town))
                {
                    if (!dataTable.Columns.Contains("Town"))
                    {
                        dataTable.Columns.Add(new DataColumn("Town", typeof(string)));
                    }

                    row["Town"] = address.Town;
                }

                if (address.PostalCodeNumber > 0)
                {
                    if (!dataTable.Columns.Contains("PostalCodeNumber"))
                    {
                        // The postal code column is typed as string, so the number is stored as
                        // text.
                        dataTable.Columns.Add(new DataColumn("PostalCodeNumber", typeof(string)));
                    }

                    row["PostalCodeNumber"] = address.PostalCodeNumber;
                }

                if (!string.IsNullOrEmpty(address.Street))
                {
                    if (!dataTable.Columns.Contains("Street"))
                    {
                        dataTable.Columns.Add(new DataColumn("Street", typeof(string)));
                    }

                    row["Street"] = address.Street;
                }

                if (!string.IsNullOrEmpty(address.Number))
                {
                    if (!dataTable.Columns.Contains("Number"))
                    {
                        dataTable.Columns.Add(new DataColumn("Number", typeof(string)));
                    }

                    row["Number"] = address.Number;
                }
            }
            else if (value is tran_TrafficArea trafficArea)
            {
                foreach (PropertyInfo property2 in trafficArea.GetType().GetProperties())
                {
                    string propertyName = property2.Name;
                    object value2 = property2.GetValue(trafficArea);

                    this.AddProperty(value2, propertyName, property2, ref dataTable, ref row);
                }
            }
            else if (value is gml_Name gmlName)
            {
                if (!dataTable.Columns.Contains(colName))
                {
                    dataTable.Columns.Add(new DataColumn(colName, typeof(string)));
                }

                row[colName] = gmlName.Value;
            }
            else if (value is tran_Class tranClass)
            {
                if (!dataTable.Columns.Contains(colName))
                {
                    dataTable.Columns.Add(new DataColumn(colName, typeof(string)));
                }

                row[colName] = tranClass.Value;
            }
            else if (value is tran_Function tranFunction)
            {
                if (!dataTable.Columns.Contains(colName))
                {
                    dataTable.Columns.Add(new DataColumn(colName, typeof(string)));
                }

                row[colName] = tranFunction.Value;
            }
            else if (value is tran_Usage tranUsage)
            {
                if (!dataTable.Columns.Contains(colName))
                {
                    dataTable.Columns.Add(new DataColumn(colName, typeof(string)));
                }

                row[colName] = tranUsage.Value;
            }
            else if (value is tran_SurfaceMaterial tranSurfaceMaterial)
            {
                if (!dataTable.Columns.Contains(colName))
                {
                    dataTable.Columns.Add(new DataColumn(colName, typeof(string)));
                }

                row[colName] = tranSurfaceMaterial.Value;
            }
            else if (value is tran_AuxiliaryTrafficArea auxiliaryTrafficArea)
            {
                foreach (PropertyInfo property2 in auxiliaryTrafficArea.GetType().GetProperties())
                {
                    string propertyName = property2.Name;
                    object value2 = property2.GetValue(auxiliaryTrafficArea);

                    this.AddProperty(value2, propertyName, property2, ref dataTable, ref row);
                }
            }
            else
            {
                switch (property.Name)
                {
                    case nameof(bldg_Building.StoreysAboveGround):

                        if (value is int storeysAboveGround && storeysAboveGround > 0)
                        {
                            if (!dataTable.Columns.Contains(colName))
                            {
                                DataColumn newColumn = new DataColumn(colName, typeof(int));
                                dataTable.Columns.Add(newColumn);
                            }

                            row[colName] = storeysAboveGround;
                        }
                        break;

                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Copies the XY of the model's lower and upper corners into an OGR envelope and ignores
        /// any Z value. When any link in the bounds chain is null, the envelope is returned exactly
        /// as constructed.
        /// </summary>
        internal Envelope GetExtension()
        {
            Envelope envelope = new Envelope();

            if (this.BoundedBy != null &&
                this.BoundedBy.Envelope != null &&
                this.BoundedBy.Envelope.LowerCorner != null &&
                this.BoundedBy.Envelope.UpperCorner != null)
            {
                envelope.MinX = this.BoundedBy.Envelope.LowerCorner.Values[0];
                envelope.MinY = this.BoundedBy.Envelope.LowerCorner.Values[1];
                envelope.MaxX = this.BoundedBy.Envelope.UpperCorner.Values[0];
                envelope.MaxY = this.BoundedBy.Envelope.UpperCorner.Values[1];
            }

            return envelope;
        }
        /// <summary>
        /// Returns one entry per member, at the same index as CityObjectMembers. An entry is null
        /// when the member yields no geometry, for example a square-only member. Building entries
        /// nest arrays: each boundary surface gives a Polyline[], and each part gives an object[]
        /// of Polyline[]. The LoD1 fallback gives a single Polyline per surface member. When a
        /// member holds several feature kinds, a later block overwrites an earlier one's entry.
        /// </summary>
        internal AFUDGeometry[] GetGeometries(SpatialReference targetSpatialReference, bool project)
        {
            AFUDGeometry[] afudGeometries = new AFUDGeometry[this.CityObjectMembers.Count];

            for (int i = 0; i < this.CityObjectMembers.Count; i++)
            {
                core_CityObjectMember cityObject = this.CityObjectMembers[i];

                if (cityObject.Bldg_Building != null)
                {
                    object[] rhinoGeometries = null;
                    // Parts within parts follow their building's own parts.
                    List<bldg_BuildingPart> parts = new List<bldg_BuildingPart>(cityObject.Bldg_Building.BuildingParts);
                    // The list grows while it is being walked, so nested parts are appended and
                    // visited in turn until no new ones appear.
                    for (int p = 0; p < parts.Count; p++) { parts.AddRange(parts[p].BuildingParts); }

                    if (cityObject.Bldg_Building.BoundedBy.Count + parts.Count > 0)
                    {
                        // Worked layout: 3 boundary surfaces plus parts [P1, P2] where P1 holds
                        // P1a gives parts [P1, P2, P1a] and length 6. Slots 0–2 hold boundaries,
                        // and slots 3, 4 and 5 hold P1, P2 and P1a.
                        rhinoGeometries = new object[cityObject.Bldg_Building.BoundedBy.Count + parts.Count];

                        for (int j = 0; j < cityObject.Bldg_Building.BoundedBy.Count; j++)
                        {
                            // The source reference system comes from the building's own envelope.
                            // Without it, GetPolyline does not reproject.
                            if (cityObject.Bldg_Building.GmlBoundedBy != null && cityObject.Bldg_Building.GmlBoundedBy.Envelope != null)
                            {
                                rhinoGeometries[j] = GetBound(cityObject.Bldg_Building.BoundedBy[j], project, cityObject.Bldg_Building.GmlBoundedBy.Envelope.SourceSpatialReference, targetSpatialReference);
                            }
                            else
                            {
                                rhinoGeometries[j] = GetBound(cityObject.Bldg_Building.BoundedBy[j], project, null, targetSpatialReference);
                            }
                        }

                        for (int j = 0; j < parts.Count; j++)
                        {
                            bldg_BuildingPart part = parts[j];

                            object[] partGeometries = new object[part.BoundedBy.Count];

                            for (int k = 0; k < part.BoundedBy.Count; k++)
                            {
                                // Parts are projected from the building's reference system, not
                                // from any system of their own.
                                if (cityObject.Bldg_Building.GmlBoundedBy != null && cityObject.Bldg_Building.GmlBoundedBy.Envelope != null)
                                {
                                    partGeometries[k] = GetBound(part.BoundedBy[k], project, cityObject.Bldg_Building.GmlBoundedBy.Envelope.SourceSpatialReference, targetSpatialReference);
                                }
                                else
                                {
                                    partGeometries[k] = GetBound(part.BoundedBy[k], project, null, targetSpatialReference);
                                }
                            }

                            // A part with no boundary surfaces falls back to its LoD1 solid,
                            // converted through GetSurfaceMember.
                            if (part.BoundedBy.Count == 0 && part.Lod1Solid != null)
                            {
                                partGeometries = part.Lod1Solid.Solid.CompositeSurface.SurfaceMembers.Select(s => (object)GetSurfaceMember(s, project, cityObject.Bldg_Building.GmlBoundedBy?.Envelope?.SourceSpatialReference, targetSpatialReference)).ToArray();
                            }

                            rhinoGeometries[cityObject.Bldg_Building.BoundedBy.Count + j] = partGeometries;
                        }
                    }

                    // The LoD1 solid stands in only where no LoD2 surfaces or parts were found.
                    if (cityObject.Bldg_Building.Lod1Solid != null && rhinoGeometries == null)
                    {
                        rhinoGeometries = new object[cityObject.Bldg_Building.Lod1Solid.Solid.CompositeSurface.SurfaceMembers.Count];

                        for (int j = 0; j < cityObject.Bldg_Building.Lod1Solid.Solid.CompositeSurface.SurfaceMembers.Count; j++)
                        {
                            gml_SurfaceMember surfaceMember = cityObject.Bldg_Building.Lod1Solid.Solid.CompositeSurface.SurfaceMembers[j];

                            if (surfaceMember.GmlPolygon != null)
                            {
                                gml_Polygon polygon = surfaceMember.GmlPolygon;

                                switch (polygon.PolygonType)
                                {
                                    // Interior and other polygon types leave their slot null.
                                    case gml_PolygonType.Exterior:
                                        if (polygon.LinearRing != null)
                                        {
                                            gml_LinearRing ring = polygon.LinearRing;

                                            // Only 3D position lists are copied. Any other
                                            // dimension yields a polyline with no points, and
                                            // these positions are never reprojected.
                                            if (ring.PosList != null && ring.PosList.Positions.Count > 0)
                                            {
                                                List<Point3d> point3Ds = new List<Point3d>();

                                                if (ring.PosList.SrsDimension == 3)
                                                {
                                                    for (int k = 0; k < ring.PosList.Positions.Count; k++)
                                                    {
                                                        gml_Pos pos = ring.PosList.Positions[k];

                                                        point3Ds.Add(new Point3d(pos.Values[0], pos.Values[1], pos.Values[2]));
                                                    }
                                                }

                                                rhinoGeometries[j] = new Polyline(point3Ds);
                                            }
                                        }

                                        break;

                                    default:
                                        break;
                                }
                            }
                        }
                    }

                    // A building whose surfaces, parts and LoD1 solid gave nothing keeps a null
                    // entry.
                    if (rhinoGeometries != null && rhinoGeometries.Length > 0)
                    {
                        afudGeometries[i] = new AFUDGeometry(wkbGeometryType.wkbMultiPolygon25D, rhinoGeometries);
                    }
                }

                if (cityObject.Tran_Track != null)
                {
                    // A track is read only through its traffic area's LoD2 multisurface.
                    object[] rhinoGeometries = new object[cityObject.Tran_Track.TranTrafficArea.TranLoD2MultiSurface.GmlMultiSurface.GmlSurfaceMembers.Count];

                    for (int j = 0; j < cityObject.Tran_Track.TranTrafficArea.TranLoD2MultiSurface.GmlMultiSurface.GmlSurfaceMembers.Count; j++)
                    {
                        gml_SurfaceMember surfaceMember = cityObject.Tran_Track.TranTrafficArea.TranLoD2MultiSurface.GmlMultiSurface.GmlSurfaceMembers[j];

                        if (cityObject.Tran_Track.GmlBoundedBy != null && cityObject.Tran_Track.GmlBoundedBy.Envelope != null)
                        {
                            rhinoGeometries[j] = GetSurfaceMember(surfaceMember, project, cityObject.Tran_Track.GmlBoundedBy.Envelope.SourceSpatialReference, targetSpatialReference);
                        }
                        else
                        {
                            rhinoGeometries[j] = GetSurfaceMember(surfaceMember, project, null, targetSpatialReference);
                        }
                    }

                    afudGeometries[i] = new AFUDGeometry(wkbGeometryType.wkbMultiPolygon25D, rhinoGeometries);
                }

                if (cityObject.Tran_Road != null)
                {
                    // A road's traffic area takes precedence, and its auxiliary traffic area is
                    // used only when the traffic area is absent. A road with neither keeps
                    // whatever entry earlier blocks set.
                    if (cityObject.Tran_Road.TranTrafficArea != null)
                    {
                        object[] rhinoGeometries = new object[cityObject.Tran_Road.TranTrafficArea.TranLoD2MultiSurface.GmlMultiSurface.GmlSurfaceMembers.Count];

                        for (int j = 0; j < cityObject.Tran_Road.TranTrafficArea.TranLoD2MultiSurface.GmlMultiSurface.GmlSurfaceMembers.Count; j++)
                        {
                            gml_SurfaceMember surfaceMember = cityObject.Tran_Road.TranTrafficArea.TranLoD2MultiSurface.GmlMultiSurface.GmlSurfaceMembers[j];

                            if (cityObject.Tran_Road.GmlBoundedBy != null && cityObject.Tran_Road.GmlBoundedBy.Envelope != null)
                            {
                                rhinoGeometries[j] = GetSurfaceMember(surfaceMember, project, cityObject.Tran_Road.GmlBoundedBy.Envelope.SourceSpatialReference, targetSpatialReference);
                            }
                            else
                            {
                                rhinoGeometries[j] = GetSurfaceMember(surfaceMember, project, null, targetSpatialReference);
                            }
                        }

                        afudGeometries[i] = new AFUDGeometry(wkbGeometryType.wkbMultiPolygon25D, rhinoGeometries);
                    }
                    else if (cityObject.Tran_Road.TranAuxiliaryTrafficArea != null)
                    {
                        object[] rhinoGeometries = new object[cityObject.Tran_Road.TranAuxiliaryTrafficArea.TranLoD2MultiSurface.GmlMultiSurface.GmlSurfaceMembers.Count];

                        for (int j = 0; j < cityObject.Tran_Road.TranAuxiliaryTrafficArea.TranLoD2MultiSurface.GmlMultiSurface.GmlSurfaceMembers.Count; j++)
                        {
                            gml_SurfaceMember surfaceMember = cityObject.Tran_Road.TranAuxiliaryTrafficArea.TranLoD2MultiSurface.GmlMultiSurface.GmlSurfaceMembers[j];

                            if (cityObject.Tran_Road.GmlBoundedBy != null && cityObject.Tran_Road.GmlBoundedBy.Envelope != null)
                            {
                                rhinoGeometries[j] = GetSurfaceMember(surfaceMember, project, cityObject.Tran_Road.GmlBoundedBy.Envelope.SourceSpatialReference, targetSpatialReference);
                            }
                            else
                            {
                                rhinoGeometries[j] = GetSurfaceMember(surfaceMember, project, null, targetSpatialReference);
                            }
                        }

                        afudGeometries[i] = new AFUDGeometry(wkbGeometryType.wkbMultiPolygon25D, rhinoGeometries);
                    }
                }
            }

            return afudGeometries;
        }

        /// <summary>
        /// Converts each polygon in a boundary's LoD2 multisurface into one polyline, in member
        /// order.
        /// </summary>
        private static Polyline[] GetBound(bldg_BoundedBy bound, bool project, SpatialReference sourceSpatialReference, SpatialReference targetSpatialReference)
        {
            Polyline[] polylines = new Polyline[bound.Surface.Lod2MultiSurface.MultiSurface.SurfaceMembers.Count];

            for (int i = 0; i < bound.Surface.Lod2MultiSurface.MultiSurface.SurfaceMembers.Count; i++)
            {
                polylines[i] = GetPolyline(bound.Surface.Lod2MultiSurface.MultiSurface.SurfaceMembers[i].GmlPolygon, project, sourceSpatialReference, targetSpatialReference);
            }

            return polylines;
        }

        /// <summary>
        /// A plain polygon gives a one-element array and a composite surface gives one polyline per
        /// inner polygon. A member with neither returns null, which the caller stores as is.
        /// </summary>
        private static Polyline[] GetSurfaceMember(gml_SurfaceMember surface, bool project, SpatialReference sourceSpatialReference, SpatialReference targetSpatialReference)
        {
            if (surface.GmlPolygon != null)
            {
                return new Polyline[] { GetPolyline(surface.GmlPolygon, project, sourceSpatialReference, targetSpatialReference) };
            }
            else if (surface.GmlCompositeSurface != null)
            {
                Polyline[] polylines = new Polyline[surface.GmlCompositeSurface.SurfaceMembers.Count];

                for (int j = 0; j < surface.GmlCompositeSurface.SurfaceMembers.Count; j++)
                {
                    polylines[j] = GetPolyline(surface.GmlCompositeSurface.SurfaceMembers[j].GmlPolygon, project, sourceSpatialReference, targetSpatialReference);
                }

                return polylines;
            }
            return null;
        }

        /// <summary>
        /// Builds a polyline from the polygon ring's positions in order. 2D positions get z = 0 and
        /// are never reprojected. 3D positions are reprojected only when projection is requested,
        /// both reference systems are given and the two references are not equal.
        /// </summary>
        private static Polyline GetPolyline(gml_Polygon polygon, bool project, SpatialReference sourceSpatialReference, SpatialReference targetSpatialReference)
        {
            Point3d[] point3Ds = new Point3d[polygon.LinearRing.PosList.Positions.Count];

            for (int k = 0; k < polygon.LinearRing.PosList.Positions.Count; k++)
            {
                gml_Pos pos = polygon.LinearRing.PosList.Positions[k];

                switch (pos.Dimension)
                {
                    case 2:
                        point3Ds[k] = new Point3d(pos.Values[0], pos.Values[1], 0);
                        break;

                    case 3:
                        if (project && sourceSpatialReference != null &&
                                       targetSpatialReference != null && sourceSpatialReference != targetSpatialReference)
                        {
                            // ToArray gives a new array, so the transform writes into that copy
                            // and the parsed position keeps its source coordinates.
                            double[] coordinates = pos.Values.ToArray();

                            // A new transformation is created for each point.
                            CoordinateTransformation transformation = new CoordinateTransformation(sourceSpatialReference, targetSpatialReference);

                            try
                            {
                                transformation.TransformPoint(coordinates);
                                point3Ds[k] = new Point3d(coordinates[0], coordinates[1], coordinates[2]);
                            }
                            catch (ApplicationException)
                            {
                                // A transform failure reported as ApplicationException is rethrown
                                // with the Transform code and the point's source coordinates,
                                // which stops the whole GetGeometries call.
                                throw new AFUDException(AFUDExceptionCode.Transform, "FAILURE: Couldn't transform point " + string.Join(" ", pos.Values));
                            }
                        }
                        else
                        {
                            point3Ds[k] = new Point3d(pos.Values[0], pos.Values[1], pos.Values[2]);
                        }
                        break;
                }
            }

            return new Polyline(point3Ds);
        }

        #endregion Methods
    }
}

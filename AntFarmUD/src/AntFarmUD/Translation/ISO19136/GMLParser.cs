namespace AntFarmUD.Translation.ISO19136
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Xml;
    using AntFarmUD.Types;
    using AntFarmUD.Types.GML;
    using OSGeo.OSR;

    /// <summary>
    /// The project's own CityGML reader (parser choice ISO19136): a GML file becomes one layer with a
    /// row and a geometry per city object.
    /// </summary>
    public static class GMLParser
    {
        #region Public Methods

        /// <summary>
        /// Reads the file as AFGDAL.GetLayers does, reprojecting to the target projection name when it
        /// differs from the file's.
        /// </summary>
        public static AFUDLayer[] GetLayers(string fileName, string targetSpatialReferenceString)
        {
            try
            {
                XmlDocument document = new XmlDocument();
                document.Load(fileName);

                Core_CityModel cityModel = new Core_CityModel(document.DocumentElement);
                string modelName = Path.GetFileNameWithoutExtension(fileName);

                SpatialReference targetSpatialReference = new SpatialReference(null);
                targetSpatialReference.SetProjection(targetSpatialReferenceString);

                AFUDLayer layer = new AFUDLayer(cityModel.Name ?? modelName)
                {
                    Data = cityModel.GetDataTable(),
                    Extension = cityModel.GetExtension(),
                    SourceSpatialReference = cityModel.BoundedBy?.Envelope?.SourceSpatialReference,
                    TargetSpatialReference = targetSpatialReference
                };
                layer.ImportColumnDict = layer.Data.Columns.Cast<System.Data.DataColumn>().ToDictionary(c => c.ColumnName, c => true);

                bool project = !string.IsNullOrEmpty(targetSpatialReferenceString) && layer.SourceProjection != layer.TargetProjection;
                layer.Geometries = cityModel.GetGeometries(targetSpatialReference, project);

                return new AFUDLayer[] { layer };
            }
            catch (XmlException e)
            {
                throw new AFUDException(e);
            }
            catch (IOException e)
            {
                throw new AFUDException(e);
            }
            catch (ApplicationException e)
            {
                throw new AFUDException(e);
            }
            catch (NullReferenceException e)
            {
                // A GML file that isn't a CityGML city model lacks the parts the reader walks.
                throw new AFUDException(e);
            }
        }

        #endregion
    }
}

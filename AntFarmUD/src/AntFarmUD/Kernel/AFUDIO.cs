/*
 * Writes imported map models into the document through the AntFarm API, either as one merged
 * dataset for every layer of every model or as one dataset per layer. For each dataset it builds
 * coloured settings, creates the dataset and declares attribute columns from the layer's
 * ImportColumnDict. It then converts the layer's features to geometry via AFGDAL.RhinoGeometry,
 * checks the dataset in and adds it to a schema that is committed once. ApiId is passed to every
 * API call, and API failures surface as AFUDException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AntFarm.API;
using System.Runtime.InteropServices;
using Eto.Drawing;
using Rhino;
using Rhino.DocObjects;
using AntFarmUD.Types;
using OSGeo.OGR;
using AntFarmUD.Translation.ISO19136;
using System.Dynamic;

namespace AntFarmUD.Kernel
{
    public class AFUDIO
    {
        #region Properties

        public Guid ApiId { get; set; }
        public RhinoDoc Doc { get; set; }
        /// <summary>
        /// Import reads every model's Layers and each layer's Data, ImportColumnDict and Colour; in
        /// merged mode it overwrites each layer's Name.
        /// </summary>
        public List<AFUDModel> Models { get; set; }
        public bool MergeData { get; set; }
        /// <summary>
        /// When null or empty, the merged dataset takes the first model's name.
        /// </summary>
        public string MergeDataSetName { get; set; }
        public Color MergeDataSetColour { get; set; }
        public string GlobalTargetProjection { get; set; }
        #endregion

        public AFUDIO()
        {

        }

        #region Public Methods

        /// <summary>
        /// Import Data into the Document
        /// </summary>
        public void Import()
        {
            try
            {
                // One schema collects every dataset created below and is committed at the end of
                // whichever branch runs.
                var schema = AntFarmAPI.SchemaNew(ApiId, false);

                if (MergeData)
                {

                    //
                    // We're merging all layers into one Dataset

                    //
                    // Get or Create a dataset for the data
                    //
                    string dataSetName;
                    if (string.IsNullOrEmpty(MergeDataSetName))
                    {
                        // Models must hold at least one model here, or indexing fails.
                        dataSetName = Models[0].Name;
                    }
                    else
                    {
                        dataSetName = MergeDataSetName;
                    }
                    //
                    // Get a dataset to export from model name
                    //
                    var apiColour = new APIColour((byte)MergeDataSetColour.Ab, (byte)MergeDataSetColour.Rb, (byte)MergeDataSetColour.Gb, (byte)MergeDataSetColour.Bb);
                    // apiColour, built just above from the Eto colour's alpha, red, green and blue
                    // bytes in that order, sets the merged dataset's colour.
                    var settings = AntFarmAPI.DataSetSettingsNew(ApiId, ObjectType.None, false, apiColour, 24, false);

                    var dataSet = AntFarmAPI.DataSetNew(ApiId,
                        dataSetName,
                        settings);

                    var attslist = new List<APIAttribute>();
                    var skipColumns = new Dictionary<AFUDLayer, List<int>>();

                    //
                    // Generate attributes in the dataset
                    //
                    foreach (var model in Models)
                    {
                        // Attributes are gathered across all layers of all models into one list,
                        // deduplicated by name, so when two layers share a column the first
                        // layer's data type is kept.
                        foreach (var layer in model.Layers)
                        {
                            skipColumns[layer] = new List<int>();
                            for (int i = 0; i < layer.Data.Columns.Count; i++)
                            {
                                // ImportColumnDict is indexed without a null check here, so in
                                // merged mode every layer must have one; columns absent from it
                                // are neither imported nor added to skipColumns.
                                if (layer.ImportColumnDict.ContainsKey(layer.Data.Columns[i].ColumnName))
                                {
                                    if (layer.ImportColumnDict[layer.Data.Columns[i].ColumnName])
                                    {
                                        // A column named id in any letter case is imported under
                                        // the name GISID.
                                        if (layer.Data.Columns[i].ColumnName.Equals("id", StringComparison.CurrentCultureIgnoreCase))
                                        {
                                            if (!attslist.Any(a => a.Name.Equals("GISID")))
                                            {
                                                attslist.Add(AntFarmAPI.AttributeNew(ApiId, "GISID", layer.Data.Columns[i].DataType));
                                            }
                                        }
                                        else
                                        {
                                            if (!attslist.Any(a => a.Name.Equals(layer.Data.Columns[i].ColumnName)))
                                            {
                                                attslist.Add(AntFarmAPI.AttributeNew(ApiId, layer.Data.Columns[i].ColumnName, layer.Data.Columns[i].DataType));
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Each layer keeps its own excluded column indices.
                                        skipColumns[layer].Add(i);
                                    }
                                }
                            }
                        }
                    }

                    // Attributes are declared once, before any geometry is added.
                    dataSet.UpdateAttributes(attslist);

                    //
                    // Generate Rhino Geometry from the Features
                    //
                    foreach (var skip in skipColumns.Values) { skip.Reverse(); }
                    // Each layer gets its own reversed skip list; each layer is renamed to the
                    // merged name and always imported with its merge flag set to true.
                    foreach (var model in Models)
                    {
                        foreach (var layer in model.Layers)
                        {
                            layer.Name = dataSetName;
                            AFGDAL.RhinoGeometry(layer,
                                skipColumns[layer], // Columns to skip
                                dataSet, // Dataset to add to
                                Doc,
                                true);
                        }
                    }

                    // The dataset is checked in before it is added to the schema, and the schema
                    // is committed once after all layers.
                    AntFarmAPI.DataSetCheckIn(dataSet);
                    schema.DataSetAdd(dataSet);
                    schema.Commit(false);
                }

                else

                {

                    //
                    // We're importing all layers as is
                    //
                    foreach (var model in Models)
                    {
                        // Counts unnamed layers only and restarts for each model, so model Roads
                        // with layers unnamed, rail, unnamed yields Roads_layer0, Roads_rail,
                        // Roads_layer1.
                        int layerNum = 0;
                        foreach (var layer in model.Layers)
                        {
                            string name;
                            // A single-layer model's dataset uses the model name alone, ignoring
                            // the layer name.
                            if (model.Layers.Length == 1)
                            {
                                name = model.Name;
                            }
                            else
                            {
                                if (string.IsNullOrEmpty(layer.Name))
                                {
                                    name = model.Name + "_layer" + layerNum;
                                    layerNum++;
                                }
                                else
                                {
                                    name = model.Name + "_" + layer.Name;
                                }
                            }

                            // Each layer gets fresh lists here, so no deduplication is needed and
                            // skip indices refer only to this layer's columns; after reversal they
                            // run in descending order.
                            var attslist = new List<APIAttribute>();
                            var skipColumns = new List<int>();

                            for (int i = 0; i < layer.Data.Columns.Count; i++)
                            {
                                // Unlike the merged branch, a null ImportColumnDict is tolerated
                                // and means that no attributes are declared and nothing is
                                // skipped.
                                if (layer.ImportColumnDict != null && layer.ImportColumnDict.ContainsKey(layer.Data.Columns[i].ColumnName))
                                {
                                    if (layer.ImportColumnDict[layer.Data.Columns[i].ColumnName])
                                    {
                                        if (layer.Data.Columns[i].ColumnName.Equals("id", StringComparison.CurrentCultureIgnoreCase))
                                        {
                                            attslist.Add(AntFarmAPI.AttributeNew(ApiId, "GISID", layer.Data.Columns[i].DataType));
                                        }
                                        else
                                        {
                                            attslist.Add(AntFarmAPI.AttributeNew(ApiId, layer.Data.Columns[i].ColumnName, layer.Data.Columns[i].DataType));
                                        }
                                    }
                                    else
                                    {
                                        skipColumns.Add(i);
                                    }
                                }
                            }

                            //
                            // Get a dataset to export from model name
                            //

                            var settings = AntFarmAPI.DataSetSettingsNew(ApiId, ObjectType.None, false, layer.Colour.ToAPIColour(), 24, false);

                            var dataSet = AntFarmAPI.DataSetNew(ApiId,
                                name,
                                settings);

                            dataSet.UpdateAttributes(attslist);

                            //
                            // Generate Rhino Geometry from the Features
                            //
                            skipColumns.Reverse();
                            // Here the merge flag comes from the model rather than being forced
                            // on.
                            AFGDAL.RhinoGeometry(layer,
                                skipColumns, // Columns to skip
                                dataSet, // Dataset to add to
                                Doc,
                                model.MergeLayer);

                            AntFarmAPI.DataSetCheckIn(dataSet);
                            schema.DataSetAdd(dataSet);

                        }
                    }
                    // A single commit covers every dataset added in the loops.
                    schema.Commit(false);
                }

                //
                // Redraw the Rhino Document Viewport for changes to take effect
                //
                Doc.Views.Redraw();

            }
            catch (APIException ex)
            {
                // Only APIException is wrapped; any other exception propagates unchanged, and in
                // either case the viewport is not redrawn.
                throw new AFUDException(ex);
            }
        }
        #endregion
    }
}

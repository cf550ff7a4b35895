/*
 * Splits a coordinate string into gml_Pos tuples of SrsDimension values each. The dimension comes
 * from the element's srsDimension attribute or, failing that, from the value passed down by the
 * enclosing geometry. The constructor parses a gml:posList at once, and Add appends more text
 * later; gml_LinearRing uses this pair to collect consecutive gml:pos elements into one list.
 */
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Globalization;
using AntFarmUD.Kernel;
using System.Xml;

namespace AntFarmUD.Types.GML {
    internal class gml_PosList {
        internal List<gml_Pos> Positions { get; private set; }
        /// <summary>
        /// -1 marks a dimension that is not yet known.
        /// </summary>
        internal int SrsDimension { get; private set; } = -1;

        internal gml_PosList() {
            Positions = new List<gml_Pos>();
        }

        internal gml_PosList(XmlNode node, int srsDimension = -1) {
            var element = node as XmlElement;
            if (element != null) {
                if (element.HasAttributes) {
                    foreach (XmlAttribute attribute in element.Attributes) {
                        switch (attribute.Name) {
                            case "srsDimension":
                                int resultDim;
                                if (int.TryParse(attribute.Value, out resultDim)) {
                                    SrsDimension = resultDim;
                                }
                                break;
                        }
                    }
                }
                // The attribute wins over the inherited value; the parameter fills in only when no
                // attribute was parsed.
                if (SrsDimension == -1 && srsDimension > -1) {
                    SrsDimension = srsDimension;
                }
                // Only a text node that is the element's first child is read; otherwise Positions
                // stays null.
                var textNode  = element.FirstChild as XmlText;
                if (textNode != null) {
                    var textValue = textNode.Data.Replace("\n", " ").Replace("\r", " ");
                    textValue = textValue.Trim();
                    string[] values = textValue.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                    // The token count must be a whole multiple of the dimension: six tokens with
                    // dimension 3 pass, while with seven nothing is parsed and Positions stays
                    // null.
                    if (values.Length % SrsDimension == 0) {
                        Positions = new List<gml_Pos>();
                        var split = Utils.Split(values, SrsDimension);
                        foreach (var valuearray in split) {
                            var doubles = new List<double>();
                            foreach (var value in valuearray) {
                                double resultValue;
                                if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out resultValue)) {
                                    doubles.Add(resultValue);
                                }
                            }

                            // Every tuple carries the list's SrsDimension, even when some of its
                            // tokens failed to parse and were skipped.
                            Positions.Add(new gml_Pos(SrsDimension, doubles));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Appends positions to the existing list using the dimension fixed at construction; text
        /// whose token count is not a multiple of it is ignored as a whole.
        /// </summary>
        internal void Add(XmlNode node) {
            var textNode = node.FirstChild as XmlText;
            if (textNode != null) {
                string[] values = textNode.Data.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (values.Length % SrsDimension == 0) {
                    var split = Utils.Split(values, SrsDimension);
                    foreach (var valuearray in split) {
                        var doubles = new List<double>();
                        foreach (var value in valuearray) {
                            double resultValue;
                            if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out resultValue)) {
                                doubles.Add(resultValue);
                            }
                        }

                        Positions.Add(new gml_Pos(SrsDimension, doubles));
                    }
                }
            }
        }
    }
}

/*
 * Represents one coordinate tuple, either built from an already parsed posList or read from a
 * gml:pos element whose whitespace-separated numbers are parsed with the invariant culture.
 */
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Globalization;
using AntFarmUD.Kernel;
using System.Xml;

namespace AntFarmUD.Types.GML {
    internal class gml_Pos {
        internal int Dimension { get; set; }
        internal List<double> Values { get; set; }

        internal gml_Pos() {
        }

        internal gml_Pos(int dimension, List<double> values) {
            Dimension = dimension;
            Values = values;
        }

        /// <summary>
        /// The caller's srsDimension is applied only when positive, and an srsDimension attribute
        /// on the element then overrides it; with neither, Dimension stays 0.
        /// </summary>
        internal gml_Pos(XmlNode node, int srsDimension = -1) {
            if (srsDimension > 0) {
                Dimension = srsDimension;
            }
            var element = node as XmlElement;
            if (element != null) {
                if (element.HasAttributes) {
                    foreach (XmlAttribute attribute in element.Attributes) {
                        switch (attribute.Name) {
                            case "srsDimension":
                                int resultDim;
                                if (int.TryParse(attribute.Value, out resultDim)) {
                                    Dimension = resultDim;
                                }
                                break;
                        }
                    }
                }

                if (!string.IsNullOrEmpty(element.InnerText)) {
                    string[] values = element.InnerText.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                    // The tuple is kept only when the token count equals Dimension: "10 20 5" with
                    // dimension 3 gives three values, while with dimension 2 Values stays null.
                    if (values.Length == Dimension) {
                        Values = new List<double>();
                        foreach (string value in values) {
                            double resultValue;
                            // Tokens that fail to parse are dropped without notice, so Values can
                            // end up shorter than Dimension.
                            if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out resultValue)) {
                                Values.Add(resultValue);
                            }
                        }
                    }
                }
            }
        }
    }
}

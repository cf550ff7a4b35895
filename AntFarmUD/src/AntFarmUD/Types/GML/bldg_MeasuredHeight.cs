/*
 * Reads a measured height value and its unit from an element's text and its uom attribute.
 */
using System;
using System.Globalization;
using System.Xml;

namespace AntFarmUD.Types.GML
{
    internal class bldg_MeasuredHeight
    {
        /// <summary>
        /// NaN marks a height that was missing or did not parse, which distinguishes it from a real
        /// value of 0.
        /// </summary>
        internal double Height { get; private set; } = double.NaN;
        internal gen_UnitOfMeasure UnitOfMeasure { get; private set; } = gen_UnitOfMeasure.None;
        internal bldg_MeasuredHeight()
        {
        }

        internal bldg_MeasuredHeight(XmlNode node)
        {
            if(node is XmlElement element)
            {
                if(element.HasAttributes)
                {
                    foreach (XmlAttribute attr in element.Attributes)
                    {
                        string name = attr.Name;
                        switch (name)
                        {
                            case "uom":
                                // The attribute must split into exactly four colon-separated
                                // parts, and the fourth is parsed case-sensitively. "x:y:z:m"
                                // hands "m" to Enum.TryParse, while a bare "m" has one part and is
                                // ignored, leaving None.
                                string[] uomPath = attr.Value.Split(':');
                                if(uomPath.Length == 4 && Enum.TryParse(uomPath[3], out gen_UnitOfMeasure unitOfMeasure))
                                {
                                    UnitOfMeasure = unitOfMeasure;
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }
                // Invariant culture means "12.5" reads as 12.5 whatever the machine's locale.
                // InnerText joins all descendant text.
                if(double.TryParse(element.InnerText, NumberStyles.Float, CultureInfo.InvariantCulture, out double height))
                {
                    Height = height;
                }
            }
        }
    }
}

/*
 * Reads a generic double attribute from the element's name attribute and its gen:value child. The
 * number is parsed with the invariant culture, so the result does not depend on the machine's
 * locale.
 */
namespace AntFarmUD.Types.GML
{
    using System.Globalization;
    using System.Xml;

    internal class gen_DoubleAttribute
    {
        #region    Properties

        internal string Name { get; private set; }
        internal double Value { get; private set; }

        #endregion Properties

        #region    Constructors

        internal gen_DoubleAttribute()
        { }
        internal gen_DoubleAttribute(XmlNode node)
        {
            if (node is XmlElement element)
            {
                if (element.HasAttributes)
                {
                    foreach (XmlAttribute attribute in element.Attributes)
                    {
                        switch (attribute.LocalName)
                        {
                            case "name":
                                this.Name = attribute.Value;

                                // The value is read only when a name attribute exists, so an
                                // unnamed element keeps Value at 0.
                                foreach (XmlNode child in element.ChildNodes)
                                {
                                    switch (child.Name)
                                    {
                                        case "gen:value":
                                            // NumberStyles.Float allows a sign, a decimal point,
                                            // an exponent and surrounding spaces. "12.5" and
                                            // "1.25E1" both give 12.5, while "1,5" fails and
                                            // leaves Value at 0.
                                            if (double.TryParse(child.InnerText, NumberStyles.Float, CultureInfo.InvariantCulture, out double value))
                                            {
                                                this.Value = value;
                                            }
                                            break;
                                    }
                                }
                                break;
                        }
                    }
                }
            }
        }

        #endregion Constructors
    }
}

/*
 * Reads a generic integer attribute from the element's name attribute and its gen:value child.
 */
namespace AntFarmUD.Types.GML
{
    using System.Xml;
    internal class gen_IntAttribute
    {
        #region    Properties

        internal string Name { get; private set; }
        internal int Value { get; private set; }

        #endregion Properties

        #region    Constructors

        internal gen_IntAttribute()
        { }
        internal gen_IntAttribute(XmlNode node)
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

                                // Reached only when a name attribute exists, so an unnamed element
                                // keeps Value at 0.
                                foreach (XmlNode child in element.ChildNodes)
                                {
                                    switch (child.Name)
                                    {
                                        case "gen:value":
                                            // Default integer parsing rejects decimals, so "12.0"
                                            // fails and Value stays 0, which cannot be told apart
                                            // from a real 0.
                                            if (int.TryParse(child.InnerText, out int value))
                                                this.Value = value;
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

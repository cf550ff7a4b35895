/*
 * Reads a generic string attribute: the name comes from the element's name attribute and the text
 * of its gen:value child is kept as it is.
 */
namespace AntFarmUD.Types.GML
{
    using System.Xml;

    internal class gen_StringAttribute
    {
        #region    Properties

        internal string Name { get; private set; }
        internal string Value { get; private set; }

        #endregion Properties

        #region    Constructors

        internal gen_StringAttribute()
        { }
        internal gen_StringAttribute(XmlNode node)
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

                                // Only children named exactly "gen:value" are read, and only when
                                // a name attribute exists. Otherwise Value stays null, and
                                // GetDataTable then stores a null cell.
                                foreach (XmlNode child in element.ChildNodes)
                                {
                                    switch (child.Name)
                                    {
                                        case "gen:value":
                                            this.Value = child.InnerText;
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

/*
 * Reads a generic date attribute: the name comes from the element's name attribute and the value
 * from its gen:value child. Text that does not parse leaves the value at default(DateTime).
 */
namespace AntFarmUD.Types.GML
{
    using System;
    using System.Xml;

    internal class gen_DateAttribute
    {
        #region    Properties

        internal string Name { get; private set; }
        internal DateTime Value { get; private set; }

        #endregion Properties

        #region    Constructors

        internal gen_DateAttribute()
        { }
        internal gen_DateAttribute(XmlNode node)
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

                                // The value is read only inside the name case, so an element
                                // without a name attribute keeps the default value even if it has
                                // a gen:value child.
                                foreach (XmlNode child in element.ChildNodes)
                                {
                                    switch (child.Name)
                                    {
                                        case "gen:value":
                                            // TryParse uses the current culture, so how day and
                                            // month order is read depends on the machine running
                                            // the code.
                                            if (DateTime.TryParse(child.InnerText, out DateTime dateTime)) this.Value = dateTime;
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

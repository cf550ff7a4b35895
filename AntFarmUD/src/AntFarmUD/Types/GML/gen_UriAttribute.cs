/*
 * Reads a generic URI attribute from the element's name attribute and its gen:value child.
 */
namespace AntFarmUD.Types.GML
{
    using System;
    using System.Xml;

    internal class gen_UriAttribute
    {
        #region    Properties

        internal string Name { get; private set; }
        internal Uri Value { get; private set; }

        #endregion Properties

        #region    Constructors

        internal gen_UriAttribute()
        { }
        internal gen_UriAttribute(XmlNode node)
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

                                // Reached only for an element that has a name attribute; unnamed
                                // elements keep Value null.
                                foreach (XmlNode child in element.ChildNodes)
                                {
                                    switch (child.Name)
                                    {
                                        case "gen:value":
                                            // Only absolute URIs are accepted, so text such as
                                            // "plans/a.html" leaves Value null instead of
                                            // throwing.
                                            if (Uri.TryCreate(child.InnerText, UriKind.Absolute, out Uri uri))
                                            {
                                                this.Value = uri;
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

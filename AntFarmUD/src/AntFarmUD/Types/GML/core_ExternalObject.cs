/*
 * Keeps the text of an external object's name child, matched by local name; with several such
 * children the last one wins.
 */
namespace AntFarmUD.Types.GML
{
    using System.Xml;

    internal class core_ExternalObject
    {
        #region    Properties

        internal string Name { get; set; }

        #endregion Properties

        #region    Constructors

        internal core_ExternalObject()
        { }
        internal core_ExternalObject(XmlNode node)
        {
            foreach (XmlNode child in node.ChildNodes)
            {
                switch (child.LocalName)
                {
                    case "name":
                        this.Name = child.InnerText;
                        break;
                }
            }
        }

        #endregion Constructors
    }
}

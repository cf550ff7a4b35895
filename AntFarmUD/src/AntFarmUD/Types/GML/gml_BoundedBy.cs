/*
 * Wraps a boundedBy element and keeps its gml:Envelope child. The child is matched by its
 * qualified name, and if several are present the last one wins.
 */
namespace AntFarmUD.Types.GML
{
    using System.Xml;

    internal class gml_BoundedBy
    {
        #region    Properties

        /// <summary>
        /// Null when no gml:Envelope child is present, which the model and GetGeometries check
        /// before use.
        /// </summary>
        internal gml_Envelope Envelope { get; private set; }

        #endregion Properties

        #region    Constructors

        internal gml_BoundedBy()
        { }
        internal gml_BoundedBy(XmlNode node)
        {
            foreach (XmlNode child in node.ChildNodes)
            {
                switch (child.Name)
                {
                    case "gml:Envelope":
                        this.Envelope = new gml_Envelope(child);
                        break;
                }
            }
        }

        #endregion Constructors
    }
}

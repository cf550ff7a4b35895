/*
 * Reads a GML envelope element into its reference system, coordinate dimension and two corner
 * positions. All attributes are read before any child, so srsDimension is already known when the
 * corners are built, whatever order the attributes appear in.
 */
namespace AntFarmUD.Types.GML
{
    using System.Xml;

    using OSGeo.OSR;

    internal class gml_Envelope
    {
        #region    Properties

        internal SpatialReference SourceSpatialReference { get; private set; }
        /// <summary>
        /// -1 stays when srsDimension is absent or not an integer.
        /// </summary>
        internal int SourceDimension { get; private set; } = -1;
        internal gml_Pos LowerCorner { get; private set; }
        internal gml_Pos UpperCorner { get; private set; }

        #endregion Properties

        #region    Constructors

        internal gml_Envelope(XmlNode node)
        {
            // A node that is not an element leaves every property at its default: null reference
            // and corners, dimension -1.
            if (node is XmlElement element)
            {
                foreach (XmlAttribute attribute in element.Attributes)
                {
                    switch (attribute.Name)
                    {
                        case "srsName":
                            this.SourceSpatialReference = new SpatialReference(null);
                            this.SourceSpatialReference.SetFromUserInput(attribute.Value);
                            break;

                        case "srsDimension":
                            if (int.TryParse(attribute.Value, out int dimension))
                            {
                                this.SourceDimension = dimension;
                            }
                            break;
                    }
                }

                foreach (XmlNode child in element.ChildNodes)
                {
                    switch (child.Name)
                    {
                        // Child names are matched with the gml prefix as written, so a corner
                        // under another prefix is not read.
                        case "gml:lowerCorner":
                            this.LowerCorner = new gml_Pos(child, this.SourceDimension);
                            break;

                        case "gml:upperCorner":
                            this.UpperCorner = new gml_Pos(child, this.SourceDimension);
                            break;
                    }
                }
            }
        }

        #endregion Constructors
    }
}

/*
 * Reads an external reference's informationSystem and externalObject children into their own
 * types. Both are optional and stay null when missing, and a repeated child replaces the earlier
 * one.
 */
namespace AntFarmUD.Types.GML
{
    using System.Xml;

    internal class core_ExternalReference
    {
        #region    Properties

        internal core_InformationSystem InformationSystem { get; private set; }
        internal core_ExternalObject ExternalObject { get; private set; }

        #endregion Properties

        #region    Constructors

        internal core_ExternalReference()
        { }
        internal core_ExternalReference(XmlNode node)
        {
            foreach (XmlNode child in node.ChildNodes)
            {
                switch (child.LocalName)
                {
                    case "informationSystem":
                        this.InformationSystem = new core_InformationSystem(child);
                        break;

                    case "externalObject":
                        this.ExternalObject = new core_ExternalObject(child);
                        break;
                }
            }
        }

        #endregion Constructors
    }
}

/*
 * Keeps the element's whole text as an absolute URI.
 */
namespace AntFarmUD.Types.GML
{
    using System;
    using System.Xml;

    internal class core_InformationSystem
    {
        #region    Properties

        internal Uri Link { get; set; }

        #endregion Properties

        #region    Constructors

        internal core_InformationSystem() { }
        /// <summary>
        /// Relative or malformed text leaves Link null instead of throwing.
        /// </summary>
        internal core_InformationSystem(XmlNode node)
        {
            if (Uri.TryCreate(node.InnerText, UriKind.Absolute, out Uri uri))
            {
                this.Link = uri;
            }
        }

        #endregion Constructors
    }
}

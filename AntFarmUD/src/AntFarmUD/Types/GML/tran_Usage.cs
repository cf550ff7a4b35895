/*
 * Reads a transport usage code from a GML element as the text of its direct text children.
 */
using System.Xml;
using AntFarmUD;

namespace AntFarmUD.Types.GML
{
    internal class tran_Usage
    {
        #region Properties

        internal string Value { get; private set; }
        #endregion

        internal tran_Usage(XmlNode node)
        {
            var element = node as XmlElement;
            if (element != null)
            {
                if (element.HasAttributes)
                {
                }

                // Now the children
                if (element.HasChildNodes)
                {
                    foreach (XmlNode childNode in element.ChildNodes)
                    {
                        switch (childNode.Name)
                        {
                            // Only plain text nodes are matched, so CDATA content is ignored; with
                            // several text nodes the last one wins, and Value stays null when
                            // there is none.
                            case "#text":
                                Value = childNode.Value;
                                break;
                        }
                    }
                }
            }
        }
    }
}

/*
 * Holds the single feature carried by a cityObjectMember element. Each child is matched by its
 * qualified name, and only a building, track, road or square is kept. The source dimension given
 * by the model is passed on to the building alone.
 */
namespace AntFarmUD.Types.GML
{
    using System.Xml;

    internal class core_CityObjectMember
    {
        #region    Properties

        internal bldg_Building Bldg_Building { get; private set; }
        internal tran_Track Tran_Track { get; private set; }
        internal tran_Road Tran_Road { get; private set; }
        internal tran_Square Tran_Square { get; private set; }

        #endregion Properties

        #region    Constructors

        internal core_CityObjectMember()
        { }
        internal core_CityObjectMember(XmlNode nodes, int sourceDimension = -1)
        {
            foreach (XmlNode node in nodes.ChildNodes)
            {
                // Matching on Name, not LocalName, means the elements must use exactly these
                // prefixes. If a kind repeats, the last one wins.
                switch (node.Name)
                {
                    case "bldg:Building":
                        this.Bldg_Building = new bldg_Building(node, sourceDimension);
                        break;

                    case "tran:Track":
                        this.Tran_Track = new tran_Track(node);
                        break;

                    case "tran:Road":
                        this.Tran_Road = new tran_Road(node);
                        break;

                    case "tran:Square":
                        this.Tran_Square = new tran_Square(node);
                        break;
                }
            }
        }
        #endregion Constructros
    }
}

/*
 * Tree grid row with an extra nullable flag that notifies listeners when it changes.
 */
using Eto.Forms;
using System.ComponentModel;

namespace AntFarmIO.UI.Controls
{
    internal class AFITreeGridItem : TreeGridItem, INotifyPropertyChanged
    {
        private bool? booleanProperty;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Holds true, false or null. The event fires only on an actual change, for example from
        /// null to false.
        /// </summary>
        public bool? BooleanProperty
        {
            get => this.booleanProperty;
            set
            {
                if (this.booleanProperty != value)
                {
                    this.booleanProperty = value;
                    this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(BooleanProperty)));
                }
            }
        }

        internal AFITreeGridItem()
        { }
    }
}

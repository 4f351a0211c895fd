namespace peldeNex.Controls.Navigation
{
    using System;
    using System.Windows.Forms;
    /// <summary>
    /// Describes one replaced slot in the item collection: the position, the item removed and the
    /// item now there.
    /// </summary>
    public class CollapseNavigateItemCollectionUpdatedEventArgs : EventArgs
    {
        private readonly int _index;
        private readonly CollapseNavigateItem _oldValue;
        private readonly CollapseNavigateItem _newValue;
        /// <summary>
        /// Values are fixed at construction and exposed read-only, so handlers cannot alter what
        /// other handlers see.
        /// </summary>
        public CollapseNavigateItemCollectionUpdatedEventArgs(int index, CollapseNavigateItem oldValue,
            CollapseNavigateItem newValue)
        {
            this._index = index;
            this._oldValue = oldValue;
            this._newValue = newValue;
        }


        /// <summary>
        /// Gets the index.
        /// </summary>
        /// <value>
        /// The index.
        /// </value>
        public int Index
        {
            get { return this._index; }
        }

        /// <summary>
        /// Gets the old value.
        /// </summary>
        /// <value>
        /// The old value.
        /// </value>
        public CollapseNavigateItem OldValue
        {
            get { return this._oldValue; }
        }

        /// <summary>
        /// Gets the new value.
        /// </summary>
        /// <value>
        /// The new value.
        /// </value>
        public CollapseNavigateItem NewValue
        {
            get { return this._newValue; }
        }
    }
}

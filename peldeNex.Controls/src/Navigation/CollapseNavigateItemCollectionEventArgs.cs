using System;

namespace peldeNex.Controls.Navigation
{
    /// <summary>
    /// Describes the insertion or removal of a single item at Index.
    /// </summary>
    public class CollapseNavigateItemCollectionEventArgs : EventArgs
    {
        private readonly int _index;
        private readonly CollapseNavigateItem _value;

        public CollapseNavigateItemCollectionEventArgs(int index, CollapseNavigateItem value)
        {
            _index = index;
            _value = value;
        }

        public int Index
        {
            get { return _index; }
        }

        public CollapseNavigateItem Value
        {
            get { return _value; }
        }
    }
}

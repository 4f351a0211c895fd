/*
 * Event data for changes to a collection of CollapseNavigateChild objects. The updated form
 * carries a position with the replaced child and the replacing one, and the plain form carries a
 * position with one child. Both take their values once in the constructor and expose them only
 * through read-only properties, so a handler cannot change what it is given.
 */
using System;

namespace peldeNex.Controls.Navigation
{
    public class CollapseNavigateChildCollectionUpdatedEventArgs : EventArgs
    {
        private readonly int _index;
        private readonly CollapseNavigateChild _oldValue;
        private readonly CollapseNavigateChild _newValue;
        /// <summary>
        /// index is the list position the change applies to, oldValue is the child being replaced,
        /// and newValue is the child taking its place.
        /// </summary>
        public CollapseNavigateChildCollectionUpdatedEventArgs(int index, CollapseNavigateChild oldValue, CollapseNavigateChild newValue)
        {
            _index = index;
            _oldValue = oldValue;
            _newValue = newValue;
        }

        public int Index
        {
            get { return _index; }
        }

        public CollapseNavigateChild OldValue
        {
            get { return _oldValue; }
        }

        public CollapseNavigateChild NewValue
        {
            get { return _newValue; }
        }
    }

    public class CollapseNavigateChildCollectionEventArgs : EventArgs
    {
        private readonly int _index;
        private readonly CollapseNavigateChild _value;
        public CollapseNavigateChildCollectionEventArgs(int index, CollapseNavigateChild value)
        {
            _index = index;
            _value = value;
        }

        public int Index
        {
            get { return _index; }
        }

        public CollapseNavigateChild Value
        {
            get { return _value; }
        }
    }
}

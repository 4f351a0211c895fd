using System;
using System.Collections;

namespace peldeNex.Controls.Navigation
{
    /// <summary>
    /// The groups of one CollapseNavigate. After every insert, remove, replace and clear the owner
    /// lays its groups out again, as CollapseNavigateItemCollection does for a group's items.
    /// </summary>
    public class CollapseNavigateChildCollection : CollectionBase
    {
        private CollapseNavigate _nav;

        public event EventHandler<CollapseNavigateChildCollectionEventArgs> Inserted;
        public event EventHandler<CollapseNavigateChildCollectionEventArgs> Removed;
        public event EventHandler<CollapseNavigateChildCollectionUpdatedEventArgs> Updated;

        public CollapseNavigateChildCollection(CollapseNavigate nav)
        {
            _nav = nav;
        }

        public CollapseNavigateChild this[int index]
        {
            get { return (CollapseNavigateChild)List[index]; }
            set { List[index] = value; }
        }

        public void Add(CollapseNavigateChild value)
        {
            List.Add(value);
        }

        public void Insert(int index, CollapseNavigateChild value)
        {
            List.Insert(index, value);
        }

        public void Remove(CollapseNavigateChild value)
        {
            List.Remove(value);
        }

        public bool Contains(CollapseNavigateChild value)
        {
            return List.Contains(value);
        }

        public int IndexOf(CollapseNavigateChild value)
        {
            return List.IndexOf(value);
        }

        protected override void OnValidate(object value)
        {
            if (!(value is CollapseNavigateChild)) throw new ArgumentException("value");
        }

        protected override void OnInsertComplete(int index, object value)
        {
            if (Inserted != null)
                Inserted(this, new CollapseNavigateChildCollectionEventArgs(index, (CollapseNavigateChild)value));
            _nav.RefreshItems();
        }

        protected override void OnRemoveComplete(int index, object value)
        {
            if (Removed != null)
                Removed(this, new CollapseNavigateChildCollectionEventArgs(index, (CollapseNavigateChild)value));
            _nav.RefreshItems();
        }

        protected override void OnSetComplete(int index, object oldValue, object newValue)
        {
            if (Updated != null)
                Updated(this, new CollapseNavigateChildCollectionUpdatedEventArgs(index, (CollapseNavigateChild)oldValue, (CollapseNavigateChild)newValue));
            _nav.RefreshItems();
        }

        protected override void OnClearComplete()
        {
            _nav.RefreshItems();
        }
    }
}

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

        public CollapseNavigateChildCollection(CollapseNavigate nav)
        {
            _nav = nav;
        }

        public CollapseNavigateChild this[int index]
        {
            get { return (CollapseNavigateChild)List[index]; }
        }

        public void Add(CollapseNavigateChild value)
        {
            List.Add(value);
        }

        protected override void OnValidate(object value)
        {
            if (!(value is CollapseNavigateChild)) throw new ArgumentException("value");
        }

        protected override void OnInsertComplete(int index, object value)
        {
            _nav.RefreshItems();
        }

        protected override void OnRemoveComplete(int index, object value)
        {
            _nav.RefreshItems();
        }

        protected override void OnSetComplete(int index, object oldValue, object newValue)
        {
            _nav.RefreshItems();
        }

        protected override void OnClearComplete()
        {
            _nav.RefreshItems();
        }
    }
}

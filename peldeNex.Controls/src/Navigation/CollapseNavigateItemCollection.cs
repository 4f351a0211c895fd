/*
 * A list of CollapseNavigateItem controls that also files each item by its Key in a hashtable, so
 * items can be reached by position or by key. Every change passes through the CollectionBase
 * hooks. Each On... step checks the item type and raises the matching "-ing" event. Each
 * ...Complete step then updates the table, raises the "-ed" event and asks the owning
 * CollapseNavigateChild to refresh its items. List and table stay in step because every change
 * goes through these hooks. SuspendRefresh and ResumeRefresh flip a flag, shown through Suspended,
 * and raise their events.
 */
using System;
using System.Collections;
using System.ComponentModel;

namespace peldeNex.Controls.Navigation
{
    public class CollapseNavigateItemCollection : CollectionBase
    {
        /// <summary>
        /// Maps each item's Key to the item and holds the same items as the list, so keys are
        /// unique across the collection.
        /// </summary>
        private Hashtable _innerDictionary;
        /// <summary>
        /// The owning child, whose RefreshItems runs after every completed change. It is null when
        /// the collection is built with the capacity constructor, and then no refresh is made.
        /// </summary>
        private CollapseNavigateChild _colNav;

        public event EventHandler RefreshSuspend;
        public event EventHandler RefreshResume;
        public event EventHandler Cleared;
        public event EventHandler Clearing;
        public event EventHandler<CollapseNavigateItemCollectionEventArgs> Removed;
        public event EventHandler<CollapseNavigateItemCollectionEventArgs> Removing;
        public event EventHandler<CollapseNavigateItemCollectionEventArgs> Inserted;
        public event EventHandler<CollapseNavigateItemCollectionEventArgs> Inserting;
        public event EventHandler<CollapseNavigateItemCollectionUpdatedEventArgs> Updated;
        public event EventHandler<CollapseNavigateItemCollectionUpdatedEventArgs> Updating;
        private bool _suspended = false;
        public CollapseNavigateItemCollection(CollapseNavigateChild nav)
        {
            _innerDictionary = new Hashtable();
            _colNav = nav;
        }

        /// <summary>
        /// Sizes both the list and the key table up front; the owner stays null here.
        /// </summary>
        public CollapseNavigateItemCollection(int capacity)
            : base(capacity)
        {
            _innerDictionary = new Hashtable(capacity);
        }

        protected Hashtable InnerDictionary
        {
            get { return _innerDictionary; }
        }

        [Browsable(false)]
        public bool Suspended
        {
            get { return _suspended; }
        }

        public CollapseNavigateItem this[int index]
        {
            get { return (CollapseNavigateItem)this.List[index]; }
            set
            {
                if (value == null) throw new ArgumentNullException();
                // OnSet checks the item and OnSetComplete files it under its Key.
                List[index] = value;
            }
        }

        public CollapseNavigateItem this[string key]
        {
            // Returns null for a key that is not present, as Hashtable does, rather than throwing.
            get { return (CollapseNavigateItem)_innerDictionary[key]; }
            set
            {
                // Replaces the item filed under key, in the list as well as in the table.
                if (value == null) throw new ArgumentNullException();
                if (!_innerDictionary.ContainsKey(key)) throw new ArgumentException();
                // The replacement goes by position through the integer path, so OnSet rejects a
                // new item whose Key already belongs to a different item.
                List[IndexOf(this[key])] = value;
            }
        }

        public void SuspendRefresh()
        {
            // Repeated calls are ignored, so each event fires only on a real change of state; a
            // suspend followed by a resume raises one event each.
            if (_suspended) return;
            _suspended = true;
            OnRefreshSuspend(EventArgs.Empty);
        }

        public void ResumeRefresh()
        {
            if (!_suspended) return;
            _suspended = false;
            OnRefreshResume(EventArgs.Empty);
        }

        public void Add(CollapseNavigateItem value)
        {
            if (value == null) throw new ArgumentNullException("value");
            List.Add(value);
        }

        public void Insert(int index, CollapseNavigateItem value)
        {
            if (value == null) throw new ArgumentNullException("value");
            List.Insert(index, value);
        }

        public void Remove(CollapseNavigateItem value)
        {
            // A null value is ignored rather than raising. CollectionBase throws ArgumentException
            // for an item that is not in the list.
            if (value == null) return;
            List.Remove(value);
        }

        public bool Contains(CollapseNavigateItem value)
        {
            if (value == null) return false;
            return List.Contains(value);
        }

        public int IndexOf(CollapseNavigateItem value)
        {
            if (value == null) return -1;
            return List.IndexOf(value);
        }

        protected override void OnClear()
        {
            // CollectionBase calls OnClear before it empties the list, so Clearing handlers still
            // see every item.
            base.OnClear();
            OnClearing(EventArgs.Empty);
        }

        protected override void OnClearComplete()
        {
            // This runs after the list is emptied. The owner refresh comes last, so it sees an
            // empty list and an empty table.
            _innerDictionary.Clear();
            base.OnClearComplete();
            OnCleared(EventArgs.Empty);
            if (_colNav != null) _colNav.RefreshItems();
        }

        protected override void OnRemove(int index, object value)
        {
            CollapseNavigateItem dockableControl = value as CollapseNavigateItem;
            // Any value that is not a CollapseNavigateItem is refused before the list changes.
            if (dockableControl == null) throw new ArgumentException();
            base.OnRemove(index, value);
            OnRemoving(new CollapseNavigateItemCollectionEventArgs(index, dockableControl));
        }

        protected override void OnRemoveComplete(int index, object value)
        {
            CollapseNavigateItem dockableControl = value as CollapseNavigateItem;
            if (dockableControl == null) throw new ArgumentException();
            // Removing the Key keeps the table in step with the list; the owner refresh again
            // comes after the Removed event.
            _innerDictionary.Remove(dockableControl.Key);
            base.OnRemoveComplete(index, value);
            OnRemoved(new CollapseNavigateItemCollectionEventArgs(index, dockableControl));
            if (_colNav != null) _colNav.RefreshItems();
        }

        protected override void OnInsert(int index, object value)
        {
            CollapseNavigateItem dockableControl = value as CollapseNavigateItem;
            if (dockableControl == null) throw new ArgumentException();
            base.OnInsert(index, value);
            OnInserting(new CollapseNavigateItemCollectionEventArgs(index, dockableControl));
        }

        protected override void OnInsertComplete(int index, object value)
        {
            CollapseNavigateItem dockableControl = value as CollapseNavigateItem;
            if (dockableControl == null) throw new ArgumentException();
            // Hashtable.Add throws if the Key is already filed, so the same item cannot be
            // inserted twice. CollectionBase then takes the item back out of the list before
            // rethrowing.
            _innerDictionary.Add(dockableControl.Key, dockableControl);
            base.OnInsertComplete(index, value);
            OnInserted(new CollapseNavigateItemCollectionEventArgs(index, dockableControl));
            if (_colNav != null) _colNav.RefreshItems();
        }

        protected override void OnSet(int index, object oldValue, object newValue)
        {
            CollapseNavigateItem oldDockableControl = oldValue as CollapseNavigateItem;
            CollapseNavigateItem newDockableControl = newValue as CollapseNavigateItem;
            if (oldDockableControl == null || newDockableControl == null) throw new ArgumentException();
            // Checked before the list changes, so a rejected item leaves list and table as they were.
            if (newDockableControl != oldDockableControl && _innerDictionary.ContainsKey(newDockableControl.Key)) throw new ArgumentException();
            base.OnSet(index, oldValue, newValue);
            OnUpdating(new CollapseNavigateItemCollectionUpdatedEventArgs(index, oldDockableControl, newDockableControl));
        }

        protected override void OnSetComplete(int index, object oldValue, object newValue)
        {
            CollapseNavigateItem oldDockableControl = oldValue as CollapseNavigateItem;
            CollapseNavigateItem newDockableControl = newValue as CollapseNavigateItem;
            if (oldDockableControl == null || newDockableControl == null) throw new ArgumentException();
            // Removing the old key before adding the new one lets an item be set over itself,
            // because the same Key goes out and straight back in. Example: with list [A,B],
            // this[0]=A removes A.Key and re-adds it. A call of this[0]=B was already refused in
            // OnSet, since B.Key is filed. If this step throws, CollectionBase puts the old item
            // back in the list.
            _innerDictionary.Remove(oldDockableControl.Key);
            _innerDictionary.Add(newDockableControl.Key, newDockableControl);
            base.OnSetComplete(index, oldValue, newValue);
            OnUpdated(new CollapseNavigateItemCollectionUpdatedEventArgs(index, oldDockableControl, newDockableControl));
            if (_colNav != null) _colNav.RefreshItems();
        }

        protected override void OnValidate(object value)
        {
            // CollectionBase runs this before every add, insert, set and remove, so null never
            // reaches the typed hooks.
            if (value == null) throw new ArgumentNullException("value");
        }

        /// <summary>
        /// Each raiser checks for subscribers first; a subclass can override it to act before
        /// raising the event or instead of raising it.
        /// </summary>
        protected virtual void OnRefreshSuspend(EventArgs e)
        {
            if (RefreshSuspend != null)
                RefreshSuspend(this, e);
        }

        protected virtual void OnRefreshResume(EventArgs e)
        {
            if (RefreshResume != null)
                RefreshResume(this, e);
        }

        protected virtual void OnCleared(EventArgs e)
        {
            if (Cleared != null)
                Cleared(this, e);
        }

        protected virtual void OnClearing(EventArgs e)
        {
            if (Clearing != null)
                Clearing(this, e);
        }

        protected virtual void OnRemoved(CollapseNavigateItemCollectionEventArgs e)
        {
            if (Removed != null)
                Removed(this, e);
        }

        protected virtual void OnRemoving(CollapseNavigateItemCollectionEventArgs e)
        {
            if (Removing != null)
                Removing(this, e);
        }

        protected virtual void OnInserted(CollapseNavigateItemCollectionEventArgs e)
        {
            if (Inserted != null)
                Inserted(this, e);
        }

        protected virtual void OnInserting(CollapseNavigateItemCollectionEventArgs e)
        {
            if (Inserting != null)
                Inserting(this, e);
        }

        protected virtual void OnUpdated(CollapseNavigateItemCollectionUpdatedEventArgs e)
        {
            if (Updated != null)
                Updated(this, e);
        }

        protected virtual void OnUpdating(CollapseNavigateItemCollectionUpdatedEventArgs e)
        {
            if (Updating != null)
                Updating(this, e);
        }
    }
}

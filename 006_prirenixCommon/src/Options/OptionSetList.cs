using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using NLog;

namespace prirenix.Common.Options
{
    /// <summary>
    /// A collection container that holds OptionSet-derived objects
    /// This uses a BindingList under the hood to notify when the collection changes.
    /// BindingLists are not sorted.
    /// </summary>
    [Serializable]
    public class OptionSetList : OptionSet, IOptionSetList
    {
        private static readonly Logger ClassLogger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// These constants equal the class names that unnamed sets take as their default Name.
        /// </summary>
        public sealed class StandardOptionSets
        {
            public const string AutoRunOptions = "AutoRunOptions";
            public const string LoggerOptions = "LoggerOptions";
            public const string StorageOptions = "StorageOptions";
        }

        private BindingList<OptionSet> _optionSets;
        /// <summary>
        /// The internal list implementation
        /// </summary>
        protected BindingList<OptionSet> OptionSets
        {
            get { return _optionSets; }
            set
            {
                // Unsubscribing from the old list keeps its changes from still being reported
                // through this object.
                if (_optionSets != null)
                {
                    // this line is needed because I'm not sure whether or not this is a reference we're replacing or if it's the concrete object.
                    _optionSets.ListChanged -= OptionSets_ListChanged;
                }

                // value must not be null. InitAllOptionSetsEvents enumerates through OptionSets,
                // so it has to run after the field holds the new list.
                value.ListChanged += OptionSets_ListChanged;
                _optionSets = value;
                InitAllOptionSetsEvents();
            }
        }

        /// <summary>
        /// constructor without properties
        /// </summary>
        public OptionSetList()
        {
            // populate the OptionSet list
            OptionSets = new BindingList<OptionSet>();
        }

        [OnDeserialized]
        // ReSharper disable once UnusedParameter.Local
        private void OnDeserializedMethod(StreamingContext context)
        {
            // Subscriptions are not restored by deserialization and are made again here.
            // OptionSet's own OnDeserialized callback also runs.
            OptionSets.ListChanged += OptionSets_ListChanged;
            InitAllOptionSetsEvents();
        }

        /// <summary>
        /// gets the keys in the collection (names of the option sets)
        /// </summary>
        public ICollection<string> Keys
        {
            // This returns a snapshot; editing it does not change the collection.
            get { return (from key in OptionSets select key.Name).ToList(); }
        }

        private bool ContainsName(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }

            // Name matching is ordinal and case-sensitive, and each lookup scans the whole list.
            return OptionSets.Count(s => (s.Name == name)) > 0;
        }

        /// <summary>
        /// Determines whether an OptionSet with the provided name exists in the OptionSets collection.
        /// </summary>
        /// <param name="name">the name of the OptionSet to look for</param>
        /// <returns>true if the provided name exists in the OptionSets collection</returns>
        public bool ContainsKey(string name)
        {
            return ContainsName(name);
        }

        /// <summary>
        /// Add using key value pair.  Value.Name must be null or empty.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="optionSet"></param>
        public void Add(string name, OptionSet optionSet)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name", @"The name argument cannot be null or empty with this overload (use Add(OptionSet) instead).");
            }

            // Any Name already on optionSet is overwritten, which raises its PropertyChanged.
            // optionSet must not be null.
            optionSet.Name = name;
            Add(optionSet);
        }

        /// <summary>
        /// Attempts to put the matched OptionSet to the optionSet ref parameter.
        /// Will return a null object reference if a match isn't found.
        /// </summary>
        /// <param name="name">the name of the option set to get.</param>
        /// <param name="optionSet">the option set with matching name</param>
        /// <returns>true if a match was found, otherwise false.</returns>
        private bool TryGetOptionSet(string name, out OptionSet optionSet)
        {
            if (ContainsKey(name))
            {
                optionSet = this[name];
                return true;
            }

            optionSet = null;
            return false;
        }


        /// <summary>
        /// Attempts to put the matched OptionSet to the 'value' out parameter
        /// </summary>
        /// <param name="name">name of the option set to get</param>
        /// <param name="value"></param>
        /// <returns>true if a match was found, otherwise false</returns>
        public bool TryGetValue(string name, out OptionSet value)
        {
            return TryGetOptionSet(name, out value);
        }

        /// <summary>
        /// Helper method to remove an OptionSet based on its name (if it exists).
        /// </summary>
        /// <param name="name"></param>
        /// <returns>whether the object was found (and removed) or not</returns>
        public bool Remove(string name)
        {
            OptionSet optionSet;
            // Every set with that name is removed, not only the one returned by the lookup.
            return (TryGetOptionSet(name, out optionSet) && Remove(optionSet));
        }

        /// <summary>
        /// Gets the optionset with the matching name.
        /// This will error if a match isn't found.  Use TryGetValue to avoid error cases.
        /// </summary>
        /// <param name="name">the name of the OptionSet (as stored in the Name property).</param>
        /// <returns></returns>
        public OptionSet this[string name]
        {
            // First throws InvalidOperationException when no set has the name. Assigning renames
            // value to name and replaces any set with that name.
            get { return OptionSets.First(s => (s.Name == name)); }
            set { Add(name, value); }
        }

        /// <summary>
        /// gets the number of items in the collection
        /// </summary>
        public virtual int Count
        {
            get { return OptionSets.Count; }
        }

        /// <summary>
        /// Not Readonly.
        /// </summary>
        public virtual bool IsReadOnly
        {
            get{ return false; }
        }

        /// <summary>
        /// Add a new option set to the collection, replacing any existing option sets with the same name (if found)
        /// </summary>
        /// <param name="optionSet"></param>
        /// <remarks>
        /// This is the only name that is guaranteed to be present in the Interface Definition (ICollection).
        /// </remarks> 
        public virtual void Add(OptionSet optionSet)
        {
            // Removing by name first keeps at most one set per name. Re-adding the same instance
            // moves it to the end and raises ItemDeleted and then ItemAdded.
            if (Remove(optionSet))
            {
                ClassLogger.Debug("Existing item(s) Named {0} were found in {1} and replaced.", optionSet.Name, Name);
            }

            OptionSets.Add(optionSet);
        }

        /// <summary>
        /// Checks the collection to see if the provided object is one of the OptionSets
        /// </summary>
        /// <param name="optionSet"></param>
        /// <returns></returns>
        public bool Contains(OptionSet optionSet)
        {
            return OptionSets.Contains(optionSet);
        }

        /// <summary>
        /// Copies the OptionSets to a target collection
        /// </summary>
        /// <param name="array"></param>
        /// <param name="arrayIndex"></param>
        public void CopyTo(OptionSet[] array, int arrayIndex)
        {
            OptionSets.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Removes all options sets with the same name as the provided optionSet
        /// </summary>
        /// <param name="optionSet"></param>
        /// <returns>true if an OptionSet was removed, false if no match was found</returns>
        public bool Remove(OptionSet optionSet)
        {
            // Matching is by Name only, so a different instance with the same name removes the
            // stored one.
            if (OptionSets.Count(s => (s.Name == optionSet.Name)) <= 0)
            {
                return false;
            }

            bool returnValue = false;
            // ToList takes a snapshot because removing from the BindingList while enumerating the
            // query would throw. The result reflects the last removal.
            foreach (var existingSet in OptionSets.Where(existingSet => (existingSet.Name == optionSet.Name)).ToList())
            {
                // The list-changed handler does not unsubscribe deleted items, so this has to be
                // done here, before removal.
                existingSet.PropertyChanged -= OptionSets_PropertyChanged;
                returnValue = OptionSets.Remove(existingSet);
            }

            return returnValue;
        }

        /// <summary>
        /// Clears all items from the OptionSet
        /// </summary>
        public virtual void Clear()
        {
            // Handlers are removed while the items are still reachable. Clear then raises Reset,
            // and resubscribing on the empty list adds nothing.
            foreach (var optionSet in OptionSets)
            {
                optionSet.PropertyChanged -= OptionSets_PropertyChanged;
            }

            OptionSets.Clear();
        }

        /// <summary>
        /// The enumerator from the internal OptionSets
        /// </summary>
        /// <returns></returns>
        public IEnumerator<OptionSet> GetEnumerator()
        {
            return OptionSets.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #region property changed information and events

        [field: NonSerialized]
        public event ListChangedEventHandler ListChanged;

        protected virtual void OnListChanged(ListChangedEventArgs e)
        {
            var handler = ListChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void OptionSets_ListChanged(object sender, ListChangedEventArgs e)
        {
            // something changed, mark it so we know the option has changed (not a set's
            // ConfigChanged flag, which is cleared after saving)
            if (e.PropertyDescriptor == null || e.PropertyDescriptor.Name != "ConfigChanged")
            {
                ConfigChanged = true;
            }

            switch (e.ListChangedType)
            {
                case ListChangedType.Reset:
                    // everything is changed
                    InitAllOptionSetsEvents();
                    break; 
                case ListChangedType.ItemAdded:
                    // subscribe to the newly added item's property
                    OptionSets[e.NewIndex].PropertyChanged += OptionSets_PropertyChanged;
                    break;
            }

            // ConfigChanged is already set when list subscribers are notified.
            OnListChanged(e);
        }

        private void InitAllOptionSetsEvents()
        {
            foreach (var optionSet in this)
            {
                optionSet.PropertyChanged += OptionSets_PropertyChanged;
            }
        }

        protected void OptionSets_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The child stays the sender, so OptionSet_PropertyChanged does not mark this list
            // changed for child properties.
            OnPropertyChanged(sender, e);
        }

        #endregion
    }
}

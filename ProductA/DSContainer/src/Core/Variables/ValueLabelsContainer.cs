using System;
using System.Collections.Generic;

namespace DSContainer.Core.Variables
{
    /// <summary>
    /// Generic value labels container class capable of holding multiple sets of
    /// value labels, each identified with a unique string identifier.  This value
    /// labels container object functions more all less like a read-only Dictionary,
    /// since each individual set of value labels is created and maintained by the
    /// DaVinci data set module and therefore either added or removed only via a full
    /// variable set update.
    /// 
    /// The primary requirement for this class was the need for it to maintain an internal
    /// "changed" status, since this status is used to determine whether a given set of value
    /// labels need to be sent to Stata for updating when the next refresh occurs.  This
    /// was necessary due to the fact that many variables can share one set of value labels.
    /// </summary>
    public class ValueLabelsContainer : System.Collections.IEnumerable, ICloneable
    {
        /// <summary>
        /// Maps a format name to one set of labels, each mapping a numeric value to its label text;
        /// many variables may refer to the same format name.
        /// </summary>
        private Dictionary<string, Dictionary<int, string>> _valueLabelsList = new Dictionary<string, Dictionary<int, string>>();
        /// <summary>
        /// Kept apart from the label sets so a flag can be cleared after a refresh without touching
        /// the labels; names with no entry here read as unchanged.
        /// </summary>
        private Dictionary<string, bool> _labelsChanged = new Dictionary<string, bool>();

        /// <summary>
        /// Allows access to the "changed" status of individual sets of value labels.
        /// The status is set to true whenever a set of value labels is either added or
        /// overwritten.  Individual sets may be set in this way as well (set to false
        /// at next refresh when changes are pushed to Stata).
        /// </summary>
        /// <param name="formatName"></param>
        /// <returns></returns>
        internal bool AreLabelsChanged(string formatName)
        {
            bool status;
            // Unknown format names report false instead of throwing, so callers may ask about any
            // name.
            if (!_labelsChanged.TryGetValue(formatName, out status))
            {
                status = false;
            }
            return status;
        }

        /// <summary>
        /// Sets the flag without checking that the format name exists in the label list.
        /// </summary>
        internal void SetValueLabelsChanged(string formatName, bool value)
        {
            _labelsChanged[formatName] = value;
        }

        /// <summary>
        /// Provides access to an individual set of value labels by its unique identifier (indexer).
        /// </summary>
        /// <param name="formatName">The format name assigned to the set of labels of interest.</param>
        /// <returns>Assigned/requested set of value labels.</returns>
        public Dictionary<int, string> this[string formatName]
        {
            // Throws KeyNotFoundException for an unknown name; use TryGetValue when the name may
            // be absent.
            get { return _valueLabelsList[formatName]; }
            // Stores the caller's dictionary itself and always marks the name as changed, even
            // when the same labels are assigned again. Editing a returned dictionary in place does
            // not set the flag.
            set { _valueLabelsList[formatName] = value; _labelsChanged[formatName] = true; }
        }

        /// <summary>
        /// Internal method for initializing list of sets of value labels (ONLY to be used as
        /// part of a complete variable set update; not to be used otherwise).
        /// </summary>
        /// <param name="valueLabelsList"></param>
        internal void SetList(Dictionary<string, Dictionary<int, string>> valueLabelsList)
        {
            // The caller's dictionary is kept by reference, not copied.
            _valueLabelsList = valueLabelsList;
            // Must run after the assignment, because it only resets flags for names in the new
            // list; flags for any other names keep their values.
            ClearChangedState();
        }

        /// <summary>
        /// Returns an enumerator for iterating through the sets of value labels.
        /// </summary>
        /// <returns>Enumerator for sets of value labels.</returns>
        public System.Collections.IEnumerator GetEnumerator()
        {
            // Yields KeyValuePair<string, Dictionary<int, string>> items; assigning through the
            // indexer while enumerating invalidates the enumerator.
            return _valueLabelsList.GetEnumerator();
        }

        /// <summary>
        /// Supports determining whether the container includes and set of value
        /// labels with a given identifier; see <see cref="IDictionary.TryGetValue">
        /// IDictionary.TryGetValue()</see> for more information.  The requested value
        /// labels are returned in the varValueLabels parameter.
        /// </summary>
        /// <param name="formatName">The format name associated with the requested set of value labels;
        /// this is the key in the underlying dictionary pairs.</param>
        /// <param name="varValueLabels">The requested set of value labels, if it exists in the container
        /// (null if it does not).</param>
        /// <returns>True if the requested value labels are in the container.</returns>
        public bool TryGetValue(string formatName, out Dictionary<int, string> varValueLabels)
        {
            return _valueLabelsList.TryGetValue(formatName, out varValueLabels);
        }

        /// <summary>
        /// The number of sets of value labels currently in the container.
        /// </summary>
        public int Count
        {
            get { return _valueLabelsList.Count; }
        }

        /// <summary>
        /// Clears all labels changed flags
        /// </summary>
        internal void ClearChangedState()
        {
            foreach (string formatName in this._valueLabelsList.Keys)
            {
                _labelsChanged[formatName] = false;
            }
        }

        /// <summary>
        /// Clones this value labels container object.  This is required since this
        /// class maintains labels changed state.  This method is used in situations
        /// where it is necessary for a container object to share a value labels container
        /// with another container object without sharing the maintained state.
        /// </summary>
        public object Clone()
        {
            // The clone starts with no flags at all, so every set in it reads as unchanged.
            ValueLabelsContainer cloned = new ValueLabelsContainer();
            Dictionary<int, string> clonedValueLabels;
            foreach (KeyValuePair<string, Dictionary<int, string>> keyAndVL in this._valueLabelsList)
            {
                // Each inner dictionary is copied so label edits on either side stay separate; the
                // label strings are shared, and being immutable they cannot change through either
                // copy.
                clonedValueLabels = new Dictionary<int, string>();
                foreach (KeyValuePair<int, string> kvp in this._valueLabelsList[keyAndVL.Key])
                {
                    clonedValueLabels[kvp.Key] = kvp.Value;
                }
                cloned._valueLabelsList[keyAndVL.Key] = clonedValueLabels;
            }
            return cloned;
        }
    }
}

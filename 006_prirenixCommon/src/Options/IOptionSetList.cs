using System.Collections.Generic;
using System.ComponentModel;
using JetBrains.Annotations;

namespace prirenix.Common.Options
{
    /// <summary>
    /// Represents a collection of <see cref="OptionSet"/> objects that can be individually accessed by name.
    /// </summary>
    [PublicAPI]
    public interface IOptionSetList : IOptionSet, ICollection<OptionSet>
    {
        /// <summary>
        /// Gets the <see cref="OptionSet"/> object referenced by the specified <paramref name="name"/>.
        /// </summary>
        /// <param name="name">The name of the <see cref="OptionSet"/> to be located in the collection.</param>
        /// <returns>The <see cref="OptionSet"/> with the specified <paramref name="name"/> if one exists; otherwise <see langword="null"/>.</returns>
        OptionSet this[string name] { get; set; }

        /// <summary>
        /// Gets an <see cref="ICollection{T}"/> containing the names that were used for the dictionary to populate this instance.
        /// </summary>
        ICollection<string> Keys { get; }

        /// <summary>
        /// Determines whether a specified key exists in the <see cref="IOptionSetList"/>.
        /// </summary>
        /// <param name="name">The key to locate in the <see cref="IOptionSetList"/>.</param>
        /// <returns><see langword="true"/> if the <see cref="IOptionSetList"/> contains an element with the specified key; otherwise <see langword="false"/>.</returns>
        bool ContainsKey(string name);

        /// <summary>
        /// Gets the value associated with the specified key.
        /// </summary>
        /// <param name="name">The key whose value is to be retrieved.</param>
        /// <param name="value">The value of the <see cref="OptionSet"/> associated with the specified <paramref name="name"/>.</param>
        /// <returns><see langword="true"/> if the <see cref="IOptionSetList"/> contains an element with the specified key; otherwise <see langword="false"/>.</returns>
        bool TryGetValue(string name, out OptionSet value);

        /// <summary>
        /// Occurs when the binding list has changed or an item in the list changes.
        /// </summary>
        [Category("Data")]
        [Description("Occurs when a set of options was added, removed or changed.")]
        event ListChangedEventHandler ListChanged;
    }
}

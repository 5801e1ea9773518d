using System.ComponentModel;
using JetBrains.Annotations;

namespace prirenix.Common.LegacyOptions
{
    /// <summary>
    /// Core interface for stronger typing of OptionSet definition interfaces
    /// </summary>
    [PublicAPI]
    public interface IOptionCore : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets or sets whether or not the configuration has changed since last save
        /// </summary>
        bool ConfigChanged { get; set; }
    }
}

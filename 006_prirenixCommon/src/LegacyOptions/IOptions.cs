using System.ComponentModel;
using JetBrains.Annotations;

namespace prirenix.Common.LegacyOptions
{
    /// <summary>
    /// Interface to manage available program options
    /// </summary>
    [PublicAPI]
    public interface IOptions : IOptionSet, IOptionCore, INotifyPropertyChanged
    {
        /// <summary>
        /// A set of Automation options
        /// </summary>
        IAutoRunOptions AutoRunOptions { get; set; }

        /// <summary>
        /// A set of Logging options
        /// </summary>
        ILoggerOptions LoggerOptions { get; set; }

        /// <summary>
        /// Storage oriented options
        /// </summary>
        IStorageOptions StorageOptions { get; set; }
    }
}

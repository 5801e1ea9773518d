using System.ComponentModel;
using prirenix.Common.Utilities;
using JetBrains.Annotations;

namespace prirenix.Common.Options
{
    /// <summary>
    /// Interface to hold options relevant to application storage locations.
    /// </summary>
    [PublicAPI]
    public interface IStorageOptions : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets or sets the current working directory. This directory is used for temporary output and files.
        /// </summary>
        WorkingDirectory WorkDirectory { get; set; }
    }
}

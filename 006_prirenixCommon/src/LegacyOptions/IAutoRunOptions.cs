using JetBrains.Annotations;

namespace prirenix.Common.LegacyOptions
{
    /// <summary>
    /// Interface to hold automation options
    /// </summary>
    [PublicAPI]
    public interface IAutoRunOptions : IOptionSet
    {
        /// <summary>
        /// Gets or sets whether or not to run program minimized.
        /// </summary>
        /// <value><c>true</c> if [run minimized]; otherwise, <c>false</c>.</value>
        bool RunMinimized { get; set; }

        /// <summary>
        /// Gets or sets whether to show the progress window or not.
        /// </summary>
        AutoRunOptions.ShowProgressStyles ShowProgress { get; set; }

        /// <summary>
        /// Gets or sets whether or not to automatically exit after running.
        /// </summary>
        /// <value><c>true</c> if [automatic exit]; otherwise, <c>false</c>.</value>
        bool AutoExit { get; set; }

        /// <summary>
        /// Gets or sets whether or not to automatically run after opening the program.
        /// </summary>
        /// <value><c>true</c> if [automatic run]; otherwise, <c>false</c>.</value>
        bool AutoRun { get; set; }
    }
}

using JetBrains.Annotations;

namespace prirenix.Common.LegacyOptions
{
    /// <summary>
    /// OptionSet Definition Interface
    /// </summary>
    [PublicAPI]
    public interface IOptionSet : IOptionCore
    {
        /// <summary>
        /// Loads the settings.
        /// </summary>
        void LoadSettings();

        /// <summary>
        /// Saves the settings.
        /// </summary>
        void SaveSettings();
    }
}

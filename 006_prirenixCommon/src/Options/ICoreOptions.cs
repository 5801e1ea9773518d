/*
 * Base for option sets: property-change notification plus a settable ConfigChanged flag.
 */
using System.ComponentModel;

namespace prirenix.Common.Options
{
    public interface ICoreOptions : INotifyPropertyChanged
    {
        bool ConfigChanged { get; set; }
    }
}

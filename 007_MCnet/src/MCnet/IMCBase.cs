/*
 * Base contract: a read-only Name plus property-change notification.
 */
using System.ComponentModel;

namespace MCnet {
    public interface IMCBase : INotifyPropertyChanged {
        string Name { get; }
    }
}

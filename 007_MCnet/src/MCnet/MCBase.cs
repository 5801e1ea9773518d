using prirenix.Common.Base;

namespace MCnet
{
    /// <summary>
    /// Base class for all Media Center system objects, e.g. Zones, Queues, Libraries, Remotes, etc.
    /// This class cannot be instantiated.
    /// </summary>
    public abstract class MCBase : NotifyPropertyChangedBase, IMCBase
    {

        /// <summary>
        /// Gets the name (or title) of the object.
        /// </summary>
        /// <value>Name (or title) used to identify this object.</value>
        public abstract string Name { get; }
    }
}

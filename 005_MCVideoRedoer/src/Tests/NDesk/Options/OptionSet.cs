using System.Security.Permissions;
using System.Diagnostics.CodeAnalysis;

#if TEST
using NDesk.Options;

namespace Tests.NDesk.Options
#else
namespace NDesk.Options
#endif
{
    public delegate void OptionAction<TKey, TValue>(TKey key, TValue value); 
    
    public enum OptionValueType {
        None,
        Optional,
        Required,
    }
}

using System.IO;
using prirenix.Common.AutomationFramework;

namespace prirenix.Common.Test
{
    /// <summary>
    /// Test product carrying a single FileInfo.
    /// </summary>
    public interface IDerivedProduct : ITestProduct<FileInfo>
    {
        bool DerivedProductMethod();
    }
}

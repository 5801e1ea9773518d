/*
 * Test product over a FileInfo that adds one extra boolean method.
 */
using System.IO;

namespace prirenix.Common.Test
{
    public interface IDerivedProduct : ITestProduct<FileInfo>
    {
        bool DerivedProductMethod();
    }
}

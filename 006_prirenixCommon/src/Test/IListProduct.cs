/*
 * Test product over a list of FileInfo with one extra boolean method; having no access modifier,
 * it is internal to its assembly.
 */
using System.Collections.Generic;
using System.IO;

namespace prirenix.Common.Test
{
    interface IListProduct : ITestProduct<List<FileInfo>>
    {
        bool ListMethod();
    }
}

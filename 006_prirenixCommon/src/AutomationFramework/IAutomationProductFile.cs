/*
 * Automation product whose payload is a FileInfo, plus a flag saying whether that file exists.
 */
using System.IO;

namespace prirenix.Common.AutomationFramework
{
    public interface IAutomationProductFile : IAutomationProduct<FileInfo>
    {
        bool FileExists { get; }
    }
}

using System.Reflection;

namespace prirenix.Common
{
    /// <summary>
    /// What the library knows of the running program.
    /// </summary>
    internal static class Program
    {
        private static Assembly RunningAssembly => Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();

        /// <summary>
        /// The program's author (its company), whose folder holds the logs.
        /// </summary>
        internal static string AppAuthor => RunningAssembly.GetCustomAttribute<AssemblyCompanyAttribute>()?.Company;

        /// <summary>
        /// The program's name.
        /// </summary>
        internal static string AppName => RunningAssembly.GetName().Name;
    }
}

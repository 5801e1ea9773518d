/*
 * Fills the About dialog from the application name and the running assembly's version, company and
 * description attributes.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace MCAutoQueue
{
    /// <summary>
    /// The About box: name, version, author and description, read from the assembly.
    /// </summary>
    public partial class AboutBoxMCAutoQueue : Form
    {
        public AboutBoxMCAutoQueue()
        {
            // This must run first, because it creates the labels that the following lines fill.
            InitializeComponent();
            Assembly assembly = Assembly.GetExecutingAssembly();
            this.Text = "About " + Program.AppName;
            this.labelProductName.Text = Program.AppName;
            // The full four-part assembly version is shown here, while AppNameText uses only three
            // parts.
            this.labelVersion.Text = "Version " + assembly.GetName().Version;
            this.labelCompanyName.Text = GetAttribute<AssemblyCompanyAttribute>(assembly).Company;
            this.textBoxDescription.Text = GetAttribute<AssemblyDescriptionAttribute>(assembly).Description;
        }

        private static T GetAttribute<T>(Assembly assembly) where T : Attribute
        {
            return (T)Attribute.GetCustomAttribute(assembly, typeof(T));
        }
    }
}

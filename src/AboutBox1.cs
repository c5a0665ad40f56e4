using System.Reflection;
using System.Windows.Forms;

namespace KSOC_USB_Tools
{
    /// <summary>
    /// Shows the assembly's title and version.
    /// </summary>
    partial class AboutBox1 : Form
    {
        public AboutBox1()
        {
            InitializeComponent();

            Assembly assembly = Assembly.GetExecutingAssembly();
            string title = ((AssemblyTitleAttribute)System.Attribute.GetCustomAttribute(assembly, typeof(AssemblyTitleAttribute))).Title;
            this.Text = "About " + title;
            this.labelProductName.Text = title;
            this.labelVersion.Text = "Version " + assembly.GetName().Version.ToString();
        }
    }
}

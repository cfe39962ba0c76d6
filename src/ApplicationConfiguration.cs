/*
 * Turns on visual styles and GDI text rendering; both must run before any window exists.
 */
using System.Windows.Forms;

namespace boostmic7
{
    internal static class ApplicationConfiguration
    {
        public static void Initialize()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
        }
    }
}

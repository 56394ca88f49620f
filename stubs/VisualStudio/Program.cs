// The plain stand-in of Visual Studio (the host program), not a rebuild of it: its start. It loads the
// Publishing Explorer add-in (Connect) as Visual Studio does and runs the main window.
using System;
using System.Windows.Forms;

namespace VisualStudio
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            var host = new VisualStudioHost();
            host.Load(new ValroLix.PublishingExplorer2.PublishingAddin2.Connect());
            Application.Run(host.MainForm);
        }
    }
}

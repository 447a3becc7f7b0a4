using System;
using System.Windows.Forms;
using ICNC2Plugin;

// Does the host's part and no more: loads the plug-in, calls its menu entry, and runs until the
// status window is closed (hidden).
internal static class Program
{
    [STAThread]
    private static void Main()
    {
        Module1.Load();
        Module1.ShowStatus();
        Form window = Application.OpenForms[0];
        window.VisibleChanged += (sender, e) =>
        {
            if (!window.Visible)
            {
                Application.ExitThread();
            }
        };
        Application.Run();
    }
}

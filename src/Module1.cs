using System.Runtime.InteropServices;

namespace ICNC2Plugin;

/// <summary>
/// The plug-in's link to the board, and the two calls the host makes: <see cref="Load"/> when it
/// loads the plug-in, <see cref="ShowStatus"/> from its menu.
/// </summary>
public static unsafe class Module1
{
    /// <summary>The block of the open link; null while none is open.</summary>
    public static CICNC2* ICNC2;

    private static XYZDemoDialog dialog;

    public static void Load()
    {
        CICNC2* block = (CICNC2*)Marshal.AllocHGlobal(sizeof(CICNC2));
        *block = default;
        block->CommunicationMode = 1;
        Board.Connect(block);
        ICNC2 = block;
    }

    /// <summary>Shows the status window, created once: closing it only hides it.</summary>
    public static void ShowStatus()
    {
        dialog ??= new XYZDemoDialog();
        dialog.Show();
    }

    /// <summary>Writes the board's memory <paramref name="index"/>.</summary>
    public static void mv(CICNC2* link, int index, int value)
    {
        Board.WriteMemory(link, index, value);
    }

    /// <summary>Reads the board's memory <paramref name="index"/>.</summary>
    public static int mu(CICNC2* link, int index)
    {
        return Board.ReadMemory(link, index);
    }
}

// Stand-in for the motion-control board, a device that cannot be had here. It answers the link
// as a connected board and keeps the board's numbered memories; it moves no axis.
namespace ICNC2Plugin;

public static unsafe class Board
{
    // One board, so one bank of memories whichever block names the link.
    private static readonly int[] memories = new int[256];

    /// <summary>Answers the opening link as a connected board with an empty buffer.</summary>
    public static void Connect(CICNC2* link)
    {
        link->BoardVersion = 2;
        link->FirmwareMajor = 1;
        link->FirmwareMinor = 4;
        link->DigitalIOCount = 16;
        link->AnalogInputs = 4;
        link->AnalogInputResolution = 12;
        link->AnalogOutputs = 2;
        link->AnalogOutputResolution = 10;
        link->BufferSize = 8192;
        link->BufferFreeRoom = link->BufferSize;
        link->Online = 1;
    }

    public static void WriteMemory(CICNC2* link, int index, int value)
    {
        memories[index] = value;
    }

    public static int ReadMemory(CICNC2* link, int index)
    {
        return memories[index];
    }
}

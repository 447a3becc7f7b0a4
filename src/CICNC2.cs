using System.Runtime.InteropServices;

namespace ICNC2Plugin;

/// <summary>
/// The plug-in's block of what its link knows of the board, at the offsets XYZDemoDialog reads
/// and writes.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 208)]
public struct CICNC2
{
    /// <summary>Not 0 while the board is online.</summary>
    [FieldOffset(24)] public int Online;

    [FieldOffset(32)] public int State;

    [FieldOffset(36)] public int BufferFreeRoom;

    /// <summary>1 Normal, 2 Compressé, 3 Vecteur.</summary>
    [FieldOffset(56)] public int CommunicationMode;

    /// <summary>Zeroed each time the communication mode is chosen.</summary>
    [FieldOffset(60)] public int ModeChangeValue;

    [FieldOffset(68)] public int PositionX;
    [FieldOffset(72)] public int PositionY;
    [FieldOffset(76)] public int PositionZ;
    [FieldOffset(80)] public int PositionA;
    [FieldOffset(84)] public int PositionB;

    [FieldOffset(112)] public double ProbePosition;

    [FieldOffset(120)] public int Memory2;

    [FieldOffset(140)] public int CumulX;
    [FieldOffset(144)] public int CumulY;
    [FieldOffset(148)] public int CumulZ;
    [FieldOffset(152)] public int CumulA;
    [FieldOffset(156)] public int CumulB;

    [FieldOffset(160)] public int BufferSize;
    [FieldOffset(164)] public int FirmwareMajor;
    [FieldOffset(168)] public int FirmwareMinor;
    [FieldOffset(180)] public int BoardVersion;
    [FieldOffset(184)] public int AnalogInputs;
    [FieldOffset(188)] public int AnalogOutputs;

    /// <summary>Digital inputs and outputs alike.</summary>
    [FieldOffset(192)] public int DigitalIOCount;

    [FieldOffset(200)] public int AnalogOutputResolution;
    [FieldOffset(204)] public int AnalogInputResolution;
}

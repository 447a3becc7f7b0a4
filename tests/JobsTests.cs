/*
 * Drives the plug-in the way the host does: a static constructor makes the single Load call, and
 * each test then goes through Show, which calls ShowStatus, and reads the dialog's controls by
 * name. All tests share one block behind Module1.ICNC2, one board memory bank and one dialog
 * instance, so they run one at a time and each sets the Online and mode fields it relies on. The
 * dialog refreshes from a timer, so the tests write board values into the block and then Pump the
 * message loop until the controls show them, or show that nothing changes within a short wait.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ICNC2Plugin;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job of JOBS.md, then the rules they rest on. Each goes through the host's two calls;
/// what the board reports is written into the block as the board would.
/// </summary>
public unsafe class JobsTests
{
    /// <summary>
    /// Taken before any test can change the mode, so it keeps what Load left in the block: Normal,
    /// 1.
    /// </summary>
    private static readonly int modeAtLoad;

    /// <summary>
    /// Runs once per test run, so Load allocates the block and Connect fills it only once.
    /// </summary>
    static JobsTests()
    {
        Module1.Load();
        modeAtLoad = Module1.ICNC2->CommunicationMode;
    }

    /// <summary>
    /// Shows the window anew from the host's menu, with the board online in the given mode, on its
    /// Status tab.
    /// </summary>
    private static XYZDemoDialog Show(int mode = 1)
    {
        // Hides any window left visible by an earlier test, so ShowStatus shows it again and the
        // dialog goes through its showing steps once more.
        Application.OpenForms.OfType<XYZDemoDialog>().SingleOrDefault()?.Hide();
        Module1.ICNC2->Online = 1;
        Module1.ICNC2->CommunicationMode = mode;
        Module1.ShowStatus();
        XYZDemoDialog window = Application.OpenForms.OfType<XYZDemoDialog>().Single();
        // Index 0 is the Status tab; its live fields are refreshed by the timer.
        Find<TabControl>(window, "tabControl").SelectedIndex = 0;
        return window;
    }

    private static T Find<T>(Form window, string name) where T : Control
    {
        // Searches nested containers too; Single throws if the name is missing or found twice.
        return (T)window.Controls.Find(name, true).Single();
    }

    /// <summary>Pumps messages, so that the timer ticks, until the condition holds or the time is up.</summary>
    private static bool Pump(Func<bool> condition, int milliseconds = 5000)
    {
        Stopwatch watch = Stopwatch.StartNew();
        while (!condition() && watch.ElapsedMilliseconds < milliseconds)
        {
            Application.DoEvents();
            Thread.Sleep(1);
        }
        // Evaluated once more, so a condition that becomes true just as the time runs out still
        // counts.
        return condition();
    }

    [Fact]
    public void Start_OpensLinkOnlineInNormalMode_AndShowingSelectsTheMode()
    {
        Assert.Equal(1, modeAtLoad);
        Assert.NotEqual(0, Module1.ICNC2->Online);
        XYZDemoDialog window = Show(3);
        Assert.True(window.Visible);
        // The item index is the mode minus one, so mode 3 selects item 2.
        Assert.Equal(2, Find<ComboBox>(window, "comboBox1").SelectedIndex);
        Assert.Equal(3, Module1.ICNC2->CommunicationMode);
    }

    [Fact]
    public void LiveStatus_ShowsWhatTheBoardReports()
    {
        XYZDemoDialog window = Show();
        CICNC2* board = Module1.ICNC2;
        board->PositionX = 10; board->PositionY = -20; board->PositionZ = 30; board->PositionA = 40; board->PositionB = 50;
        board->CumulX = 1; board->CumulY = 2; board->CumulZ = 3; board->CumulA = 4; board->CumulB = -5;
        // The value is above int.MaxValue, hence unchecked; the State box is expected to show it
        // as upper-case hex.
        board->State = unchecked((int)0x8000001A);
        board->ProbePosition = 12.5;
        board->Memory2 = 42;
        board->BufferSize = 8192;
        board->BufferFreeRoom = 1000;
        ProgressBar bufferLevel = Find<ProgressBar>(window, "progressBarBufferLevel");
        // The level is the used part of the buffer: 8192 − 1000 = 7192.
        Assert.True(Pump(() => bufferLevel.Value == 7192));
        string[] positions = new[] { "textBoxX", "textBoxY", "textBoxZ", "textBoxA", "textBoxB" }
            .Select(name => Find<TextBox>(window, name).Text).ToArray();
        Assert.Equal(new[] { "10", "-20", "30", "40", "50" }, positions);
        string[] cumulated = new[] { "CumulX", "CumulY", "CumulZ", "CumulA", "CumulB" }
            .Select(name => Find<Label>(window, name).Text).ToArray();
        Assert.Equal(new[] { "1", "2", "3", "4", "-5" }, cumulated);
        Assert.Equal("8000001A", Find<TextBox>(window, "textBoxState").Text);
        Assert.Equal("12.5 mm", Find<TextBox>(window, "ProbePosition").Text);
        Assert.Equal("42", Find<TextBox>(window, "textBoxMEM2").Text);
        board->BufferFreeRoom = 9000;
        // More free room than size gives a level of 0 rather than a negative one.
        Assert.True(Pump(() => bufferLevel.Value == 0));
        board->BufferSize = 16384;
        board->BufferFreeRoom = 0;
        // With size 16384 and no free room the expected level is 8192, not 16384.
        Assert.True(Pump(() => bufferLevel.Value == 8192));
        // Puts back the size and free room that Connect set, for the tests that follow.
        board->BufferSize = board->BufferFreeRoom = 8192;
    }

    [Fact]
    public void BoardDetails_ShowWhatTheLinkKnowsOfTheBoard()
    {
        XYZDemoDialog window = Show();
        window.InformationsAvailable = false;
        Find<TabControl>(window, "tabControl").SelectedIndex = 1;
        // Resetting the flag and opening tab 1 makes the dialog read the board details; the flag
        // is set again once the label is filled.
        Assert.True(Pump(() => window.InformationsAvailable));
        CICNC2* board = Module1.ICNC2;
        string text = Find<Label>(window, "labelBoardInformations").Text;
        Assert.Contains("Board version          : " + board->BoardVersion + "\r\n", text);
        Assert.Contains("Firmware Version       : " + board->FirmwareMajor + "." + board->FirmwareMinor + "\r\n", text);
        Assert.Contains("Digital Inputs number  : " + board->DigitalIOCount + "\r\n", text);
        Assert.Contains("Digital Outputs number : " + board->DigitalIOCount + "\r\n", text);
        Assert.Contains("Analog inputs number   : " + board->AnalogInputs + " (" + board->AnalogInputResolution + " bits", text);
        Assert.Contains("Analog outputs number  : " + board->AnalogOutputs + " (" + board->AnalogOutputResolution + " bits", text);
        Assert.Contains("Buffer size            : " + board->BufferSize + "\r\n", text);
    }

    [Fact]
    public void CommunicationMode_ChoosingAnItemSetsTheBoardsMode()
    {
        XYZDemoDialog window = Show(3);
        // Set to 9 so that the selection's zeroing of this field can be seen.
        Module1.ICNC2->ModeChangeValue = 9;
        Find<ComboBox>(window, "comboBox1").SelectedIndex = 0;
        Assert.Equal(1, Module1.ICNC2->CommunicationMode);
        Assert.Equal(0, Module1.ICNC2->ModeChangeValue);
    }

    [Fact]
    public void PosActu_MakesThePositionTheCumulatedOneAndStoresXYZInMemories()
    {
        XYZDemoDialog window = Show();
        CICNC2* board = Module1.ICNC2;
        board->PositionX = 101; board->PositionY = -102; board->PositionZ = 103; board->PositionA = 104; board->PositionB = 105;
        Find<Button>(window, "buttonPosActuelle").PerformClick();
        Assert.Equal(new[] { 101, -102, 103, 104, 105 }, new[] { board->CumulX, board->CumulY, board->CumulZ, board->CumulA, board->CumulB });
        // X, Y and Z go to memories 5, 6 and 7 on the board, read back here through mu.
        Assert.Equal(new[] { 101, -102, 103 }, new[] { Module1.mu(board, 5), Module1.mu(board, 6), Module1.mu(board, 7) });
        Module1.ICNC2 = null;
        Exception thrown = Record.Exception(() => Find<Button>(window, "buttonPosActuelle").PerformClick());
        // The block is put back before the assert, so a failure does not leave the link null for
        // later tests.
        Module1.ICNC2 = board;
        Assert.Null(thrown);
    }

    [Fact]
    public void ReadMem_ShowsTheBoardsMemories5To7()
    {
        XYZDemoDialog window = Show();
        // Written straight to the board through mv, so only the button's read can put these values
        // in the labels.
        Module1.mv(Module1.ICNC2, 5, -4);
        Module1.mv(Module1.ICNC2, 6, 250);
        Module1.mv(Module1.ICNC2, 7, 7001);
        Find<Button>(window, "button1").PerformClick();
        Assert.Equal(new[] { "-4", "250", "7001" }, new[] { "Mem5", "Mem6", "Mem7" }.Select(name => Find<Label>(window, name).Text));
    }

    [Fact]
    public void Closing_OnlyHides_AndTheNextMenuCallShowsTheSameWindowWithTheModeSelected()
    {
        XYZDemoDialog window = Show(1);
        ComboBox modes = Find<ComboBox>(window, "comboBox1");
        // Close only hides: the same instance stays alive with the same controls.
        window.Close();
        Assert.False(window.Visible);
        Assert.False(window.IsDisposed);
        Module1.ICNC2->CommunicationMode = 2;
        Module1.ShowStatus();
        Assert.True(window.Visible);
        Assert.Same(modes, Find<ComboBox>(window, "comboBox1"));
        // Showing again selects the item for the mode now in the block: 2 gives index 1.
        Assert.Equal(1, modes.SelectedIndex);
    }

    [Fact]
    public void Offline_NothingIsRefreshedOnEitherTab_UntilTheBoardIsBack()
    {
        XYZDemoDialog window = Show();
        TabControl tabs = Find<TabControl>(window, "tabControl");
        TextBox positionX = Find<TextBox>(window, "textBoxX");
        Module1.ICNC2->Online = 0;
        Module1.ICNC2->PositionX = 999;
        // With Online at 0 the value must not appear within 200 ms; Pump returns false then.
        Assert.False(Pump(() => positionX.Text == "999", 200));
        tabs.SelectedIndex = 1;
        window.InformationsAvailable = false;
        Assert.False(Pump(() => window.InformationsAvailable, 200));
        tabs.SelectedIndex = 0;
        Module1.ICNC2->Online = 1;
        // Once back online on the Status tab the waiting value shows up.
        Assert.True(Pump(() => positionX.Text == "999"));
    }

    [Fact]
    public void ModeOutside1To3_IsNotChanged_ButOffset60IsStillZeroed()
    {
        XYZDemoDialog window = Show(1);
        ComboBox modes = Find<ComboBox>(window, "comboBox1");
        foreach (int stored in new[] { 0, 4 })
        {
            Module1.ICNC2->CommunicationMode = stored;
            Module1.ICNC2->ModeChangeValue = 9;
            // Alternates between items 1 and 2, so the index changes and the change handler runs
            // for each stored value.
            modes.SelectedIndex = modes.SelectedIndex == 1 ? 2 : 1;
            // 0 and 4 lie outside 1 to 3, so the chosen item does not write the mode.
            Assert.Equal(stored, Module1.ICNC2->CommunicationMode);
            Assert.Equal(0, Module1.ICNC2->ModeChangeValue);
        }
    }

    [Fact]
    public void BoardDetails_AreReadOnce_AndAgainAfterInformationsAvailableIsReset()
    {
        XYZDemoDialog window = Show();
        Label details = Find<Label>(window, "labelBoardInformations");
        window.InformationsAvailable = false;
        Find<TabControl>(window, "tabControl").SelectedIndex = 1;
        Assert.True(Pump(() => window.InformationsAvailable));
        int version = Module1.ICNC2->BoardVersion;
        Module1.ICNC2->BoardVersion = version + 75;
        string updated = "Board version          : " + (version + 75) + "\r\n";
        // After one read the details are kept: a changed version stays unseen for 200 ms.
        Assert.False(Pump(() => details.Text.Contains(updated), 200));
        window.InformationsAvailable = false;
        Assert.True(Pump(() => details.Text.Contains(updated)));
        // Restores the version so other tests see what Connect wrote.
        Module1.ICNC2->BoardVersion = version;
    }
}

/*
 * Shows a topmost two-tab status window that reads a block of memory reached through Module1.ICNC2
 * at fixed byte offsets. A 15 ms timer refreshes the Status tab with five axis positions, five
 * cumulative counters, a hex state word, a probe position and a buffer fill bar. On the
 * Informations tab it builds the board summary only once. The combo box and the "Pos. Actu."
 * button write back into the same block. Closing the window only hides it, so the instance and its
 * timer live on.
 */
using System;
using System.Windows.Forms;

namespace ICNC2Plugin;

public class XYZDemoDialog : Form
{
    /// <summary>
    /// Becomes true once the Informations text has been built, after which the timer stops
    /// rebuilding it; only the constructor sets it back to false.
    /// </summary>
    public bool InformationsAvailable;

    public TextBox textBoxX;

    public TextBox textBoxY;

    public TextBox textBoxZ;

    public Label labelX;

    public Label labelY;

    public Label labelZ;

    public Label label2;

    public TextBox textBoxState;

    public TextBox textBoxMEM2;

    public ProgressBar progressBarBufferLevel;

    public Label label4;

    private System.ComponentModel.IContainer components;

    private Timer timer1;

    private TabControl tabControl;

    private TabPage tabPageStatus;

    private TabPage tabPageInformations;

    public Label label3;

    public Label label1;

    public TextBox textBoxB;

    public TextBox textBoxA;

    private Label labelBoardInformations;

    public ComboBox comboBox1;

    public Label label5;

    private Button buttonPosActuelle;

    public Label CumulB;

    public Label CumulA;

    public Label CumulZ;

    public Label CumulY;

    public Label CumulX;

    public Label Mem7;

    public Label Mem6;

    public Label Mem5;

    private Button button1;

    public TextBox ProbePosition;

    public Label label6;

    /// <summary>
    /// If InitializeComponent throws, the finally block disposes the base form before the exception
    /// propagates.
    /// </summary>
    public XYZDemoDialog()
    {
        bool initialized = false;
        try
        {
            InformationsAvailable = false;
            InitializeComponent();
            initialized = true;
        }
        finally
        {
            if (!initialized)
            {
                base.Dispose(true);
            }
        }
    }

    private void DisposeComponents()
    {
        if (components != null)
        {
            components.Dispose();
        }
    }

    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        textBoxX = new TextBox();
        textBoxY = new TextBox();
        textBoxZ = new TextBox();
        labelX = new Label();
        labelY = new Label();
        labelZ = new Label();
        label2 = new Label();
        textBoxState = new TextBox();
        textBoxMEM2 = new TextBox();
        progressBarBufferLevel = new ProgressBar();
        label4 = new Label();
        timer1 = new Timer(components);
        tabControl = new TabControl();
        tabPageStatus = new TabPage();
        ProbePosition = new TextBox();
        label6 = new Label();
        button1 = new Button();
        Mem7 = new Label();
        Mem6 = new Label();
        Mem5 = new Label();
        CumulB = new Label();
        CumulA = new Label();
        CumulZ = new Label();
        CumulY = new Label();
        CumulX = new Label();
        buttonPosActuelle = new Button();
        label5 = new Label();
        comboBox1 = new ComboBox();
        label3 = new Label();
        label1 = new Label();
        textBoxB = new TextBox();
        textBoxA = new TextBox();
        tabPageInformations = new TabPage();
        labelBoardInformations = new Label();
        tabControl.SuspendLayout();
        tabPageStatus.SuspendLayout();
        tabPageInformations.SuspendLayout();
        base.SuspendLayout();
        textBoxX.Location = new System.Drawing.Point(26, 6);
        textBoxX.Name = "textBoxX";
        textBoxX.Size = new System.Drawing.Size(77, 20);
        textBoxX.TabIndex = 0;
        textBoxX.TextAlign = HorizontalAlignment.Right;
        textBoxY.Location = new System.Drawing.Point(26, 32);
        textBoxY.Name = "textBoxY";
        textBoxY.Size = new System.Drawing.Size(77, 20);
        textBoxY.TabIndex = 1;
        textBoxY.TextAlign = HorizontalAlignment.Right;
        textBoxZ.Location = new System.Drawing.Point(26, 58);
        textBoxZ.Name = "textBoxZ";
        textBoxZ.Size = new System.Drawing.Size(77, 20);
        textBoxZ.TabIndex = 2;
        textBoxZ.TextAlign = HorizontalAlignment.Right;
        labelX.AutoSize = true;
        labelX.Location = new System.Drawing.Point(6, 9);
        labelX.Name = "labelX";
        labelX.Size = new System.Drawing.Size(14, 13);
        labelX.TabIndex = 3;
        labelX.Text = "X";
        labelY.AutoSize = true;
        labelY.Location = new System.Drawing.Point(6, 35);
        labelY.Name = "labelY";
        labelY.Size = new System.Drawing.Size(14, 13);
        labelY.TabIndex = 4;
        labelY.Text = "Y";
        labelZ.AutoSize = true;
        labelZ.Location = new System.Drawing.Point(6, 61);
        labelZ.Name = "labelZ";
        labelZ.Size = new System.Drawing.Size(14, 13);
        labelZ.TabIndex = 5;
        labelZ.Text = "Z";
        label2.AutoSize = true;
        label2.Location = new System.Drawing.Point(186, 6);
        label2.Name = "label2";
        label2.Size = new System.Drawing.Size(37, 13);
        label2.TabIndex = 9;
        label2.Text = "Status";
        textBoxState.Location = new System.Drawing.Point(229, 3);
        textBoxState.Name = "textBoxState";
        textBoxState.Size = new System.Drawing.Size(53, 20);
        textBoxState.TabIndex = 8;
        textBoxState.TextChanged += new System.EventHandler(textBoxState_TextChanged);
        textBoxMEM2.Location = new System.Drawing.Point(229, 35);
        textBoxMEM2.Name = "textBoxMEM2";
        textBoxMEM2.Size = new System.Drawing.Size(53, 20);
        textBoxMEM2.TabIndex = 10;
        progressBarBufferLevel.Location = new System.Drawing.Point(6, 172);
        progressBarBufferLevel.Maximum = 8192;
        progressBarBufferLevel.Name = "progressBarBufferLevel";
        progressBarBufferLevel.Size = new System.Drawing.Size(445, 19);
        progressBarBufferLevel.Style = ProgressBarStyle.Continuous;
        progressBarBufferLevel.TabIndex = 13;
        label4.AutoSize = true;
        label4.Location = new System.Drawing.Point(6, 156);
        label4.Name = "label4";
        label4.Size = new System.Drawing.Size(97, 13);
        label4.TabIndex = 14;
        label4.Text = "Remplissage buffer";
        timer1.Enabled = true;
        timer1.Interval = 15;
        timer1.Tick += new System.EventHandler(timer1_Tick);
        tabControl.Controls.Add(tabPageStatus);
        tabControl.Controls.Add(tabPageInformations);
        tabControl.Location = new System.Drawing.Point(12, 12);
        tabControl.Name = "tabControl";
        tabControl.SelectedIndex = 0;
        tabControl.Size = new System.Drawing.Size(465, 223);
        tabControl.TabIndex = 1;
        tabPageStatus.Controls.Add(ProbePosition);
        tabPageStatus.Controls.Add(label6);
        tabPageStatus.Controls.Add(button1);
        tabPageStatus.Controls.Add(Mem7);
        tabPageStatus.Controls.Add(Mem6);
        tabPageStatus.Controls.Add(Mem5);
        tabPageStatus.Controls.Add(CumulB);
        tabPageStatus.Controls.Add(CumulA);
        tabPageStatus.Controls.Add(CumulZ);
        tabPageStatus.Controls.Add(CumulY);
        tabPageStatus.Controls.Add(CumulX);
        tabPageStatus.Controls.Add(buttonPosActuelle);
        tabPageStatus.Controls.Add(label5);
        tabPageStatus.Controls.Add(comboBox1);
        tabPageStatus.Controls.Add(label3);
        tabPageStatus.Controls.Add(label1);
        tabPageStatus.Controls.Add(textBoxB);
        tabPageStatus.Controls.Add(textBoxA);
        tabPageStatus.Controls.Add(progressBarBufferLevel);
        tabPageStatus.Controls.Add(label4);
        tabPageStatus.Controls.Add(label2);
        tabPageStatus.Controls.Add(textBoxMEM2);
        tabPageStatus.Controls.Add(textBoxState);
        tabPageStatus.Controls.Add(textBoxX);
        tabPageStatus.Controls.Add(textBoxY);
        tabPageStatus.Controls.Add(textBoxZ);
        tabPageStatus.Controls.Add(labelX);
        tabPageStatus.Controls.Add(labelY);
        tabPageStatus.Controls.Add(labelZ);
        tabPageStatus.Location = new System.Drawing.Point(4, 22);
        tabPageStatus.Name = "tabPageStatus";
        tabPageStatus.Padding = new System.Windows.Forms.Padding(3);
        tabPageStatus.Size = new System.Drawing.Size(457, 197);
        tabPageStatus.TabIndex = 0;
        tabPageStatus.Text = "Status";
        tabPageStatus.UseVisualStyleBackColor = true;
        ProbePosition.Location = new System.Drawing.Point(372, 6);
        ProbePosition.Name = "ProbePosition";
        ProbePosition.Size = new System.Drawing.Size(65, 20);
        ProbePosition.TabIndex = 26;
        ProbePosition.TextChanged += new System.EventHandler(ProbePosition_TextChanged);
        label6.AutoSize = true;
        label6.Location = new System.Drawing.Point(291, 6);
        label6.Name = "label6";
        label6.Size = new System.Drawing.Size(75, 13);
        label6.TabIndex = 25;
        label6.Text = "Probe Position";
        button1.Location = new System.Drawing.Point(278, 134);
        button1.Name = "button1";
        button1.Size = new System.Drawing.Size(95, 21);
        button1.TabIndex = 24;
        button1.Text = "Read Mem";
        button1.UseVisualStyleBackColor = true;
        button1.Click += new System.EventHandler(button1_Click);
        Mem7.AutoSize = true;
        Mem7.Location = new System.Drawing.Point(358, 110);
        Mem7.Name = "Mem7";
        Mem7.Size = new System.Drawing.Size(36, 13);
        Mem7.TabIndex = 23;
        Mem7.Text = "Mem7";
        Mem6.AutoSize = true;
        Mem6.Location = new System.Drawing.Point(291, 110);
        Mem6.Name = "Mem6";
        Mem6.Size = new System.Drawing.Size(36, 13);
        Mem6.TabIndex = 23;
        Mem6.Text = "Mem6";
        Mem5.AutoSize = true;
        Mem5.Location = new System.Drawing.Point(228, 110);
        Mem5.Name = "Mem5";
        Mem5.Size = new System.Drawing.Size(36, 13);
        Mem5.TabIndex = 23;
        Mem5.Text = "Mem5";
        CumulB.AutoSize = true;
        CumulB.Location = new System.Drawing.Point(109, 113);
        CumulB.Name = "CumulB";
        CumulB.Size = new System.Drawing.Size(43, 13);
        CumulB.TabIndex = 23;
        CumulB.Text = "CumulB";
        CumulA.AutoSize = true;
        CumulA.Location = new System.Drawing.Point(109, 87);
        CumulA.Name = "CumulA";
        CumulA.Size = new System.Drawing.Size(43, 13);
        CumulA.TabIndex = 23;
        CumulA.Text = "CumulA";
        CumulZ.AutoSize = true;
        CumulZ.Location = new System.Drawing.Point(109, 64);
        CumulZ.Name = "CumulZ";
        CumulZ.Size = new System.Drawing.Size(43, 13);
        CumulZ.TabIndex = 23;
        CumulZ.Text = "CumulZ";
        CumulY.AutoSize = true;
        CumulY.Location = new System.Drawing.Point(109, 35);
        CumulY.Name = "CumulY";
        CumulY.Size = new System.Drawing.Size(43, 13);
        CumulY.TabIndex = 23;
        CumulY.Text = "CumulY";
        CumulX.AutoSize = true;
        CumulX.Location = new System.Drawing.Point(109, 6);
        CumulX.Name = "CumulX";
        CumulX.Size = new System.Drawing.Size(43, 13);
        CumulX.TabIndex = 22;
        CumulX.Text = "CumulX";
        buttonPosActuelle.Location = new System.Drawing.Point(119, 136);
        buttonPosActuelle.Name = "buttonPosActuelle";
        buttonPosActuelle.Size = new System.Drawing.Size(71, 20);
        buttonPosActuelle.TabIndex = 21;
        buttonPosActuelle.Text = "Pos. Actu.";
        buttonPosActuelle.UseVisualStyleBackColor = true;
        buttonPosActuelle.Click += new System.EventHandler(buttonPosActuelle_Click);
        label5.AutoSize = true;
        label5.Location = new System.Drawing.Point(205, 65);
        label5.Name = "label5";
        label5.Size = new System.Drawing.Size(85, 13);
        label5.TabIndex = 20;
        label5.Text = "Communication :";
        comboBox1.FormattingEnabled = true;
        comboBox1.Items.AddRange(new object[3] { "Normal", "Compressé", "Vecteur" });
        comboBox1.Location = new System.Drawing.Point(294, 61);
        comboBox1.Name = "comboBox1";
        comboBox1.Size = new System.Drawing.Size(80, 21);
        comboBox1.TabIndex = 19;
        comboBox1.SelectedIndexChanged += new System.EventHandler(comboBox1_SelectedIndexChanged);
        label3.AutoSize = true;
        label3.Location = new System.Drawing.Point(6, 117);
        label3.Name = "label3";
        label3.Size = new System.Drawing.Size(14, 13);
        label3.TabIndex = 18;
        label3.Text = "B";
        label1.AutoSize = true;
        label1.Location = new System.Drawing.Point(6, 91);
        label1.Name = "label1";
        label1.Size = new System.Drawing.Size(14, 13);
        label1.TabIndex = 17;
        label1.Text = "A";
        textBoxB.Location = new System.Drawing.Point(26, 110);
        textBoxB.Name = "textBoxB";
        textBoxB.Size = new System.Drawing.Size(77, 20);
        textBoxB.TabIndex = 16;
        textBoxB.TextAlign = HorizontalAlignment.Right;
        textBoxA.Location = new System.Drawing.Point(26, 84);
        textBoxA.Name = "textBoxA";
        textBoxA.Size = new System.Drawing.Size(77, 20);
        textBoxA.TabIndex = 15;
        textBoxA.TextAlign = HorizontalAlignment.Right;
        tabPageInformations.Controls.Add(labelBoardInformations);
        tabPageInformations.Location = new System.Drawing.Point(4, 22);
        tabPageInformations.Name = "tabPageInformations";
        tabPageInformations.Padding = new System.Windows.Forms.Padding(3);
        tabPageInformations.Size = new System.Drawing.Size(457, 197);
        tabPageInformations.TabIndex = 1;
        tabPageInformations.Text = "Informations";
        tabPageInformations.UseVisualStyleBackColor = true;
        labelBoardInformations.AutoSize = true;
        labelBoardInformations.Location = new System.Drawing.Point(38, 27);
        labelBoardInformations.Name = "labelBoardInformations";
        labelBoardInformations.Size = new System.Drawing.Size(164, 13);
        labelBoardInformations.TabIndex = 0;
        labelBoardInformations.Text = "Informations not available (offline)";
        base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
        base.AutoScaleMode = AutoScaleMode.Font;
        base.ClientSize = new System.Drawing.Size(489, 244);
        base.Controls.Add(tabControl);
        base.Name = "XYZDemoDialog";
        Text = "InterpCNC Status / Setting";
        base.TopMost = true;
        base.VisibleChanged += new System.EventHandler(XYZDemoDialog_VisibleChanged);
        base.FormClosing += new FormClosingEventHandler(XYZDemoDialog_FormClosing);
        tabControl.ResumeLayout(false);
        tabPageStatus.ResumeLayout(false);
        tabPageStatus.PerformLayout();
        tabPageInformations.ResumeLayout(false);
        tabPageInformations.PerformLayout();
        base.ResumeLayout(false);
    }

    /// <summary>
    /// Cancelling the close and hiding keeps this instance alive for reuse; the timer still fires,
    /// but its tick does nothing while the form is hidden.
    /// </summary>
    private void XYZDemoDialog_FormClosing(object sender, FormClosingEventArgs e)
    {
        e.Cancel = true;
        base.Visible = false;
    }

    private unsafe void timer1_Tick(object sender, EventArgs e)
    {
        if (base.Visible && Module1.ICNC2 != null)
        {
            // While the int at offset 24 is zero, no control is refreshed on either tab.
            if (*(int*)((nint)Module1.ICNC2 + 24) == 0)
            {
            }
            else if (tabControl.SelectedIndex == 0)
            {
                // The five positions are consecutive ints at offsets 68 to 84, four bytes apart;
                // "D1" prints a plain integer with at least one digit.
                int positionX = *(int*)((nint)Module1.ICNC2 + 68);
                textBoxX.Text = positionX.ToString("D1");
                int positionY = *(int*)((nint)Module1.ICNC2 + 72);
                textBoxY.Text = positionY.ToString("D1");
                int positionZ = *(int*)((nint)Module1.ICNC2 + 76);
                textBoxZ.Text = positionZ.ToString("D1");
                int positionA = *(int*)((nint)Module1.ICNC2 + 80);
                textBoxA.Text = positionA.ToString("D1");
                int positionB = *(int*)((nint)Module1.ICNC2 + 84);
                textBoxB.Text = positionB.ToString("D1");
                // Reading the value as uint makes "X8" print exactly eight hex digits, for example
                // -1 shows as FFFFFFFF.
                uint state = (uint)(*(int*)((nint)Module1.ICNC2 + 32));
                textBoxState.Text = state.ToString("X8");
                int cumulX = *(int*)((nint)Module1.ICNC2 + 140);
                CumulX.Text = cumulX.ToString("D1");
                int cumulY = *(int*)((nint)Module1.ICNC2 + 144);
                CumulY.Text = cumulY.ToString("D1");
                int cumulZ = *(int*)((nint)Module1.ICNC2 + 148);
                CumulZ.Text = cumulZ.ToString("D1");
                int cumulA = *(int*)((nint)Module1.ICNC2 + 152);
                CumulA.Text = cumulA.ToString("D1");
                int cumulB = *(int*)((nint)Module1.ICNC2 + 156);
                CumulB.Text = cumulB.ToString("D1");
                // Offset 112 holds an 8-byte double, shown in "G" format with " mm" appended.
                double probePosition = *(double*)((nint)Module1.ICNC2 + 112);
                ProbePosition.Text = probePosition.ToString("G") + " mm";
                uint memory2 = (uint)(*(int*)((nint)Module1.ICNC2 + 120));
                textBoxMEM2.Text = memory2.ToString("D1");
                // The bar's Maximum is 8192, and Value must stay within 0..8192 or the assignment
                // throws, so the fill is held within them. Example: 8192 at offset 160 minus 1000
                // at offset 36 gives 7192.
                progressBarBufferLevel.Value = Math.Min(Math.Max(*(int*)((nint)Module1.ICNC2 + 160) - *(int*)((nint)Module1.ICNC2 + 36), progressBarBufferLevel.Minimum), progressBarBufferLevel.Maximum);
            }
            else if (tabControl.SelectedIndex == 1 && !InformationsAvailable)
            {
                // This branch runs only while the Informations tab is selected and the flag is
                // false, so the text is built once per instance.
                uint bufferSize = (uint)(*(int*)((nint)Module1.ICNC2 + 160));
                uint analogOutputResolution = (uint)(*(int*)((nint)Module1.ICNC2 + 200));
                uint analogOutputs = (uint)(*(int*)((nint)Module1.ICNC2 + 188));
                uint analogInputResolution = (uint)(*(int*)((nint)Module1.ICNC2 + 204));
                uint analogInputs = (uint)(*(int*)((nint)Module1.ICNC2 + 184));
                uint digitalOutputs = (uint)(*(int*)((nint)Module1.ICNC2 + 192));
                uint digitalInputs = (uint)(*(int*)((nint)Module1.ICNC2 + 192));
                uint firmwareMinor = (uint)(*(int*)((nint)Module1.ICNC2 + 168));
                uint firmwareMajor = (uint)(*(int*)((nint)Module1.ICNC2 + 164));
                uint boardVersion = (uint)(*(int*)((nint)Module1.ICNC2 + 180));
                labelBoardInformations.Text = "Board version          : " + boardVersion.ToString("D1") + "\r\n" + "Firmware Version       : " + firmwareMajor.ToString("D1") + "." + firmwareMinor.ToString("D1") + "\r\n" + "Digital Inputs number  : " + digitalInputs.ToString("D1") + "\r\n" + "Digital Outputs number : " + digitalOutputs.ToString("D1") + "\r\n" + "Analog inputs number   : " + analogInputs.ToString("D1") + " (" + analogInputResolution.ToString("D1") + " bits resolution)\r\n" + "Analog outputs number  : " + analogOutputs.ToString("D1") + " (" + analogOutputResolution.ToString("D1") + " bits resolution)\r\n" + "Buffer size            : " + bufferSize.ToString("D1") + "\r\n";
                InformationsAvailable = true;
            }
        }
    }

    private unsafe void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (Visible && Module1.ICNC2 != null)
        {
            // Combo index 0, 1 or 2 (Normal, Compressé, Vecteur) becomes mode 1, 2 or 3; no
            // selection (-1) gives 0.
            int newMode = comboBox1.SelectedIndex + 1;
            int currentMode = *(int*)((nint)Module1.ICNC2 + 56);
            // The new mode is written only when the stored mode is already in 1..3, but offset 60
            // is zeroed in every case.
            if (currentMode > 0 && currentMode <= 3)
            {
                *(int*)((nint)Module1.ICNC2 + 56) = newMode;
            }
            *(int*)((nint)Module1.ICNC2 + 60) = 0;
        }
    }

    private unsafe void buttonPosActuelle_Click(object sender, EventArgs e)
    {
        // Copying each position into its cumulative slot (68→140 through 84→156) makes the Cumul
        // labels equal the positions on the next tick. This handler does not check Visible.
        if (Module1.ICNC2 != null)
        {
            *(int*)((nint)Module1.ICNC2 + 140) = *(int*)((nint)Module1.ICNC2 + 68);
            *(int*)((nint)Module1.ICNC2 + 144) = *(int*)((nint)Module1.ICNC2 + 72);
            *(int*)((nint)Module1.ICNC2 + 148) = *(int*)((nint)Module1.ICNC2 + 76);
            *(int*)((nint)Module1.ICNC2 + 152) = *(int*)((nint)Module1.ICNC2 + 80);
            *(int*)((nint)Module1.ICNC2 + 156) = *(int*)((nint)Module1.ICNC2 + 84);
            // The X, Y and Z positions are passed with 5, 6 and 7, the same numbers button1_Click
            // reads back through Module1.mu.
            Module1.mv(Module1.ICNC2, 5, *(int*)((nint)Module1.ICNC2 + 68));
            Module1.mv(Module1.ICNC2, 6, *(int*)((nint)Module1.ICNC2 + 72));
            Module1.mv(Module1.ICNC2, 7, *(int*)((nint)Module1.ICNC2 + 76));
        }
    }

    private unsafe void button1_Click(object sender, EventArgs e)
    {
        // Uses indices 5, 6 and 7, matching those passed to Module1.mv in buttonPosActuelle_Click.
        int memory5 = Module1.mu(Module1.ICNC2, 5);
        Mem5.Text = memory5.ToString("D1");
        int memory6 = Module1.mu(Module1.ICNC2, 6);
        Mem6.Text = memory6.ToString("D1");
        int memory7 = Module1.mu(Module1.ICNC2, 7);
        Mem7.Text = memory7.ToString("D1");
    }

    private unsafe void XYZDemoDialog_VisibleChanged(object sender, EventArgs e)
    {
        if (Visible && Module1.ICNC2 != null)
        {
            // Stored mode 1..3 maps back to index 0..2. When this changes the index, it raises
            // comboBox1_SelectedIndexChanged, which writes the mode back and zeroes offset 60. A
            // stored value outside 0..3 makes this assignment throw ArgumentOutOfRangeException.
            comboBox1.SelectedIndex = *(int*)((nint)Module1.ICNC2 + 56) - 1;
        }
    }

    private void textBoxState_TextChanged(object sender, EventArgs e)
    {
    }

    private void ProbePosition_TextChanged(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// With disposing true, the container (and the timer in it) is disposed first. The finally
    /// block still runs base.Dispose(true) if that throws, and the return skips the
    /// base.Dispose(false) call below.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            try
            {
                DisposeComponents();
                return;
            }
            finally
            {
                base.Dispose(true);
            }
        }
        base.Dispose(false);
    }
}

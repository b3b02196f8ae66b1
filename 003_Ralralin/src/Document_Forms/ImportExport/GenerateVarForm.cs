/*
 * Lets the user pick which variables to build from one document's data (3D markers, the 2D markers
 * of one camera, analog channels and force plates) and adds them to that document. Each option box
 * copies its state into a static flag, and the boxes are seeded from those flags, so the choices
 * carry over to the next instance of the form. RegisterDoc and DocChangeHandler call
 * UpdateControls1, which enables a group only when the document holds its kind of data. The
 * Generate button runs ProcessData: it fills a fresh CVarArray through four ProcessVarArray steps,
 * each gated by its flag and its group's enabled state. ProcessVariables then registers the
 * results, replacing same-named variables, and can recolour them along the hue. A document must be
 * registered before Generate is pressed, since every step reads thisDoc.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Ralralin.DocClasses;
using Ralralin.DocClasses.Variable_Classes;
using IxlaLix;
using Ralralin.Utility_classes;
using System.Xml;

namespace Ralralin.Document_Forms.ImportExport
{
    /// <summary>
    /// Form bound to one document through RegisterDoc, which the base DocDependantForm also uses to
    /// deliver document changes to DocChangeHandler.
    /// </summary>
    public class GenerateVarForm : DocDependantForm
    {
        /// <summary>
        /// Array built by the last ProcessData call; each press of Generate replaces it with a new
        /// one tied to thisDoc.
        /// </summary>
        private CVarArray varArray;

        private docChangeDlg docChangeDialog;

        private int intSetting1;

        private int intSetting2;

        private int intSetting3;

        private int intSetting4;

        /// <summary>
        /// Container created first in InitializeComponent and disposed in Dispose when disposing is
        /// true.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private CheckBox checkBox1;

        private CheckBox checkBox2;

        /// <summary>
        /// Shows the count of the last batch passed to ProcessVariables, for example "12 variables
        /// generated".
        /// </summary>
        private Label label1;

        private Label label2;

        private CheckBox checkBox3;

        private CheckBox checkBox4;

        private Label label3;

        private NumericUpDown numericUpDown1;

        private Label label4;

        private NumericUpDown numericUpDown2;

        private CheckBox checkBox5;

        private CheckBox checkBox6;

        /// <summary>
        /// Enabled by UpdateControls1 only when the document has 3D data and at least one marker
        /// defined; ProcessVarArray1 checks this as well as the Generate box.
        /// </summary>
        private GroupBox groupBox1;

        private Label label5;

        private ComboBox comboBox1;

        /// <summary>
        /// Base colour given to every generator through VarGenParam, and the starting hue when
        /// checkBox18 asks for colours spread along the hue.
        /// </summary>
        private ColorSelector colorSelector1;

        private Label label6;

        private Label label7;

        private Label label8;

        private NumericUpDown numericUpDown3;

        private NumericUpDown numericUpDown4;

        /// <summary>
        /// Wired in InitializeComponent to ProcessData, so each click adds or replaces variables in
        /// the document again.
        /// </summary>
        private Button button1;

        private SaveFileDialog saveFileDialog1;

        /// <summary>
        /// Wired to EndDialog, which closes the form.
        /// </summary>
        private Button button2;

        /// <summary>
        /// Enabled by UpdateControls1 only for documents with 2D data and at least one marker
        /// defined; it gates ProcessVarArray2.
        /// </summary>
        private GroupBox groupBox2;

        private CheckBox checkBox7;

        private ColorSelector colorSelector2;

        private Label label9;

        /// <summary>
        /// Camera number passed to GenerateMrk2DVariables; InitializeComponent limits it to 1
        /// through 16 and starts it at 1.
        /// </summary>
        private NumericUpDown numericUpDown5;

        private Label label10;

        private NumericUpDown numericUpDown6;

        private Label label11;

        private Label label12;

        private Button button3;

        private Button button4;

        private Button button5;

        /// <summary>
        /// Enabled only when the document has at least one analog channel; it gates
        /// ProcessVarArray3.
        /// </summary>
        private GroupBox groupBox3;

        /// <summary>
        /// Filled by UpdateControls1 with the document's channel count, for example "8 channels".
        /// </summary>
        private Label label13;

        /// <summary>
        /// Enabled only when the document has at least one force plate; it gates ProcessVarArray4.
        /// </summary>
        private GroupBox groupBox4;

        private Label label14;

        private CheckBox checkBox8;

        private CheckBox checkBox9;

        private CheckBox checkBox10;

        private CheckBox checkBox11;

        private CheckBox checkBox12;

        private CheckBox checkBox13;

        private CheckBox checkBox14;

        private Label label15;

        private CheckBox checkBox15;

        private Label label16;

        private CheckBox checkBox16;

        private Label label17;

        private CheckBox checkBox17;

        private NumericUpDown numericUpDown7;

        private Label label18;

        private NumericUpDown numericUpDown8;

        private Label label19;

        private ColorSelector colorSelector3;

        private Button button6;

        private Label label20;

        private Label label21;

        private NumericUpDown numericUpDown9;

        private Label label22;

        private NumericUpDown numericUpDown10;

        private Label label23;

        private CheckBox checkBox18;

        private GroupBox groupBox5;

        private Label label24;

        private Label label25;

        private NumericUpDown numericUpDown11;

        private Label label26;

        private NumericUpDown numericUpDown12;

        private Label label27;

        private CheckBox checkBox19;

        private CheckBox checkBox20;

        private CheckBox checkBox21;

        private GroupBox groupBox6;

        private Panel panel1;

        private CheckBox checkBox22;

        private CheckBox checkBox23;

        private CheckBox checkBox24;

        private CheckBox checkBox25;

        private CheckBox checkBox26;

        public static string XmlSettingsCategoryName
        {
            get
            {
                return null;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public GenerateVarForm()
        {
            // The boxes built here take their initial state from the static setting flags, so a
            // new form shows the choices left by the last one.
            InitializeComponent();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void LoadSettings(System.Xml.XmlReader reader)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void SaveSettings(System.Xml.XmlWriter writer)
        {
        }

        /// <summary>
        /// Binds the form to aDoc, names the window after the document, and sets which option
        /// groups are usable for its data.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void RegisterDoc(CDocument aDoc)
        {
            base.RegisterDoc(aDoc);
            // With a document named "Walk1" the title becomes "Generate variables of Walk1".
            Text = "Generate variables of " + aDoc.Name;
            // UpdateControls1 reads thisDoc, so it runs after the base registration and not
            // before.
            UpdateControls1();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnChannelSelectionChanged(object a, System.EventArgs b)
        {
        }

        /// <summary>
        /// Force-plate Generate box; ProcessVarArray4 generates nothing unless this flag and
        /// groupBox4's enabled state are both true.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnOptionChanged11(object a, System.EventArgs b)
        {
            settingFlag3 = checkBox11.Checked;
        }

        /// <summary>
        /// Force choice: bit 1 of the first mask that ProcessVarArray4 builds with Flags.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnOptionChanged12(object a, System.EventArgs b)
        {
            settingFlag14 = checkBox12.Checked;
        }

        /// <summary>
        /// Moment choice: bit 2 of that first force-plate mask.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnOptionChanged13(object a, System.EventArgs b)
        {
            settingFlag15 = checkBox13.Checked;
        }

        /// <summary>
        /// Centre-of-pressure choice: bit 4 of that first force-plate mask.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnOptionChanged14(object a, System.EventArgs b)
        {
            settingFlag16 = checkBox14.Checked;
        }

        /// <summary>
        /// Force-plate X axis: bit 1 of the second mask in ProcessVarArray4.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnOptionChanged15(object a, System.EventArgs b)
        {
            settingFlag17 = checkBox15.Checked;
        }

        /// <summary>
        /// Force-plate Y axis: bit 2 of that second mask.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnOptionChanged16(object a, System.EventArgs b)
        {
            settingFlag18 = checkBox16.Checked;
        }

        /// <summary>
        /// Force-plate Z axis: bit 4 of that second mask.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnOptionChanged17(object a, System.EventArgs b)
        {
            settingFlag19 = checkBox17.Checked;
        }

        /// <summary>
        /// Read by ProcessData as the c argument of ProcessVariables, which decides whether the
        /// whole batch is recoloured along the hue.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnOptionChanged18(object a, System.EventArgs b)
        {
            settingFlag20 = checkBox18.Checked;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnOptionChanged19(object a, System.EventArgs b)
        {
        }

    /// <summary>
    /// The settings are static, so every instance of the form shares them for the life of the
    /// process; InitializeComponent seeds each box from its flag, and each OnOptionChanged handler
    /// writes the box back. This one is the 3D-marker Generate choice and starts true.
    /// </summary>
    private static bool settingFlag1 = true;

    private static bool settingFlag2;

    private static bool settingFlag3;

    private static bool settingFlag4;

    private static bool settingFlag5;

    private static bool settingFlag6;

    private static bool settingFlag7;

    private static bool settingFlag8;

    private static bool settingFlag9;

    /// <summary>
    /// Position choice, on by default; bit 1 of the derivative mask shared by the 3D and 2D marker
    /// steps.
    /// </summary>
    private static bool settingFlag10 = true;

    private static bool settingFlag11;

    private static bool settingFlag12;

    private static bool settingFlag13 = true;

    private static bool settingFlag14 = true;

    private static bool settingFlag15;

    private static bool settingFlag16;

    private static bool settingFlag17 = true;

    private static bool settingFlag18 = true;

    private static bool settingFlag19 = true;

    /// <summary>
    /// Spread-along-the-hue choice, off by default, so generated variables keep colorSelector1's
    /// colour unless the user asks.
    /// </summary>
    private static bool settingFlag20;

    private static bool settingFlag21;

    private static bool settingFlag22;

    private static int settingValue;

    /// <summary>
    /// X axis for markers, on by default; settingFlag23, 24 and 25 form bits 1, 2 and 4 of the axis
    /// mask used by both marker steps.
    /// </summary>
    private static bool settingFlag23 = true;

    private static bool settingFlag24 = true;

    private static bool settingFlag25 = true;

    private bool flag1;

    private bool flag2;

    private bool flag3;

    private bool flag4;

    private bool flag5;

    private bool flag6;

        /// <summary>
        /// Called by the base form when the document changes; the base handling runs first, then
        /// the groups are re-enabled against the document's current data.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void DocChangeHandler(kDocChgReasons reason, object info)
        {
            base.DocChangeHandler(reason, info);
            // UpdateControls1 dereferences thisDoc, so it is skipped while no document is
            // registered.
            if (thisDoc != null)
                UpdateControls1();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnDocChangeDialogEvent(object a, System.EventArgs b)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnResetEditBoxes(object a, System.EventArgs b)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UpdateControls1()
        {
            // Each kind of variable is offered when the document holds its data.
            groupBox1.Enabled = thisDoc.Data3DPresent && thisDoc.MarkersDef.Count > 0;
            // 2D markers need both 2D data and defined markers, like the 3D group above.
            groupBox2.Enabled = thisDoc.Data2DPresent && thisDoc.MarkersDef.Count > 0;
            // With no channels the group is disabled and ProcessVarArray3 adds nothing, even if
            // its box is checked.
            groupBox3.Enabled = thisDoc.ChanelTab.Count > 0;
            groupBox4.Enabled = thisDoc.ForcePlates.Count > 0;
            // Shows the count even when it is zero, for example "0 channels", while the group is
            // disabled.
            label13.Text = thisDoc.ChanelTab.Count + " channels";
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UpdateEnergyControls()
        {
        }

        /// <summary>
        /// 3D-marker Generate box; ProcessVarArray1 also requires groupBox1 to be enabled.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnOptionChanged1(object a, System.EventArgs b)
        {
            settingFlag1 = checkBox1.Checked;
        }

        /// <summary>
        /// X axis box; the flag feeds bit 1 of the axis mask used by both ProcessVarArray1 and
        /// ProcessVarArray2, so the 2D group has no axis boxes of its own.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnOptionChanged2(object a, System.EventArgs b)
        {
            settingFlag23 = checkBox2.Checked;
        }

        /// <summary>
        /// Y axis box; bit 2 of the marker axis mask.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnOptionChanged3(object a, System.EventArgs b)
        {
            settingFlag24 = checkBox3.Checked;
        }

        /// <summary>
        /// Z axis box; bit 4 of the marker axis mask.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnOptionChanged4(object a, System.EventArgs b)
        {
            settingFlag25 = checkBox4.Checked;
        }

        /// <summary>
        /// Position box; bit 1 of the derivative mask for both marker steps.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnOptionChanged5(object a, System.EventArgs b)
        {
            settingFlag10 = checkBox5.Checked;
        }

        /// <summary>
        /// Velocity box; bit 2 of the derivative mask.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnOptionChanged6(object a, System.EventArgs b)
        {
            settingFlag11 = checkBox6.Checked;
        }

        /// <summary>
        /// 2D-marker Generate box; ProcessVarArray2 requires it and groupBox2 to be enabled.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnOptionChanged7(object a, System.EventArgs b)
        {
            settingFlag7 = checkBox7.Checked;
        }

        /// <summary>
        /// Acceleration box; bit 4 of the derivative mask, read from settingFlag12.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnOptionChanged8(object a, System.EventArgs b)
        {
            settingFlag12 = checkBox8.Checked;
        }

        /// <summary>
        /// Marker-colour box; passed as the last argument of both marker generators.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnOptionChanged9(object a, System.EventArgs b)
        {
            settingFlag9 = checkBox9.Checked;
        }

        /// <summary>
        /// Analog Generate box; it writes settingFlag2, which ProcessVarArray3 reads.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnOptionChanged10(object a, System.EventArgs b)
        {
            settingFlag2 = checkBox10.Checked;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnOptionChanged20(object a, System.EventArgs b)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnOptionChanged21(object a, System.EventArgs b)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnOptionChanged22(object a, System.EventArgs b)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnOptionChanged23(object a, System.EventArgs b)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnOptionChanged24(object a, System.EventArgs b)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnOptionChanged25(object a, System.EventArgs b)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnOptionChanged26(object a, System.EventArgs b)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnOptionChanged27(object a, System.EventArgs b)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UpdateControls2()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UpdateControls3()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UpdateControls4()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UpdateControls5()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UpdateControls6()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnOptionChanged28(object a, System.EventArgs b)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string GetMinChannelLength()
        {
            return default(string);
        }

        /// <summary>
        /// Registers the batch in list order. When c is true the whole list is recoloured first, so
        /// list position sets each hue. When b is false each variable is given a free name before
        /// registration. UpdateVariablesChange is called once at the end rather than per variable.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ProcessVariables(List<CVariable> a, bool b = false, bool c = false)
        {
            // b: a variable replaces the document's one of its name (else it takes a free name);
            // c: the colours are spread along the hue from the colour chosen.
            if (c)
                SetVariableColors(a, ColorHelper.ToHSV(colorSelector1.Color));
            // Each variable is registered before InitVar runs, so it is already part of the
            // document when it initialises.
            foreach (CVariable v in a)
            {
                if (!b)
                    thisDoc.Variables.ValidVarName(v);
                thisDoc.RegisterOrReplaceVariable(v);
                v.InitVar();
            }
            // An empty batch still updates the label, to "0 variables generated", and still
            // notifies the document.
            label1.Text = a.Count + " variables generated";
            // One notification for the whole batch, after every variable is registered and
            // initialised.
            thisDoc.UpdateVariablesChange();
        }

        /// <summary>
        /// Handler of the Generate button; it runs the four generation steps in a fixed order and
        /// hands the result to ProcessVariables.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ProcessData()
        {
            // The variables of the options chosen (of the kinds the document holds), with the colour chosen.
            varArray = new CVarArray(thisDoc);
            // The steps run in the order 3D markers, 2D markers, analog channels, force plates,
            // and the list keeps that order, so when hues are spread the 3D markers take the hues
            // nearest the chosen colour.
            ProcessVarArray1(varArray);
            ProcessVarArray2(varArray);
            ProcessVarArray3(varArray);
            ProcessVarArray4(varArray);
            // b is true, so each new variable replaces any same-named variable already in the
            // document instead of being renamed; settingFlag20 decides the recolouring.
            ProcessVariables(new List<CVariable>(varArray), true, settingFlag20);
        }

        /// <summary>
        /// The VarGenConst bits 1, 2 and 4 of the three options chosen.
        /// </summary>
        private static int Flags(bool bit1, bool bit2, bool bit4)
        {
            // For example Flags(true, false, true) gives 1 | 0 | 4 = 5, and all false gives 0.
            return (bit1 ? 1 : 0) | (bit2 ? 2 : 0) | (bit4 ? 4 : 0);
        }

        /// <summary>
        /// The 3D markers' coordinates and derivatives.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ProcessVarArray1(CVarArray a)
        {
            // The first mask holds the axes (X, Y, Z from settingFlag23 to 25) and the second the
            // derivatives (Position, Velocity, Acceleration from settingFlag10 to 12); with the
            // defaults both are 1 | 2 | 4 = 7 and 1 | 0 | 0 = 1.
            if (settingFlag1 && groupBox1.Enabled)
                a.GenerateMrkVariables(thisDoc, Flags(settingFlag23, settingFlag24, settingFlag25), Flags(settingFlag10, settingFlag11, settingFlag12), VarGenConst.order_XYZ, new VarGenParam(0, 0, colorSelector1.Color), settingFlag9);
        }

        /// <summary>
        /// The 2D markers of the camera chosen, with the axes and derivatives of the 3D ones.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ProcessVarArray2(CVarArray a)
        {
            // The camera number comes from numericUpDown5, whose decimal Value is cast to int; the
            // axis and derivative masks are the same ones the 3D step uses.
            if (settingFlag7 && groupBox2.Enabled)
                a.GenerateMrk2DVariables(thisDoc, (int)numericUpDown5.Value, Flags(settingFlag23, settingFlag24, settingFlag25), Flags(settingFlag10, settingFlag11, settingFlag12), VarGenConst.order_XYZ, new VarGenParam(0, 0, colorSelector1.Color), settingFlag9);
        }

        /// <summary>
        /// Gives the i-th variable the colour b plus an offset of i * c / (Count - 1), cast to int,
        /// so the first takes b's hue and the last takes b's hue plus c. With 4 variables and c =
        /// 120 the offsets are 0, 40, 80 and 120. With 8 they are 0, 17, 34, 51 and so on, because
        /// the cast drops the fraction. Math.Max keeps a single variable from dividing by zero; it
        /// gets offset 0.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SetVariableColors(List<CVariable> a, ColorHelper.HSVColor b, float c = 120f)
        {
            // The hues go from b's over c degrees.
            for (int i = 0; i < a.Count; i++)
                a[i].Color = (b + (int)(i * c / Math.Max(1, a.Count - 1))).Color;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ProcessVarArray3(CVarArray a)
        {
            // The analog channels.
            if (settingFlag2 && groupBox3.Enabled)
                a.GenerateADVariables(thisDoc, new VarGenParam(0, 0, colorSelector1.Color));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UpdateControls7()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ProcessVarArray4(CVarArray a)
        {
            // The force plates' forces, moments or centres of pressure, on the axes chosen.
            if (settingFlag3 && groupBox4.Enabled)
                a.GenerateFPVariables(thisDoc, Flags(settingFlag14, settingFlag15, settingFlag16), Flags(settingFlag17, settingFlag18, settingFlag19), new VarGenParam(0, 0, colorSelector1.Color));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UpdateControls8()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UpdateControls9()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UpdateControls10()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnOptionChanged29(object a, System.EventArgs b)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnOptionChanged30(object a, System.EventArgs b)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UpdateControls11()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnOptionChanged31(object a, System.EventArgs b)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnOptionChanged32(object a, System.EventArgs b)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UpdateControls12()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnOptionChanged33(object a, System.EventArgs b)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnOptionChanged34(object a, System.EventArgs b)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UpdateControls13()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UpdateControls14()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnOptionChanged35(object a, System.EventArgs b)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnOptionChanged36(object a, System.EventArgs b)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UpdateControls15()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UpdateControls16()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnOptionChanged37(object a, System.EventArgs b)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnOptionChanged38(object a, System.EventArgs b)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UpdateControls17()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UpdateControls18()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnSaveDocSettings(object a, System.EventArgs b)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnOptionChanged39(object a, System.EventArgs b)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void DoOnClosing()
        {
        }

        /// <summary>
        /// Closes the form; the Close button's click calls it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void EndDialog()
        {
            Close();
        }

        /// <summary>
        /// Standard dispose pattern: owned components are released only on an explicit dispose,
        /// then the base form disposes its own resources.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                components?.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls in code. The local Box helper sets Checked in the initializer before
        /// it attaches the handler, so building the form never writes back to the static flags. The
        /// handler fires only on later user changes. Group places each group at x = 8 with a width
        /// of 420, stacked by the y values given. The colour, spread box, buttons and count label
        /// sit on the form itself, below the four groups.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            // Each option box shows its kept option and keeps what it is set to.
            CheckBox Box(ref CheckBox box, string name, string text, bool check, EventHandler changed, Control parent, int x, int y)
            {
                box = new CheckBox { Name = name, Text = text, Checked = check, AutoSize = true, Location = new System.Drawing.Point(x, y) };
                box.CheckedChanged += changed;
                parent.Controls.Add(box);
                return box;
            }
            GroupBox Group(ref GroupBox group, string text, int y, int height)
            {
                group = new GroupBox { Text = text, Location = new System.Drawing.Point(8, y), Size = new System.Drawing.Size(420, height) };
                Controls.Add(group);
                return group;
            }
            Group(ref groupBox1, "3D markers", 8, 100);
            Box(ref checkBox1, "checkBox1", "Generate", settingFlag1, OnOptionChanged1, groupBox1, 8, 20);
            Box(ref checkBox2, "checkBox2", "X", settingFlag23, OnOptionChanged2, groupBox1, 120, 20);
            Box(ref checkBox3, "checkBox3", "Y", settingFlag24, OnOptionChanged3, groupBox1, 180, 20);
            Box(ref checkBox4, "checkBox4", "Z", settingFlag25, OnOptionChanged4, groupBox1, 240, 20);
            Box(ref checkBox5, "checkBox5", "Position", settingFlag10, OnOptionChanged5, groupBox1, 120, 45);
            Box(ref checkBox6, "checkBox6", "Velocity", settingFlag11, OnOptionChanged6, groupBox1, 210, 45);
            Box(ref checkBox8, "checkBox8", "Acceleration", settingFlag12, OnOptionChanged8, groupBox1, 300, 45);
            Box(ref checkBox9, "checkBox9", "Colours of the markers", settingFlag9, OnOptionChanged9, groupBox1, 120, 70);
            Group(ref groupBox2, "2D markers (axes and derivatives as above)", 112, 50);
            Box(ref checkBox7, "checkBox7", "Generate", settingFlag7, OnOptionChanged7, groupBox2, 8, 20);
            label9 = new Label { Text = "Camera", AutoSize = true, Location = new System.Drawing.Point(120, 22) };
            numericUpDown5 = new NumericUpDown { Name = "numericUpDown5", Minimum = 1, Maximum = 16, Value = 1, Location = new System.Drawing.Point(180, 19), Width = 50 };
            groupBox2.Controls.AddRange(new Control[] { label9, numericUpDown5 });
            Group(ref groupBox3, "Analog channels", 166, 50);
            Box(ref checkBox10, "checkBox10", "Generate", settingFlag2, OnOptionChanged10, groupBox3, 8, 20);
            label13 = new Label { Name = "label13", AutoSize = true, Location = new System.Drawing.Point(120, 22) };
            groupBox3.Controls.Add(label13);
            Group(ref groupBox4, "Force plates", 220, 75);
            Box(ref checkBox11, "checkBox11", "Generate", settingFlag3, OnOptionChanged11, groupBox4, 8, 20);
            Box(ref checkBox12, "checkBox12", "Force", settingFlag14, OnOptionChanged12, groupBox4, 120, 20);
            Box(ref checkBox13, "checkBox13", "Moment", settingFlag15, OnOptionChanged13, groupBox4, 200, 20);
            Box(ref checkBox14, "checkBox14", "Centre of pressure", settingFlag16, OnOptionChanged14, groupBox4, 280, 20);
            Box(ref checkBox15, "checkBox15", "X", settingFlag17, OnOptionChanged15, groupBox4, 120, 45);
            Box(ref checkBox16, "checkBox16", "Y", settingFlag18, OnOptionChanged16, groupBox4, 180, 45);
            Box(ref checkBox17, "checkBox17", "Z", settingFlag19, OnOptionChanged17, groupBox4, 240, 45);
            label5 = new Label { Text = "Colour", AutoSize = true, Location = new System.Drawing.Point(16, 306) };
            colorSelector1 = new ColorSelector { Name = "colorSelector1", Location = new System.Drawing.Point(70, 302), Width = 120, Color = System.Drawing.Color.Blue };
            Box(ref checkBox18, "checkBox18", "Spread along the hue", settingFlag20, OnOptionChanged18, this, 200, 304);
            button1 = new Button { Name = "button1", Text = "Generate", Location = new System.Drawing.Point(256, 336) };
            button1.Click += (s, e) => ProcessData();
            button2 = new Button { Name = "button2", Text = "Close", Location = new System.Drawing.Point(344, 336) };
            button2.Click += (s, e) => EndDialog();
            label1 = new Label { Name = "label1", AutoSize = true, Location = new System.Drawing.Point(16, 340) };
            Controls.AddRange(new Control[] { label5, colorSelector1, button1, button2, label1 });
            ClientSize = new System.Drawing.Size(436, 370);
            Name = "GenerateVarForm";
            Text = "Generate variables";
        }
    }
}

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
    /// Dialog that builds computed variables from a document's channels. Its options are held in
    /// static fields, so they are shared by every instance and outlive any one dialog.
    /// </summary>
    public class GenerateVarForm : DocDependantForm
    {
        private CVarArray varArray;

        private docChangeDlg docChangeDialog;

        private int intSetting1;

        private int intSetting2;

        private int intSetting3;

        private int intSetting4;

        private System.ComponentModel.IContainer components;

        private CheckBox checkBox1;

        private CheckBox checkBox2;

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

        private GroupBox groupBox1;

        private Label label5;

        private ComboBox comboBox1;

        private ColorSelector colorSelector1;

        private Label label6;

        private Label label7;

        private Label label8;

        private NumericUpDown numericUpDown3;

        private NumericUpDown numericUpDown4;

        private Button button1;

        private SaveFileDialog saveFileDialog1;

        private Button button2;

        private GroupBox groupBox2;

        private CheckBox checkBox7;

        private ColorSelector colorSelector2;

        private Label label9;

        private NumericUpDown numericUpDown5;

        private Label label10;

        private NumericUpDown numericUpDown6;

        private Label label11;

        private Label label12;

        private Button button3;

        private Button button4;

        private Button button5;

        private GroupBox groupBox3;

        private Label label13;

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

        /// <summary>
        /// Always returns null as written, so callers get no category name from this property.
        /// </summary>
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
        }

        /// <summary>
        /// Static, like SaveSettings, because it works on the static option fields rather than on
        /// one dialog instance.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void LoadSettings(System.Xml.XmlReader reader)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void SaveSettings(System.Xml.XmlWriter writer)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void RegisterDoc(CDocument aDoc)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnChannelSelectionChanged(object a, System.EventArgs b)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnOptionChanged11(object a, System.EventArgs b)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnOptionChanged12(object a, System.EventArgs b)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnOptionChanged13(object a, System.EventArgs b)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnOptionChanged14(object a, System.EventArgs b)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnOptionChanged15(object a, System.EventArgs b)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnOptionChanged16(object a, System.EventArgs b)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnOptionChanged17(object a, System.EventArgs b)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnOptionChanged18(object a, System.EventArgs b)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnOptionChanged19(object a, System.EventArgs b)
        {
        }

    /// <summary>
    /// Static option state shared by all dialogs in the process. The defaults set here (true for
    /// some flags, false for the rest) apply until LoadSettings or the controls change them.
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

    private static bool settingFlag20;

    private static bool settingFlag21;

    private static bool settingFlag22;

    private static int settingValue;

    private static bool settingFlag23 = true;

    private static bool settingFlag24 = true;

    private static bool settingFlag25 = true;

    /// <summary>
    /// Per-instance flags. Unlike the static settings above, they start as false for every new
    /// dialog.
    /// </summary>
    private bool flag1;

    private bool flag2;

    private bool flag3;

    private bool flag4;

    private bool flag5;

    private bool flag6;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void DocChangeHandler(kDocChgReasons reason, object info)
        {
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
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UpdateEnergyControls()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnOptionChanged1(object a, System.EventArgs b)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnOptionChanged2(object a, System.EventArgs b)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnOptionChanged3(object a, System.EventArgs b)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnOptionChanged4(object a, System.EventArgs b)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnOptionChanged5(object a, System.EventArgs b)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnOptionChanged6(object a, System.EventArgs b)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnOptionChanged7(object a, System.EventArgs b)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnOptionChanged8(object a, System.EventArgs b)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnOptionChanged9(object a, System.EventArgs b)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnOptionChanged10(object a, System.EventArgs b)
        {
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
        /// Both optional switches default to false, so callers that pass only the list get the
        /// plain behaviour.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ProcessVariables(List<CVariable> a, bool b = false, bool c = false)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ProcessData()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ProcessVarArray1(CVarArray a)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ProcessVarArray2(CVarArray a)
        {
        }

        /// <summary>
        /// When the caller omits c, it is 120.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SetVariableColors(List<CVariable> a, ColorHelper.HSVColor b, float c = 120f)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ProcessVarArray3(CVarArray a)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UpdateControls7()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ProcessVarArray4(CVarArray a)
        {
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

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void EndDialog()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
        }
    }
}

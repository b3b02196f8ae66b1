/*
 * IDocumentContainer is the contract of the window that hosts a document. It gives the document,
 * its undo manager and owned forms, the label and text pairs of the document header, the photo,
 * video mixer settings, and a show action for each editor or setup form. Most forms come as a
 * settable property paired with a Show method, so the current instance can be read or replaced
 * through the property.
 */
using System.Drawing;
using System.Windows.Forms;

using Ralralin.DocClasses;
using Ralralin.DocClasses.TimeEventClasses;
using Ralralin.Document_Forms.AD_Forms;
using Ralralin.Document_Forms.BluetoothAcq;
using Ralralin.Document_Forms.GraphDefForms;
using Ralralin.Document_Forms.ImportExport;
using Ralralin.Document_Forms.MarkersForm;
using Ralralin.Document_Forms.Microstrain;
using Ralralin.Document_Forms.PlanDefForms;
using Ralralin.Document_Forms.VarDefForms;
using Ralralin.Document_Forms.ViewForms;
using Ralralin.UserControls;
using Ralralin.Utility_classes;
using Ralralin.WirelessSensor;

namespace Ralralin.Document_Forms
{
    public interface IDocumentContainer
    {
        /// <summary>
        /// Document is the concrete CDocument here, while IDocumentForm2 below gives an IDocument.
        /// </summary>
        CDocument Document { get; }

        Form FindForm();

        UndoManager UndoMgr { get; }
        Form[] OwnedForms { get; }

        void AddOwnedForm(Form ownedForm);
        void RemoveOwnedForm(Form ownedForm);
        void SaveTest();

        System.Collections.Generic.List<AddedDocument> GetAddedDocuments();
        void CleanDocContainer();

        /// <summary>
        /// Header fields come as label and text pairs, some as methods (GetNameLabel, GetDateText)
        /// and some as read-only properties (AgeLabel, TestNumText).
        /// </summary>
        string GetNameLabel();
        string GetNameText();

        string AgeLabel { get; }
        string AgeText { get; }
        string TestNumLabel { get; }
        string TestNumText { get; }
        string TestReferenceLabel { get; }
        string TestReferenceText { get; }
        string TestTypeLabel { get; }
        string TestTypeText { get; }

        string GetDateLabel();
        string GetDateText();
        string GetTimeLabel();
        string GetTimeText();
        string GetCommentLabel();
        string GetCommentText();

        /// <summary>
        /// SetPhoto takes either a file name or an Image, while the Photo property reads or
        /// replaces the image directly.
        /// </summary>
        void SetPhoto(string fileName);
        void SetPhoto(Image photo);

        Image Photo { get; set; }

        bool SaveCommentToFile(string file);
        bool MixerOpened();
        bool MixerOpenAndSeparate();

        /// <summary>
        /// UseAccurateTimerForVideoViews and Mute have setters only, so they can be changed but not
        /// read back through this interface.
        /// </summary>
        bool UseAccurateTimerForVideoViews { set; }
        IVideoForm VideoMixer { get; }

        void ShowVideoMixForm(MixingModes mixingMode);
        bool AskShowVideoMixerUserControl();

        bool Mute { set; }

        ClapForm Clapper { get; set; }
        void ShowClapForm();

        PlanDefinition PlanDefinitionForm { get; set; }
        void ShowPlanDefinition();

        VariablesDefinition VarDefForm { get; set; }
        void ShowVariablesDefinition();

        GenerateVarForm VariablesGeneratorForm { get; set; }
        void ShowVariablesGeneratorForm();

        GraphDefinition GraphDefForm { get; set; }
        void ShowGraphDefinition();

        /// <summary>
        /// Comes in a no-argument form and a form that takes one camera number.
        /// </summary>
        void VerifyTEsImages();
        void VerifyTEsImages(int nuCamera);
        void UpdateTEsImages();
        /// <summary>
        /// forceUpdate defaults to true, so UpdateTEImages(te) with no flag passes true.
        /// </summary>
        void UpdateTEImages(TimeEvent te, bool forceUpdate = true);
        void ImportShowFootscan();

        ADSetupForm ADSetupForm { get; set; }
        void ShowADSetupForm();

        FPSetupForm FPSetupForm { get; set; }
        void ShowFPSetupForm();

        ADCalibrator ADCalibrator { get; set; }
        void ShowADCalibrator();

        BlueChannelsSetupForm BlueChannelsSetupForm { get; set; }
        void ShowBlueChannelsSetupForm();

        BlueChannelsCalibrator BlueChannelsCalibratorForm { get; set; }
        void ShowBlueChannelsCalibrator();

        WirelessSensorSetupForm WirelessSensorsSetupForm { get; set; }
        /// <summary>
        /// calledFromMenu defaults to true, so a call with no argument passes true.
        /// </summary>
        void ShowWirelessSensorSetupForm(bool calledFromMenu = true);

        InertialSensorsSettingsForm InertialSensorsSettingsForm { get; set; }
        void ShowInertialSensorsSettingsForm();

        /// <summary>
        /// Microstrain setup uses Get and Set methods instead of a property. The setter takes a
        /// plain Form, so the compiler does not check that the value is a MicrostrainSetupForm.
        /// </summary>
        MicrostrainSetupForm GetMicrostrainSetupForm();
        void ShowMicrostrainSetupForm();
        void SetMicrostrainSetupForm(Form microstrainSetupForm);

        ExportForm ExportForm { get; set; }
        void ShowExportForm();

        void DoImportVariable();
        void ShowImportTimeEventsWindow();

        MarkersEditor MarkersEditor { get; set; }
        void ShowMarkersEditor();

        SticksEditor SticksEditor { get; set; }
        void ShowSticksEditor();

        DynMeasuresEditor DynamicMeasuresEditor { get; set; }
        void ShowDynMeasuresEditor();
    }

    /// <summary>
    /// Gives the document through the IDocument interface, for forms that need no concrete
    /// CDocument.
    /// </summary>
    public interface IDocumentForm2
    {
        IDocument Document { get; }
    }
}

/*
 * Types for acquisition windows: actions that follow a recording, dead-zone editing modes, camera
 * display, process and trigger modes, camera types and models, zone modes, and IVideoProjector,
 * which turns a float array into a 2D Point for one video.
 */
using System.Drawing;
using System.Xml;

using VELDENOR;

namespace Ralralin.Document_Forms.AcquisitionForms
{
    public enum Actions
    {
        IncrementTestNumber,
        ComputeSensorPositions,
        DoGaitAnalysis,
        SaveTest,
        ExportVar,
    }

    public enum DeadZonesMode
    {
        none,
        display,
        create,
        modify,
    }

    public interface IVideoProjector
    {
        int NuVideo { get; }
        string CameraName { get; }

        /// <summary>
        /// Both methods return a System.Drawing.Point with int coordinates, so a projection comes
        /// out in whole pixels.
        /// </summary>
        Point Project(float[] t3d);
        Point ProjectToCam(float[] t3d);

        string TypeString { get; }
        int BlobsMagnification { get; set; }
        bool Succeeded { get; }
        VectorD OpticalCenter { get; }
        double RmsError { get; }

        void Save(XmlWriter writer);
    }

    public enum SagaCamDisplaModes
    {
        allCameras,
        oneCamera,
        camera3D,
    }

    public enum SagaCamProcessModes
    {
        binary,
        greyLevels,
    }

    public enum SagaCamTriggerModes
    {
        intern,
        extPositive,
        extNegative,
    }

    /// <summary>
    /// SagaCamType and SagaCameraModel share unknown 0, VC4038E 1 and VC4458E 2 but differ at 3, so
    /// converting one to the other by number maps Rock64 onto ids_ui3240_ml_c.
    /// </summary>
    public enum SagaCamType
    {
        unknown,
        VC4038E,
        VC4458E,
        Rock64,
    }

    public enum SagaCameraModel
    {
        unknown,
        VC4038E,
        VC4458E,
        ids_ui3240_ml_c,
    }

    /// <summary>
    /// Backed by byte, so a zone mode fits in one byte, with Disable at 0.
    /// </summary>
    public enum ZoneModes : byte
    {
        Disable,
        Exclusion,
        Interest,
    }
}

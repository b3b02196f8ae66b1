using System;
using System.Globalization;
using System.Linq;
using System.Xml;

namespace Ralralin.WirelessSensor
{
  //============================================================================
  /// <summary>
  /// This class centralizes all the settings for the poses computation which are not stored in a hardware unit
  /// Use this class to create an instance containing default settings. An immutable static default settings
  /// instance is also available in the Settings static property of this class.
  /// </summary>
  public class PosesComputationsSettings
  {
    /// <summary>
    /// Set this flag to true for automatically removing the acc and gyro data peaks during the poses
    /// computation algorithm. This usually allows better interpolation and orientations computations
    /// </summary>
    public bool AccAndGyroPeaksRemoval { get; set; }
    /// <summary>
    /// This parameter allow to set the peaks removal window in number of data. Try to set this value
    /// to less than the number of data between two strides
    /// </summary>
    public int PeakRemovalWindowWidth { get; set; }
    /// <summary>
    /// This parameter allow to set the peaks removal sensitivity (between 0 and 500)
    /// </summary>
    public int PeaksRemovalSensitivity { get; set; }
    /// <summary>
    /// Set this flag to true for automatically smooth the acc and gyro data  during the poses
    /// computation algorithm. This usually allows better interpolation and orientations computations
    /// </summary>
    public bool AccAndGyroSmoothing { get; set; }
    /// <summary>
    /// This parameter allow to set the smoothing window in number of data
    /// </summary>
    public int SmoothWindowWidth { get; set; }
    /// <summary>
    /// This flag allow to enable report interpolation over damaged data
    /// </summary>
    public bool InterpolateRawData { get; set; }
    /// <summary>
    /// When set, compute the poses orientations necessary to remove gravity from acc data and perform integrations.  
    /// </summary>
    public bool ComputeOrientations { get; set; }

    /// <summary>
    /// Order of the Kalman pose computation: orientation (from the biases) with the magnetometer, then the
    /// position with it or not.
    /// </summary>
    public bool ComputeOrientation { get; set; }
    public bool ComputeOrientationFromBiases { get; set; }
    public bool ComputeOrientationWithMagnetometer { get; set; }
    public bool ComputePositionWithMagnetometer { get; set; }
    public bool ComputeBiasesThenOrientationThenPositionWithMagnetometer { get; set; }

    /// <summary>Duration (s) of the forward jump the main axes are taken from.</summary>
    public double ComputeAxesMainFromJumpForwardDuration { get; set; }

    /// <summary>Estimated position error (m) after which the positions are no longer estimated; 0: never.</summary>
    public double StopEstimationAfterErrorOf { get; set; }

    /// <summary>
    /// Set this flag to true if you encounter troubles while computing the initial pose orientation using the magnetometer 
    /// algorithm (for instance when an electronic untoched the unit). 
    /// </summary>
    public bool DoNotUseMagnetoForInitialOrient { get; set; }

    /// <summary>
    /// This parameter allow to fix the number of poses to use form the start to compute the initial pose orientation
    /// </summary>
    public int PoseCountToComputeInitialOrientation { get; set; }
    /// <summary>
    /// Set this flag to compute linear acc
    /// </summary>
    public bool ComputeLinearAcc { get; set; }
    /// <summary>
    /// Try to use embedded linear acc data
    /// </summary>
    public bool UseEmbeddedLinearAcc { get; set; }
    /// <summary>
    /// Set this flag to enable linear acc filtering
    /// </summary>
    public bool FilterLinearAcc { get; set; }
    /// <summary>
    /// Set this flag to smooth linear acc data
    /// </summary>
    public bool SmoothLinearAcc { get; set; }
    /// <summary>
    /// This prop allow to set the smoothing for linear acc
    /// </summary>
    public int SmoothLinearAcWindow { get; set; }
    /// <summary>
    /// Set this flag to enable linear acc interpolation after orientation computation 
    /// </summary>
    public bool InterpolateLinearAcc { get; set; }
    /// <summary>
    /// Set this flag to compute the acc variances
    /// </summary>
    public bool ComputeAccVariances { get; set; }
    /// <summary>
    /// Set this flag to enable multi axis acc variance compuations.
    /// </summary>
    public AccVarianceAnalysisModes AccVarianceAnalysisMode { get; set; }
    //------------------------------------------------------------------------------------------
    /// <summary>
    /// Set this flag to enable the normalized variance acc analysis. In such mode, the variance computation window is weighted to the first samples.
    /// </summary>
    public bool UseWeightedVariances { get; set; }
    /// <summary>
    /// Set this flag to add an axis in the  3 axis acc variance analysis. 
    /// </summary>
    public AddableAxisForAccVarAnalysis AddedAxisForAccVarAnalysis { get; set; }
    /// <summary>
    /// Set this flag for events merging analysis
    /// </summary>
    public InterAxialEventsMergingModes InterAxialEventsMergingMode { get; set; }
    /// <summary>
    /// Set this flag to enable the adaptative variance computations (usually very efficient event in noisy environments) 
    /// </summary>
    public bool AdaptativeAccVarianceAnalysis { get; set; }
    /// <summary>
    /// This flag relates to the normalized variance mode, in which the window size is computed
    /// automatically rather than taken from AccVarWindowWidth.
    /// </summary>
    public bool NormalyzeVariances { get; set; }
    /// <summary>
    /// Define the size of the sample analysis windows in seconds. For normalized variance analysis mode, the size is automatically computed
    /// </summary>
    public double AccVarWindowWidth { get; set; }
    /// <summary>
    /// Define the duration for events to be kept as steps in the primary filter of the acc variance algorithm
    /// </summary>
    public double AccVarSabilityDuration { get; set; }
    /// <summary>
    /// Define the null velocity indication variance threshold in m/s for simply-variance mode
    /// </summary>
    public double AccVarLevel { get; set; }
    /// <summary>
    /// Define the null velocity indication variance threshold in m/s for X-axis
    /// </summary>
    public double AccXVarLevel { get; set; }
    /// <summary>
    /// Define the null velocity indication variance threshold in m/s for Y-axis
    /// </summary>
    public double AccYVarLevel { get; set; }
    /// <summary>
    /// Define the null velocity indication variance threshold in m/s for Z-axis
    /// </summary>
    public double AccZVarLevel { get; set; }
    /// <summary>
    /// Define how the Variance threshold has to be used for null velocity indication. 
    /// </summary>
    public AccVarianceThresholdModes AccVarianceThresholdMode { get; set; }
    /// <summary>
    /// Define the sigma multiplier for variance analysis threshold for gaussian thresholding
    /// </summary>
    public int AccVarianceThresholSigma { get { return 0; } }
    //--------------------------------------------------------------------------------------
    /// <summary>
    /// Define how to correct the velocity trajectory if computed. 
    /// </summary>
    public VelocityCorrectionAlgorithms VelocityCorrectionAlgo { get; set; }
    /// <summary>
    /// Set this flag to compute travels trajectories and distance.
    /// </summary>
    public bool ComputePositions { get; set; }
    /// <summary>
    /// Auto interpolate missing data (in the case of acc variance analysis, only for positions computation)
    /// Don't change this flag
    /// </summary>
    public bool InterpolateMissingData { get; set; }
    /// <summary>
    /// Define the longest data dataset duration allowed for interpolation
    /// </summary>
    public float MaxInterpolationDuration { get; set; }
    //-------------------------------------------------------------------------------
    /// <summary>
    /// Define the start point for left travel trajectory
    /// </summary>
    public float LeftStartX { get; set; }
    /// <summary>
    /// Define the start point for left travel trajectory
    /// </summary>
    public float LeftStartY { get; set; }
    /// <summary>
    /// Define the start point for left travel trajectory
    /// </summary>
    public float LeftStartZ { get; set; }
    //------------------------------------------------------------------------------------------
    /// <summary>
    /// Define the start point for right travel trajectory
    /// </summary>
    public float RightStartX { get; set; }
    /// <summary>
    /// Define the start point for right travel trajectory
    /// </summary>
    public float RightStartY { get; set; }
    /// <summary>
    /// Define the start point for right travel trajectory
    /// </summary>
    public float RightStartZ { get; set; }
    //------------------------------------------------------------------------------
    /// <summary>
    /// If set, the left and right z will be corrected so that they end at same z value. 
    /// The other point is corrected proportionally to this correction
    /// </summary>
    public bool CorrectZ { get; set; }
    //------------------------------------------------------------------------------
    /// <summary>
    /// Set how to correct the trajectories. 
    /// </summary>
    public TrajectoryCorrectiionMethods TravelTrajCorrectiionMethod { get; set; }
    //------------------------------------------------------------------------------
    /// <summary>
    /// If set, the data between go and returns phases is considered as missing
    /// </summary>
    public bool NoDataBetweenGoesReturns { get; set; }
    //------------------------------------------------------------------------------
    /// <summary>
    /// Define the default integration method
    /// </summary>
    public IntegrationMethods IntegrationMethod { get; set; }
    /// <summary>
    /// Define the pose estimator algorithm
    /// </summary>
    public PoseEstimatorAlgorithms PoseEstimatorAlgorithm { get; set; }
    //------------------------------------------------------------------------------
    /// <summary>
    /// Define if a calibration delay is present on the sensors
    /// </summary>
    public bool DelayCalibration { get; set; }
    /// <summary>
    /// Define a time delay (in number of acc data) needed for sensor calibration
    /// </summary>
    public int CalibDelay { get; set; }
    //------------------------------------------------------------------------------
    /// <summary>
    /// Define if the first frame has to be interpreted as an offset
    /// </summary>
    public bool Use1stFrameAsOffset { get; set; }
    /// <summary>
    /// Define the reference frame for x,y,z data
    /// </summary>
    public PosesComputationsSettings.QRefUsages QRefUsage { get; set; }
    /// <summary>
    /// If QRef is set to QRefUsages.None, then Q0Off becomes used to rotate the raw data
    /// </summary>
    public int Q0OffMode { get; set; }
    /// <summary>
    /// If set, save also the pose that can be not exploited for travel, travels...
    /// </summary>
    public bool SaveAllPoses { get; set; }
    /// <summary>
    /// Define if settings for computations has to be set automatically
    /// This flag does not influence the poses database saving
    /// </summary>
    public bool AutoAdaptSettings { get; set; }
    /// <summary>
    /// Create an instance of the PosesComputationsSettings class and initialize it with default values
    /// </summary>
    public PosesComputationsSettings()
    {
      PeakRemovalWindowWidth = 5;
      PeaksRemovalSensitivity = 100;
      SmoothWindowWidth = 5;
      InterpolateRawData = true;
      ComputeOrientations = true;
      ComputeOrientation = true;
      ComputeAxesMainFromJumpForwardDuration = 1.0;
      PoseCountToComputeInitialOrientation = 10;
      ComputeLinearAcc = true;
      UseEmbeddedLinearAcc = true;
      SmoothLinearAcWindow = 5;
      InterpolateLinearAcc = true;
      ComputeAccVariances = true;
      AccVarianceAnalysisMode = AccVarianceAnalysisModes.Module;
      AccVarWindowWidth = 0.1;
      AccVarSabilityDuration = 0.05;
      AccVarLevel = AccXVarLevel = AccYVarLevel = AccZVarLevel = 0.5;
      VelocityCorrectionAlgo = VelocityCorrectionAlgorithms.ZeroStanceOnly;
      ComputePositions = true;
      InterpolateMissingData = true;
      MaxInterpolationDuration = 0.5f;
      IntegrationMethod = IntegrationMethods.Trapezes;
      AutoAdaptSettings = true;
    }

    /// <summary>Element the settings are written in.</summary>
    public const string XmlElem_PosesComputationsSettings = "PosesComputationsSettings";

    /// <summary>The settings, each in an element named after it.</summary>
    static System.Collections.Generic.IEnumerable<System.Reflection.PropertyInfo> SavedProperties =>
      typeof(PosesComputationsSettings).GetProperties().Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0);

    //------------------------------------------------------------------------------
    /// <summary>
    /// Create a copy of this instance of the PosesComputationsSettings class. To be used where you need to 
    /// modif the settings accordingly.
    /// </summary>
    public PosesComputationsSettings Copy()
    {
      // MemberwiseClone makes a shallow copy. Every member here is a bool, number or enum, so the
      // copy can be changed without affecting this instance. Use it before adjusting the shared
      // Settings instance.
      return (PosesComputationsSettings)MemberwiseClone();
    }

    //------------------------------------------------------------------------------
    /// <summary>
    /// ste singleton instance of PosesComputationsSettings class is used as default settings
    /// </summary>
    static private readonly PosesComputationsSettings defaultSettings = new PosesComputationsSettings();
    /// <summary>
    /// Every caller gets this single shared instance, and its properties have public setters. A
    /// change made through it is therefore seen by all other users. Call Copy first when you need
    /// per-run changes.
    /// </summary>
    static public PosesComputationsSettings Settings
    {
      // This returns the same object on every call, never a fresh one.
      get { return defaultSettings; }
    }

    /// <summary>
    /// This readonly static is initialised to null, and there is no static constructor in this
    /// class, so it stays null.
    /// </summary>
    static private readonly PosesComputationsSettings leftFootSettings = null;
    /// <summary>
    /// Callers always get null from this property and must check for it before use. Fall back to
    /// Settings or a new instance.
    /// </summary>
    static public PosesComputationsSettings LeftFootSettings
    {
      get { return leftFootSettings; }
    }

    /// <summary>
    /// As with the left foot, this readonly static is null and nothing in this class assigns it.
    /// </summary>
    static private readonly PosesComputationsSettings rightFootSettings = null;
    /// <summary>
    /// Always returns null, so callers must handle a null result.
    /// </summary>
    static public PosesComputationsSettings RightFootSettings
    {
      get { return rightFootSettings; }
    }
    //------------------------------------------------------------------------------
    public void SaveSettings(XmlWriter writer)
    {
      writer.WriteStartElement(XmlElem_PosesComputationsSettings);
      foreach (var property in SavedProperties)
        writer.WriteElementString(property.Name, Convert.ToString(property.GetValue(this), CultureInfo.InvariantCulture));
      writer.WriteEndElement();
    }
    //------------------------------------------------------------------------------
    /// <summary>
    /// Reads what SaveSettings wrote, from the reader placed on its element, and leaves the reader after it;
    /// false when the reader is not on it. Unknown elements and values that do not parse are passed over.
    /// </summary>
    public bool LoadSettings(XmlReader reader)
    {
      if (!reader.IsStartElement(XmlElem_PosesComputationsSettings))
        return false;
      if (reader.IsEmptyElement)
      {
        reader.Read();
        return true;
      }
      reader.ReadStartElement();
      while (reader.IsStartElement())
      {
        var property = SavedProperties.FirstOrDefault(p => p.Name == reader.Name);
        string text = reader.ReadElementContentAsString();
        try
        {
          if (property != null)
            property.SetValue(this, property.PropertyType.IsEnum ? Enum.Parse(property.PropertyType, text)
              : Convert.ChangeType(text, property.PropertyType, CultureInfo.InvariantCulture));
        }
        catch (FormatException)
        {
        }
        catch (ArgumentException)
        {
        }
      }
      reader.ReadEndElement();
      return true;
    }
    //------------------------------------------------------------------------------
    // Hardware QRef uasge types
    public enum QRefUsages
    {
      /// <summary>
      /// Calibrated has the implicit value 0. A new instance therefore starts with QRefUsage set to
      /// Calibrated, because the empty constructor leaves every member at its type default.
      /// </summary>
      Calibrated,
      /// <summary>
      /// Only this value makes Q0OffMode take effect when rotating the raw data, as described on
      /// Q0OffMode.
      /// </summary>
      None,
      /// <summary>
      /// Members take the implicit values 0 to 4 in declaration order. Inserting or reordering
      /// members changes those numbers for any code that stores or compares them as integers.
      /// </summary>
      Identity,
      Rotation90Z,
      Rotation180Z
    }
  }
}

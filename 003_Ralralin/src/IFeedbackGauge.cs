/*
 * Declares what a feedback gauge provides in capture controls: colour, border and variable name,
 * building and drawing its background and value, and scan hooks for analog, radio, Microstrain and
 * wireless sources, each with its own count and type test.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Xml.Serialization;
using Ralralin.Application_classes;
using Ralralin.Application_classes.HDevices;
using Ralralin.DB;

namespace Ralralin
{
  namespace CaptureUserControls
  {
    public interface IFeedbackGauge
    {
      Color CurveColor { get; set; }
      BorderTypes BorderType { get; set; }

      string VarName { get; set; }
      void MakeGauge();
      void CalculateGauge();

      void ReBuildBackground();
      /// <summary>
      /// graphics defaults to null, so callers may call it without a Graphics.
      /// </summary>
      void BuildBackgroundGauge(Graphics graphics = null);
      void DrawGaugeValue(Graphics g);

      void OnPrepareToScan();
      void OnStopToScan();

      /// <summary>
      /// Takes the number of sequences, while RecordSequence and OnNewDataScanned take one sequence
      /// index.
      /// </summary>
      void PrepareToRecordSequences(int nbSequences);
      void RecordSequence(int sequence);
      void OnNewDataScanned(int sequence, bool updateGauge);

      void PrepareToRecordRadioSequences(int nbSequences);
      /// <summary>
      /// Radio sequences add an index within the sequence beside the sequence number.
      /// </summary>
      void RecordRadioSequence(int sequence, int indexInSeq);
      void OnNewRadioDataScanned(int sequence, int indexInSeq, bool updateGauge);

      void OnNewMicrostrainDataScanned(int sequence, bool updateGauge);
      void OnNewWirelessChannelDataScanned(int sequence, bool updateGauge);

      /// <summary>
      /// Each source kind pairs a gauge count with an Is…Gauge test.
      /// </summary>
      int AnalogGaugeCount { get; }
      bool IsAnalogGauge();

      int RadioGaugeCount { get; }
      bool IsRadioGauge();

      int MicrostrainGaugeCount { get; }
      bool IsMicrostrainGauge();

      int WirelessGaugeCount { get; }
      bool IsWirelessGauge();

      bool DisplayCurrentValue { get; set; }
    }
  }
}

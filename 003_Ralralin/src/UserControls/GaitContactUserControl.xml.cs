/*
 * Holds one side's contact-detection settings and reads and writes them as attributes of a single
 * XML element. PutTo writes every field as an attribute named after it, and GetFrom reads the same
 * names back. PutXmlProcessingValues wraps those attributes in a GaitContactFSR element kept under
 * Process_FSR with a per-side key. GetXmlProcessingValues reads that element back through GetFrom.
 */
using System.Globalization;
using System.Xml;
using Ralralin.DocClasses;

namespace Ralralin.UserControls;

/// <summary>
/// The fields are public so GetFrom can pass them straight to TryParse as out arguments.
/// </summary>
public class GaitSupportParamFSR
{
    public DocClasses.Gait.Side BodySide;
    public bool Enabled;
    public string InitialContactSignalName;
    public double InitialContactSignalLevel;
    public bool OneCellOnly;
    public string EndContactSignalName;
    public double EndContactSignalLevel;



    public GaitSupportParamFSR()
    {
    }

    /// <summary>
    /// This is the element name, and also the prefix of the per-side key, e.g. GaitContactFSR1 for
    /// side 1.
    /// </summary>
    public static string XmlElm_GaitContactFSR { get; } = "GaitContactFSR";

    /// <summary>The settings written as attributes by PutTo; null when the element has none.</summary>
    public static GaitSupportParamFSR GetFrom(XmlReader reader)
    {
        // An element without attributes yields null rather than default settings.
        if (!reader.HasAttributes)
            return null;
        var param = new GaitSupportParamFSR();
        // TryParse sets its out field even on failure, so a missing or malformed attribute leaves
        // the default value: false, 0 or the default Side.
        System.Enum.TryParse(reader.GetAttribute(nameof(BodySide)), out param.BodySide);
        bool.TryParse(reader.GetAttribute(nameof(Enabled)), out param.Enabled);
        param.InitialContactSignalName = reader.GetAttribute(nameof(InitialContactSignalName));
        // Float style with the invariant culture matches what PutTo writes, so "0.25" reads back
        // as 0.25 whatever the machine's culture.
        double.TryParse(reader.GetAttribute(nameof(InitialContactSignalLevel)), NumberStyles.Float, CultureInfo.InvariantCulture, out param.InitialContactSignalLevel);
        bool.TryParse(reader.GetAttribute(nameof(OneCellOnly)), out param.OneCellOnly);
        param.EndContactSignalName = reader.GetAttribute(nameof(EndContactSignalName));
        double.TryParse(reader.GetAttribute(nameof(EndContactSignalLevel)), NumberStyles.Float, CultureInfo.InvariantCulture, out param.EndContactSignalLevel);
        return param;
    }

    public void PutTo(XmlWriter writer)
    {
        writer.WriteAttributeString(nameof(BodySide), BodySide.ToString());
        writer.WriteAttributeString(nameof(Enabled), Enabled.ToString());
        // A null name is written as an empty attribute, so after a round trip GetFrom returns ""
        // rather than null.
        writer.WriteAttributeString(nameof(InitialContactSignalName), InitialContactSignalName ?? "");
        writer.WriteAttributeString(nameof(InitialContactSignalLevel), InitialContactSignalLevel.ToString(CultureInfo.InvariantCulture));
        writer.WriteAttributeString(nameof(OneCellOnly), OneCellOnly.ToString());
        writer.WriteAttributeString(nameof(EndContactSignalName), EndContactSignalName ?? "");
        writer.WriteAttributeString(nameof(EndContactSignalLevel), EndContactSignalLevel.ToString(CultureInfo.InvariantCulture));
    }

    /// <summary>Where the settings of a side (1 left, 2 right) are kept in the document's data tree.</summary>
    static string XmlProcessingPath(int sideIdx) => "Process_FSR/" + XmlElm_GaitContactFSR + sideIdx;

    /// <summary>The settings of a side (1 left, 2 right) kept in the data tree, null when there are none.</summary>
    public static GaitSupportParamFSR GetXmlProcessingValues(DataNode dataRoot, int sideIdx) =>
        dataRoot.GetXmlChild(XmlProcessingPath(sideIdx), GetFrom);

    /// <summary>
    /// The writer callback emits the whole element itself, which GetXmlProcessingValues later finds
    /// by the same side key.
    /// </summary>
    public void PutXmlProcessingValues(DataNode dataRoot, int sideIdx)
    {
        dataRoot.SetXmlChild("Process_FSR", XmlElm_GaitContactFSR + sideIdx, writer =>
        {
            writer.WriteStartElement(XmlElm_GaitContactFSR);
            PutTo(writer);
            writer.WriteEndElement();
        });
    }
}

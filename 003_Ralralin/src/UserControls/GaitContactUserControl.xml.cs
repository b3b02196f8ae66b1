using System.Xml;

namespace Ralralin.UserControls;

/// <summary>
/// Plain field container for one side's contact detection settings.
/// </summary>
public class GaitSupportParamFSR
{
    public DocClasses.Gait.Side BodySide;
    public bool Enabled;
    /// <summary>
    /// Signal name and threshold level for each contact phase.
    /// </summary>
    public string InitialContactSignalName;
    public double InitialContactSignalLevel;
    public bool OneCellOnly;
    public string EndContactSignalName;
    public double EndContactSignalLevel;



    public GaitSupportParamFSR()
    {
    }

    public static string XmlElm_GaitContactFSR { get; }

    public static GaitSupportParamFSR GetFrom(XmlReader reader)
    {
        return null;
    }

    public void PutTo(XmlWriter writer)
    {
    }
}

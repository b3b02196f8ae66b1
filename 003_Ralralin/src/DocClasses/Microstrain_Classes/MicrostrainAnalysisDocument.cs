using System.Collections;
using Ralralin.Document_Forms.Microstrain;

namespace Ralralin.DocClasses.Microstrain_Classes
{
    /// <summary>A document where Microstrain channels are analysed: each one as a data variable.</summary>
    internal class MicrostrainAnalysisDocument : CDocument
    {
        /// <summary>Registers a data variable for each channel (named after it) that the document has none for yet.</summary>
        public void AnalyzeMicrostrainChannels(ArrayList channels)
        {
            foreach (MicrostrainChannel channel in channels)
            {
                if (Variables.Find(v => v is CMicrostrainDataVar d && d.Channel == channel) == null)
                    RegisterOrReplaceVariable(new CMicrostrainDataVar { Channel = channel, VarName = channel.Name, Document = this });
            }
        }
    }
}

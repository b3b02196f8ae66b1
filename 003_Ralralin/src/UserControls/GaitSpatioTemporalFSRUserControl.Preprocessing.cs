using Ralralin.DocClasses;
using Ralralin.DocClasses.Gait;

namespace Ralralin.UserControls
{
    public partial class GaitSpatioTemporalFSRUserControl
    {
        /// <summary>The recording's FSR signals made relative to their largest value, for the detector.</summary>
        private void PreprocessPseudos(DataNode recording)
        {
            GaitFSRMethodsDataContext.PreparePseudos(recording);
        }

        /// <summary>Keeps the subject's side settings (0 left, 1 right) in the data tree and runs the detector again on the course (recording) named.</summary>
        private void PreprocessSelCourse(int subject, string course)
        {
            if (!(doc.dataRoot.GetChild("Measurements/" + course) is DataNode recording))
                return;
            (subject == 0 ? gaitSupportParamLeft : gaitSupportParamRight)?.PutXmlProcessingValues(doc.dataRoot, subject + 1);
            PreprocessPseudos(recording);
            new GaitFSRMethodsDataContext(oldDelsysFormat).getRelPulseTrain(recording);
        }
    }
}

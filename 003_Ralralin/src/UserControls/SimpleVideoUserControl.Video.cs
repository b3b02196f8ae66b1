using System;
using Ralralin.DocClasses;

namespace Ralralin.UserControls
{
    public partial class SimpleVideoUserControl
    {
        DraleTix.VideoPlayer player;

        /// <summary>
        /// The document's video vue, played in the panel.
        /// </summary>
        void OpenVideo()
        {
            player = new DraleTix.VideoPlayer(panel1, Application_classes.Preferences.Video.PlayRendererType, vue);
            player.AddSrcFileName(itsDocument.GetVideoFileName(vue));
            player.FitToContainer(panel1);
            ShowCurrTime();
        }

        /// <summary>
        /// Shows the image of the document's current time shifted by the video's sync offset.
        /// </summary>
        void ShowVideoAtCurrentTime()
        {
            double[] offsets = itsDocument.SyncOffsets;
            double time = itsDocument.GetCurrentTime() + (offsets != null && vue < offsets.Length ? offsets[vue] : 0.0);
            double period = itsDocument.VideoFramePeriod;
            player?.SetPosition(Math.Max(0.0, Math.Round(time / period) * period), true);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            panel1.Size = ClientSize;
            player?.FitToContainer(panel1);
        }

        /// <summary>
        /// Hands a message to the host (the main window): 99 shows the document args[0] (args[1]
        /// is the main document), 197 pauses and 196 resumes every open document's views.
        /// </summary>
        void Send(int message, object[] args)
        {
            switch (message)
            {
                case 99:
                    if (args[0] is CDocument doc)
                        (FindForm() as MoviaForm ?? Program.MoviaFormInstance).OpenDocument(doc);
                    break;
                case 196:
                case 197:
                    foreach (CDocument openDoc in itsDocument.Base)
                        openDoc.SignalExternRunOrStop(message == 196, this);
                    break;
            }
        }
    }
}

/*
 * Extends the base gait analyser with a wireless-sensor path. Foot supports are built by the base
 * routine unchanged. Joint angles for each foot are computed from one sensor per side on a
 * background task that the caller waits for. A marker pass looks for a frame where the test
 * reports a right-side foot marker, then regenerates a short filtered document for the left
 * contact. ComputeFootSupports must run before ComputeAngles, because it creates the per-side
 * support lists that ComputeAngles reads.
 */
using System;
using System.Collections.Generic;
using Ralralin.DB;
using Ralralin.DocClasses.DataAccess;
using Ralralin.DocClasses.Markers_Classes;
using Ralralin.WirelessSensor;
using Ralralin.MathLib1;
using static Ralralin.Utilities;
using System.Threading.Tasks;

namespace Ralralin.DocClasses.Gait
{
    public partial class GaitAnalyserIMU : GaitAnalyser
    {

        /// <summary>
        /// Keeps the base behaviour, so the left and right support lists are filled, sorted and
        /// masked exactly as in GaitAnalyser.
        /// </summary>
        public override List<List<FootSupport>> ComputeFootSupports()
        {
            return base.ComputeFootSupports();
        }

        /// <summary>
        /// Angle pitch, yaw, roll lors de l'appui, 1024 (200ms ) points d'angle avant l'appui et 256 (50ms) point pour l'appui pendant l'appui
        /// </summary>
        /// <param name="leftSensor"></param>
        /// <param name="rightSensor"></param>
        public void ComputeAngles(WlSensor leftSensor, WlSensor rightSensor)
        {
            // Both sides run one after the other inside a single task, not in parallel. Wait
            // blocks until both finish, so the call is effectively synchronous, and a failure
            // inside the task comes back from Wait wrapped in an AggregateException.
            var supportsIEnumerable = Task.Factory.StartNew(() =>
                    {
                        ComputeAngles(leftSensor, leftFootSupportsList, (uint)TravelAxis);
                        ComputeAngles(rightSensor, rightFootSupportsList, (uint)TravelAxis);
                    });
            supportsIEnumerable.Wait();
        }


        #region step datas       

        
            /// <summary>
            /// Position des marqueurs des pieds. C'est le centre du marqueurs qui est utilisé.
            /// </summary>
            public void CorrectFootSupportPos(Test test)
            {
                try
                {

                    if (test == null) return;

                    IDocument doc = (IDocument)test.Document;
                    if (doc == null) return;
                    VMarkerSettings mrkrSttngs = GlobalSettings.VMarkerSettings;

                    Marker leftVMarker = doc.MarkersDef.GetMarker(mrkrSttngs.LeftBasePortion);
                    Marker rightVMarker = doc.MarkersDef.GetMarker(mrkrSttngs.RightBasePortion);
                    if (leftVMarker == null || rightVMarker == null) return;

                    var matrix = doc.WorldToCam0RefFrame?.GetCam0ToGlobalAxisMatrix();
                    Image3D image = null;

                    Side side = Side.Both;
                    int footMarkerIdx = -1;
                    foreach (Marker m in doc.MarkersDef)
                    {
                        foreach (Image3D rawImage in m.Images(doc))
                        {
                            // Frame 0 and frame GetNbImage()-1 are never used as candidates, so a
                            // marker seen only on those frames cannot end the search.
                            if (rawImage.Frame == 0 || rawImage.Frame == doc.GetNbImage()-1) continue;// skip first/last presence frames
                            side = test.GetFootMarkerSide(rawImage.Frame);

                            // A left-side frame stops the scan of this marker's images but leaves
                            // footMarkerIdx at -1, so the outer loop moves on to the next marker.
                            // Only a right-side frame sets it to 0 and stops both loops.
                            if (side == Side.Left)
                            {
                                image = rawImage;
                                footMarkerIdx = -1;
                                break;
                            }
                            else if (side == Side.Right)
                            {
                                image = rawImage;
                                footMarkerIdx = 0;
                                break;
                            }
                        }

                        if (footMarkerIdx > -1)
                        {
                            break;
                        }
                    }

                    // No marker had a right-side frame, so the method returns without touching the
                    // test.
                    if (footMarkerIdx < 0)
                    {
                        return;
                    }

                    if (test.LeftFootContactWindows != null)
                    {
                        // FindLeftFootContactIdx must run first, because LeftFootContactIdx is
                        // then used to index LeftFootContactWindows.
                        test.FindLeftFootContactIdx();
                        var xsgg = test.LeftFootContactWindows[test.LeftFootContactIdx];
                        test.SaveLDGeneratedSpaces(0, true);
                        var workDoc = (IDocument)test.GenerateShortFilteredDoc();
                    }
                }
                catch (Exception ex)
                {
                    // Any exception is shown to the user and swallowed, so callers get no sign
                    // that the correction did not complete.
                    System.Windows.Forms.MessageBox.Show(ex.ToString());
                }

            }
        

        #endregion
    }
}

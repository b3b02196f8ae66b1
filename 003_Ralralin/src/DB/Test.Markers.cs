using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using Ralralin.DocClasses;
using Ralralin.DocClasses.DataAccess;
using Ralralin.DocClasses.TimeEventClasses;
using Ralralin.MathLib1;

namespace Ralralin.DB
{
    public partial class Test
    {
        /// <summary>The contacts of the left foot's supports, by start time.</summary>
        [NotMapped]
        public List<FootContact> LeftFootContactWindows => FootSupports?.Where(s => s.Side == Side.Left && s.FootContact != null)
            .Select(s => s.FootContact).OrderBy(c => c.Start).ToList();

        /// <summary>Index in LeftFootContactWindows of the contact FindLeftFootContactIdx chose.</summary>
        [NotMapped]
        public int LeftFootContactIdx { get; set; } = -1;

        /// <summary>Chooses the first left contact that lies whole inside the recording (-1 when none).</summary>
        public void FindLeftFootContactIdx()
        {
            LeftFootContactIdx = LeftFootContactWindows.FindIndex(c => c.Start > 0 && c.End < Duration);
        }

        /// <summary>
        /// Which foot is on the ground at the frame of the test's marker document: Both in double support, Missing
        /// when neither.
        /// </summary>
        public DocClasses.Gait.Side GetFootMarkerSide(int frame)
        {
            double time = frame / Document.VideoFrameRate;
            bool OnGround(Side side) => FootSupports.Any(s => s.Side == side && s.FootContact != null && s.FootContact.Start <= time && time <= s.FootContact.End);
            bool left = OnGround(Side.Left), right = OnGround(Side.Right);
            return left && right ? DocClasses.Gait.Side.Both : left ? DocClasses.Gait.Side.Left : right ? DocClasses.Gait.Side.Right : DocClasses.Gait.Side.Missing;
        }

        /// <summary>
        /// Writes the left and right (L/D) foot contacts of the test's supports, from the first-th on, into its document
        /// as the gait time zones ("GaitTimeZoneStart" + side, then "GaitTimeZoneEnd" + side) the gait from time events reads;
        /// replace first removes the zones already there.
        /// </summary>
        public void SaveLDGeneratedSpaces(int first, bool replace)
        {
            CTimeEventArray events = Document.TimeEvents;
            if (replace)
                events.RemoveRange(events.Where(e => e.Name.StartsWith("GaitTimeZone")).ToList());
            foreach (FootSupport support in FootSupports.Where(s => s.FootContact != null).OrderBy(s => s.FootContact.Start).Skip(first))
            {
                events.Add(new TimeEvent("GaitTimeZoneStart" + support.Side, "S", (float)support.FootContact.Start, "Gait"));
                events.Add(new TimeEvent("GaitTimeZoneEnd" + support.Side, "E", (float)support.FootContact.End, "Gait"));
            }
        }

        /// <summary>
        /// A copy of the test's document holding only the images of the left contact at LeftFootContactIdx, each marker's
        /// trajectory there smoothed by the default trajectory filter at the document's frame rate.
        /// </summary>
        public CDocument GenerateShortFilteredDoc()
        {
            FootContact contact = LeftFootContactWindows[LeftFootContactIdx];
            var doc = (CDocument)Document.GetCopy(0);
            int first = (int)(contact.Start * doc.VideoFrameRate), count = (int)(contact.End * doc.VideoFrameRate) - first + 1;
            doc.Data3DPath.GetData3DArrays(out List<Image3D> images, out List<Image3D> imported);
            images = images.GetRange(first, count).Select(image => image.Copy()).ToList();
            doc.Data3DPath.SetData3DArrays(images, imported);
            doc.SetNbImage(count);
            var filter = new CMkFilter(CMkFilter.GetDefaultFilter());
            filter.Specs.sampleRate = doc.VideoFrameRate;
            filter.Specs.windowLength = count;
            for (int m = 0; m < images[0].Length; m++)
                for (int axis = 0; axis < 3; axis++)
                    foreach (FilterBtnB0 r in filter.DoFiltrAround(count / 2, (int i, ref double v, object data, int c) =>
                    {
                        bool good = i >= 0 && i < count && images[i].Points[m].GoodMarker;
                        if (good)
                            v = new[] { images[i].Points[m].x, images[i].Points[m].y, images[i].Points[m].z }[axis];
                        return good;
                    }, null))
                    {
                        SPoint3D[] points = images[r.idx].Points;
                        if (axis == 0) points[m].x = (float)r.nav; else if (axis == 1) points[m].y = (float)r.nav; else points[m].z = (float)r.nav;
                    }
            return doc;
        }
    }
}

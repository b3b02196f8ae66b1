/*
 * Converts foot supports between the stored entity and the gait-analysis type, in both directions.
 * RecordFootSupports creates one entity per source support, in list order. It copies the named
 * fields, then every property listed in sharedParameters through reflection, and turns the
 * source's contact window into a FootContact with FPoint3D positions. GetFootSupport goes the
 * other way and fills defaults for missing values. sharedParameters is computed once for the type
 * and drives both copies, so a property of type double? added under the same name to both types is
 * copied with no further code.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Ralralin.DocClasses.DataAccess;
using Ralralin.DocClasses.Gait;

namespace Ralralin.DB
{
    /// <summary>
    /// Conversion between the stored foot supports and the gait analysis ones.
    /// </summary>
    public partial class FootSupport
    {
        /// <summary>
        /// The parameters both kinds of support hold under the same name (Stance, Swing, StepLength...).
        /// </summary>
        static readonly PropertyInfo[] sharedParameters = typeof(FootSupport).GetProperties()
            .Where(p => p.PropertyType == typeof(double?) && p.CanWrite
                && typeof(DocClasses.Gait.FootSupport).GetProperty(p.Name)?.PropertyType == typeof(double?))
            .ToArray();

        #region RecordFootSupports

        /// <summary>
        /// OrderIndex numbers the supports from 0 in source order. After the loop, the side counts
        /// are recounted over all of the test's supports.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RecordFootSupports(Test test, List<DocClasses.Gait.FootSupport> srcFootSupports)
        {
            int orderIndex = 0;
            foreach (DocClasses.Gait.FootSupport src in srcFootSupports)
            {
                // Side is converted through its integer value, so the two Side enums must keep the
                // same numbering.
                FootSupport support = Create((Side)(int)src.Side, test);
                support.OrderIndex = orderIndex++;
                support.Name = src.Name;
                support.Start = src.Start;
                support.TerminalStanceStart = src.TerminalStanceStart;
                foreach (PropertyInfo parameter in sharedParameters)
                    parameter.SetValue(support, typeof(DocClasses.Gait.FootSupport).GetProperty(parameter.Name).GetValue(src));
                FootContactWindow window = src.FootContact;
                // A support without a contact window keeps FootContact unset.
                if (window != null)
                {
                    support.FootContact = FootContact.Create(window.start, window.end);
                    support.FootContact.TerminalStanceStart = window.terminalStanceStart;
                    support.FootContact.StartPosition = ToFPoint3D(window.StartPosition);
                    support.FootContact.EndPosition = ToFPoint3D(window.EndPosition);
                    support.FootContact.ForeFootStartPosition = ToFPoint3D(window.ForeFootStartPosition);
                    support.FootContact.ForeFootEndPosition = ToFPoint3D(window.ForeFootEndPosition);
                }
            }
            // The test counts its supports of each side, which the gait selections of tests read.
            test.LeftSupportCount = test.FootSupports.Count(s => s.Side == Side.Left);
            test.RightSupportCount = test.FootSupports.Count(s => s.Side == Side.Right);
        }

        /// <summary>
        /// Copies x, y and z componentwise.
        /// </summary>
        static FPoint3D ToFPoint3D(SPoint3D point) => new FPoint3D(point.x, point.y, point.z);

        /// <summary>
        /// A missing point becomes SPoint3D.badMarker rather than null, so the window always holds
        /// a point.
        /// </summary>
        static SPoint3D ToSPoint3D(FPoint3D point) => point == null ? SPoint3D.badMarker : new SPoint3D(point.X, point.Y, point.Z);

        #endregion

        #region GetFootSupport

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DocClasses.Gait.FootSupport GetFootSupport()
        {
            // Without a stored FootContact, the support gets a default-constructed window.
            FootContactWindow window = new FootContactWindow();
            if (FootContact != null)
            {
                window = new FootContactWindow(FootContact.Start, FootContact.End, Name);
                // A missing terminal stance start falls back to the contact's end. For example, a
                // contact from 120 to 180 with no value gives 180.
                window.terminalStanceStart = FootContact.TerminalStanceStart ?? FootContact.End;
                window.StartPosition = ToSPoint3D(FootContact.StartPosition);
                window.EndPosition = ToSPoint3D(FootContact.EndPosition);
                window.ForeFootStartPosition = ToSPoint3D(FootContact.ForeFootStartPosition);
                window.ForeFootEndPosition = ToSPoint3D(FootContact.ForeFootEndPosition);
            }
            // A null Start or TerminalStanceStart becomes 0.
            DocClasses.Gait.FootSupport support = new DocClasses.Gait.FootSupport(window, (DocClasses.Gait.Side)(int)Side)
            {
                Name = Name,
                Start = Start ?? 0,
                TerminalStanceStart = TerminalStanceStart ?? 0,
            };
            // Reverse of the copy in RecordFootSupports: each shared value of this entity is
            // written to the gait support's property of the same name.
            foreach (PropertyInfo parameter in sharedParameters)
                typeof(DocClasses.Gait.FootSupport).GetProperty(parameter.Name).SetValue(support, parameter.GetValue(this));
            return support;
        }

        #endregion
    }
}

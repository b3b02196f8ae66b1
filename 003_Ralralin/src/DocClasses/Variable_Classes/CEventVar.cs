using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Ralralin.DocClasses.AD_Classes;
using Ralralin.DocClasses.TimeEventClasses;
using Ralralin.Utility_classes;

namespace Ralralin.DocClasses.Variable_Classes
{
    /// <summary>
    /// CEventVar: "Event" variables
    /// </summary>
    public class CEventVar : CVariable
    {
        /// <summary>
        /// The low-level name and value are stored and serialised, but Calvar only matches on the
        /// high-level name.
        /// </summary>
        private string wLowLevelBaseEventName = "";
        private string wHighLevelBaseEventName = "";

        private double wLowLevelValue = 0;
        private double wHighLevelValue = 1;

        // this is a list of tuples, each tuple containing 2 objects
        // 0 - Item1 - the frame, 1 - Item2 - the value of the acquired data
        private List<Tuple<int, double>> bufferedMomentaryLevel = new List<Tuple<int, double>>();

        /// <summary>
        /// Xml representation of a [CEventVar]
        /// </summary>
        public const string XmlElem_CEventVar = "CEventVar";

        /// <summary>
        /// The event name to take into account as a "0 Level" (for momentary events only)
        /// </summary>
        public string LowLevelBaseEventName
        {
            get { return wLowLevelBaseEventName; }
            set { wLowLevelBaseEventName = value; }
        }

        /// <summary>
        /// The numeric value to return when acquired events level eq low level
        /// </summary>
        public double LowLevelValue
        {
            get { return wLowLevelValue; }
            set { wLowLevelValue = value; }
        }

        /// <summary>
        /// The event name to take into account as a "1 Level" (for momentary events only)
        /// </summary>
        public string HighLevelBaseEventName
        {
            get { return wHighLevelBaseEventName; }
            set { wHighLevelBaseEventName = value; }
        }

        /// <summary>
        /// The numeric value to return when acquired events level eq high level
        /// </summary>
        public double HighLevelValue
        {
            get { return wHighLevelValue; }
            set { wHighLevelValue = value; }
        }

        /// <summary>
        /// Make a deep copy of the current instance
        /// </summary>
        /// <returns>
        /// new [CEventVar] instance
        /// </returns>
        public override CVariable Copy()
        {
            CEventVar hisVar = new CEventVar();
            hisVar.Copy(this);
            return hisVar;
        }

        /// <summary>
        /// Copy the [aVariable] settings to the current instance
        /// </summary>
        /// <param name="aVariable">
        /// Model [CEventVar]
        /// </param>
        public override void Copy(CVariable aVariable)
        {
            CEventVar hisVar = aVariable as CEventVar;
            if (hisVar != null)
            {
                base.Copy(aVariable);
                LowLevelBaseEventName = hisVar.LowLevelBaseEventName;
                LowLevelValue = hisVar.LowLevelValue;
                HighLevelBaseEventName = hisVar.HighLevelBaseEventName;
                HighLevelValue = hisVar.HighLevelValue;
            }
        }

        /// <summary>
        /// Do nothing #==> all initializations are done in the GetFrom
        /// </summary>
        public override void PrepareBeforeUsing()
        {
            //do nothing !
        }

        /// <summary>
        /// Get the Event FV value & put it into valeur ...
        /// </summary>
        /// <param name="valeur"></param> The value the caller is requestion (valid for both moments and intervals, when it is an interval, valeur = 0 no/1 yes
        /// <returns></returns>
        public override bool Calvar(int index, out double valeur)
        {
            valeur = 0;

            // The index is useless: we always rely on the time for acquiring the sample to be shown...
            double time = document.GetCurrentTime();

            // let's find the events ...
            foreach (TimeEvent evt in document.TimeEvents)
            {
                string eventName = evt.Name;
                if (HighLevelBaseEventName.Equals(eventName))
                {
                    if (IsMomentaryEvent(evt))
                    {
                        // buffer up the lowlevel[first frame] and highlevel[second frame]momentary events so that this check is done only once
                        var bufferedMomentaries = this.bufferedMomentaryLevel;
                        if (bufferedMomentaries.Any())
                        {
                            // When the current event is already buffered, nothing is recomputed
                            // and the else branch is skipped.
                            var (level, frame) = GetValue(evt);
                            if (bufferedMomentaries.Any(x => x.Item1 == frame && x.Item2 == level))
                            {
                                // already buffered
                                valeur = level;
                            }
                            else
                            {
                                int eventFrame;
                                (valeur, eventFrame) = GetValue(evt);
                                double eventValue = valeur;

                                // This looks for an earlier entry whose value differs and whose
                                // frame is at or below the new event frame.
                                var item = bufferedMomentaries.FirstOrDefault(x => x.Item2 != eventValue && x.Item1 <= eventFrame);

                                // adding the level when last event happened and the value of the event
                                bufferedMomentaries.Add(new Tuple<int, double>(eventFrame, valeur));

                                // re-calculate the frequency
                                var globalSamplingRate = GetRate();
                                if (item != null && item.Item1 != eventFrame)
                                {
                                    // The fill count is at least the animation sample count. A
                                    // zero frame gap is skipped above.
                                    var fillFrames = Math.Max(globalSamplingRate / ((eventFrame - item.Item1) / (double)bufferedMomentaryLevel.Count), document.GetNbImage());

                                    var newTotCount = bufferedMomentaryLevel.Count + globalSamplingRate / (double)eventFrame;

                                    // expand the collection with intermediate values
                                    for (int i = 0; i < fillFrames; i++)
                                    {
                                        // The interpolation steps from the earlier value toward
                                        // the new one. It is rounded away from zero according to
                                        // the sign of the new value.
                                        var value = valeur < 0 ? Math.Floor(item.Item2 - (item.Item2 - valeur) / newTotCount * (bufferedMomentaryLevel.Count + i + 1)) : Math.Ceiling(item.Item2 - (item.Item2 - valeur) / newTotCount * (bufferedMomentaryLevel.Count + i + 1));
                                        bufferedMomentaryLevel.Add(new Tuple<int, double>(eventFrame + 1 + i, value)); // the event is added after the array was redefined
                                    }
                                }

                                // reorder the collection
                                bufferedMomentaryLevel = bufferedMomentaryLevel.OrderBy(x => x.Item1).ToList();

                                foreach (double value in bufferedMomentaryLevel.Select(x => x.Item2))
                                {
                                    Debug.WriteLine($"Level Frame {time:F06}: {value:F06}");
                                }
                            }
                        }
                        else
                        {
                            // new collection
                            var item2 = GetValue(evt).Item1;
                            // First entry: frame 0 for a positive first value, otherwise the value
                            // plus 1.
                            var item1 = (int)(item2 > 0 ? 0 : item2 + 1);

                            double value = item2 < 0 ? -1 : 0;
                            // occur at the beginning of the animation
                            bufferedMomentaryLevel.Add(new Tuple<int, double>(item1, value));

                            // compute how many frames are needed
                            var globalSamplingRate = GetRate();
                            // No padding is added when the value or the start frame is 0, or when
                            // the two are equal.
                            var totFrames = (item2 == 0 || item1 == 0 || item2 == item1 ? 0 : Math.Max(globalSamplingRate / (item2 - item1), document.GetNbImage()));
                            // expand the collection with intermediate values
                            for (int i = 0; i < totFrames; i++)
                            {
                                bufferedMomentaryLevel.Add(new Tuple<int, double>(item1 + 1 + i, value)); // the event is added after the array was redefined
                            }

                            // reorder the collection
                            bufferedMomentaryLevel = bufferedMomentaryLevel.OrderBy(x => x.Item1).ToList();

                            foreach (double theValue in bufferedMomentaryLevel.Select(x => x.Item2))
                            {
                                Debug.WriteLine($"Level Frame {time:F06}: {theValue:F06}");
                            }
                        }

                        if (bufferedMomentaryLevel.Any())
                        {
                            // The displayed time is floored and matched to the nearest buffered
                            // frame. The index argument is not used.
                            int nearestFrame = FindClosestIndex(bufferedMomentaryLevel, Math.Floor(time));

                            valeur = bufferedMomentaryLevel[nearestFrame].Item2;
                        }

                        break;
                    }
                    else //interval event
                    {
                        //test if an event occurs
                        valeur = (time >= evt.Time - evt.DelayBefore && time < evt.Time + evt.DelayAfter) ? 1 : 0; //logical ok
                        break;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// A momentary event has no delay before or after its time; the others span an interval.
        /// </summary>
        static bool IsMomentaryEvent(TimeEvent evt)
        {
            return evt.DelayBefore == 0 && evt.DelayAfter == 0;
        }

        /// <summary>
        /// The level an event brings (high for the high-level event, low for the low-level one) and
        /// the image where it happens.
        /// </summary>
        (double, int) GetValue(TimeEvent evt)
        {
            double level = evt.Name == LowLevelBaseEventName ? LowLevelValue : HighLevelValue;
            return (level, document.ConvTimeToImage((double)evt.Time));
        }

        /// <summary>
        /// Index of the buffered level whose frame is the nearest to the frame given.
        /// </summary>
        static int FindClosestIndex(List<Tuple<int, double>> levels, double frame)
        {
            int closest = 0;
            for (int i = 1; i < levels.Count; i++)
                if (Math.Abs(levels[i].Item1 - frame) < Math.Abs(levels[closest].Item1 - frame))
                    closest = i;
            return closest;
        }

        #region XML-functions
        /// <summary>
        /// Registers the four level keys together with the element name.
        /// </summary>
        public static void CompleteDictionary(XmlDictionary dictionary)
        {
            CVariable.CompleteDictionary(dictionary);

            dictionary.AddKeys(new string[]
            {
                XmlElem_CEventVar,

                VarType.LOW_LEVEL_BASE_EVENT_NAME_TYPE.ToString(),
                VarType.LOW_LEVEL_VALUE_TYPE.ToString(),
                VarType.HIGH_LEVEL_BASE_EVENT_NAME_TYPE.ToString(),
                VarType.HIGH_LEVEL_VALUE_TYPE.ToString()
            });
        }

        public override void LoadFromXml(XmlReader reader)
        {
            base.LoadFromXml(reader);
            // The levels are in the class's own element, inside the variable's one (see PutTo).
            reader.ReadToFollowing(XmlElem_CEventVar);

            //read the private variables
            LowLevelBaseEventName = reader.GetAttribute(VarType.LOW_LEVEL_BASE_EVENT_NAME_TYPE);
            LowLevelValue         = reader.GetDoubleAttribute(VarType.LOW_LEVEL_VALUE_TYPE);
            HighLevelBaseEventName = reader.GetAttribute(VarType.HIGH_LEVEL_BASE_EVENT_NAME_TYPE);
            HighLevelValue        = reader.GetDoubleAttribute(VarType.HIGH_LEVEL_VALUE_TYPE);
        }

        public override void PutTo(XmlWriter writer)
        {
            base.PutTo(writer);

            //write the private variables
            writer.WriteStartElement(XmlElem_CEventVar);
            {
                writer.WriteAttribute(VarType.LOW_LEVEL_BASE_EVENT_NAME_TYPE, LowLevelBaseEventName);
                writer.WriteAttribute(VarType.LOW_LEVEL_VALUE_TYPE, LowLevelValue);
                writer.WriteAttribute(VarType.HIGH_LEVEL_BASE_EVENT_NAME_TYPE, HighLevelBaseEventName);
                writer.WriteAttribute(VarType.HIGH_LEVEL_VALUE_TYPE, HighLevelValue);
            }
            writer.WriteEndElement(); //XmlElem_CEventVar
        }
        #endregion
    }
}

/*
 * Keeps an ordered list of time events together with a sorted list of category names, and raises
 * CategoriesChanged when a new name is registered. Events enter through Add, either directly,
 * through AddRange, from C3D event parameters, from XML, or from a versioned binary stream; Add
 * gives each event a category and registers it. Query methods find events by name, name prefix,
 * category or nearest time, mostly skipping hidden events and negative times, and the gait methods
 * pair start and end events into foot contact windows. Image export walks the events whose
 * per-camera clips are non-null and writes one file per clip, optionally rescaled, or one animated
 * GIF per camera. The second half writes the list as text or binary XML through a shared string
 * dictionary, and reads an older binary layout field by field according to its version number.
 */
using Ralralin.DocClasses.Gait;
using Ralralin.Utility_classes;
using System;
using System.Collections.Generic;
using System.Xml;
using System.Linq;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using Ralralin.Document_Forms.ImportExport;

namespace Ralralin.DocClasses.TimeEventClasses
{
    public partial class CTimeEventArray : BindingList<TimeEvent>
    {
        private float _lastTimeEvent;
        private float _lastTime;
        /// <summary>
        /// Decides whether Clone keeps VideoImage-shaped events: they are kept only when this is
        /// true.
        /// </summary>
        private bool _noUI;
        /// <summary>
        /// Document that supplies the reference times and the time validation; it is null when the
        /// array was built with the parameterless constructor.
        /// </summary>
        private IDocument _doc;
        /// <summary>
        /// Set to true for the duration of the XML read in LoadFromXml.
        /// </summary>
        private bool _loading;
        /// <summary>
        /// Category names without duplicates. Add and AddCategories keep the list sorted, while
        /// LoadFromXml may refill it in file order.
        /// </summary>
        List<string> _categories;
        /// <summary>
        /// Backing delegate for the CategoriesChanged event; it is invoked directly by Add,
        /// AddCategories and StaticMeasures_ListChanged.
        /// </summary>
        EventHandler _categoriesChanged;

        public CTimeEventArray(IDocument aDoc, bool noUI = false)
        {
            _doc = aDoc;
            _loading = false;
            _noUI = noUI;
            _categories = new List<string>();
        }

        /// <summary>
        /// Delegates with no document and with the UI enabled, so every document-dependent member
        /// needs a document assigned by another route.
        /// </summary>
        public CTimeEventArray() : this(null)
        {
        }



        /// <summary>
        /// Each event's clips are flagged before base.Clear, because once the list is empty the
        /// events can no longer be reached through this list.
        /// </summary>
        public override void Clear()
        {
            // Before clearing the time Event set all images as dirty
            foreach (TimeEvent te in this)
                te.ClipsToClear();
            // Then clear the time event
            base.Clear();
            // The category names go as well, so the next Add registers its category again from an
            // empty list.
            _categories.Clear();
        }

        public TimeEvent GetLastItem()
        {
            // An empty list gives null rather than throwing.
            if (Count == 0)
                return null;
            else
                return this[Count - 1];
        }


        /// <summary>
        /// On an added item, a null category becomes "None" and an unknown name is registered, as
        /// Add does, but a new name of zero length is registered here too. Other change types only
        /// reset the two float fields.
        /// </summary>
        public void StaticMeasures_ListChanged(object sender, BindingListChangeEventArgs e)
        {
            _lastTimeEvent = 0; _lastTime = 0;

            if (e.ListChanged == System.ComponentModel.ListChangedType.ItemAdded)
            {
                TimeEvent te = e.NewItem as TimeEvent;
                if (te is null)
                    return;
                if (te.Category == null)
                    te.Category = "None";
                if (!_categories.Contains(te.Category))
                {
                    _categories.Add(te.Category);
                    _categories.Sort();
                    try
                    {
                        // Any exception thrown by a subscriber is swallowed here, whereas Add and
                        // AddCategories let it propagate.
                        _categoriesChanged?.Invoke(this, null);
                    }
                    catch
                    {
                    }
                }
            }
        }

        public bool Loading
        {
            get { return _loading; }
            set { _loading = value; }
        }


        public void AddC3DEvents(EVENT_PARAMS c3dEvents)
        {
            // Only the last used slot (Used - 1) of the label, time and display-format arrays is
            // read, so callers add events one slot at a time.
            string name = c3dEvents.labels[c3dEvents.Used - 1].Trim();

            // Labels with more than three '~' parts begin, after an optional empty part, with
            // three numeric character codes that become the description, followed by a shape code,
            // then the category, then a hexagon sub-code.
            string[] nameSplit = name.Split('~');
            int shapeStart = 0;
            string description = "";
            if (nameSplit.Length > 3)
            {
                // A leading '~' gives an empty first part, which shifts every later position by
                // one.
                if (nameSplit[0] == "")
                    shapeStart++;
                for (int i = shapeStart; i < shapeStart + 3; i++)
                    description += Convert.ToChar(Convert.ToInt16(nameSplit[i])).ToString();
                shapeStart += 3;
            }

            TimeEvent.Shapes shape = TimeEvent.Shapes.Hexagon;
            // When the part at shapeStart is not a short number, the shape stays Hexagon. A
            // single-part label becomes the description. A single part that is numeric becomes the
            // shape code instead, and the description stays empty.
            if (nameSplit.GetLength(0) > shapeStart && short.TryParse(nameSplit[shapeStart], out short shapeCode))
                shape = (TimeEvent.Shapes)shapeCode;
            else if (nameSplit.Length == 1)
                description = name;     // a plain label ("RHS", "Foot Strike")

            string category = null;     // none given: Add puts the event in "None"
            // The category sits one part after the shape code for MedioLat and two parts after it
            // otherwise. For example, in "~65~66~67~5~x~Cat" shapeStart ends at 4 and the category
            // is part 6, "Cat".
            int catgStart = shapeStart + (shape == TimeEvent.Shapes.MedioLat ? 1 : 2);
            if (nameSplit.GetLength(0) > catgStart)
            {
                category = nameSplit[catgStart];
                AddCategories(new[] { category });
            }

            // Only events that are still Hexagon take a sub-code from the part after the category.
            // Codes other than Stim, FS and FTF leave the shape as Hexagon, and a non-numeric part
            // throws.
            if (shape == TimeEvent.Shapes.Hexagon && (catgStart + 1) < nameSplit.GetLength(0))
            {
                switch ((enumHexagonCategories)Convert.ToInt16(nameSplit[catgStart + 1]))
                {
                    case enumHexagonCategories.Stim: shape = TimeEvent.Shapes.Line; break;
                    case enumHexagonCategories.FS: shape = TimeEvent.Shapes.FootStrike; break;
                    case enumHexagonCategories.FTF: shape = TimeEvent.Shapes.FootToFloor; break;
                }
            }

            // minutes and seconds
            float time = 60f * c3dEvents.times[0, c3dEvents.Used - 1] + c3dEvents.times[1, c3dEvents.Used - 1];
            // The grey level comes from the display format and is used for all three channels. A
            // value outside 0 to 255 makes Color.FromArgb throw.
            int c1 = System.Convert.ToInt16(c3dEvents.displayFormats[0, c3dEvents.Used - 1]);
            System.Drawing.Color color = System.Drawing.Color.FromArgb(c1, c1, c1);
            // Add returns the index the event landed at, which is used to clear IsNew on the
            // stored item.
            int idx = Add(new TimeEvent(shape, color, description, category, time) { Name = description, c3dLabel = name });
            this[idx].IsNew = false;
        }

        public bool NoUI
        {
            get { return _noUI; }
            private set { _noUI = value; }
        }

        public void ReorderTimeEvent() => Sorting(new TimeEvent.TimeEventComparer());

        /// <summary>
        /// Returns the first index at or after fromIndex that is visible and has a non-negative
        /// time, in list order rather than by smallest time. When nothing qualifies it returns -1,
        /// and timeMini is also -1.
        /// </summary>
        public int FindFirstEvent(out float timeMini, int fromIndex)
        {
            timeMini = -1.0f;
            int result = -1;

            for (int i = fromIndex; i < base.Count; i++)
            {
                if (this[i].Visible == false || this[i].Time < 0)
                    continue;

                timeMini = this[i].Time;
                result = i;
                break;
            }

            return result;
        }

        public float GetRelativeTime(int TimeEventNumber, bool relativeToStart)
        {
            // If this is the first time event and relativeToStart is true, return 0
            // Use docEvents.FirstNonStimTime (cached in docEvents) instead of searching for 
            // the non stim, non neg time.
            TimeEvent te;

            // The first-index and last-index cases return 0 before the event is even read.
            if (relativeToStart && TimeEventNumber == 0)
                return 0;

            if (!relativeToStart && TimeEventNumber == Count - 1)
                return 0;

            te = this[TimeEventNumber];
            // Hidden events, negative times and Line shapes all count as having no relative time.
            if (te.Visible == false || te.Time < 0 || te.Shape == TimeEvent.Shapes.Line)
                return 0;

            // A negative FirstNonStimTime is treated as 0. For example, with FirstNonStimTime 1.5
            // and a time of 4, the result is 2.5; measured from the end with FinalTime 10, the
            // result is 6.
            if (relativeToStart)
                return te.Time - (_doc.DocEvents.FirstNonStimTime >= 0 ? _doc.DocEvents.FirstNonStimTime : 0);

            return _doc.DocEvents.FinalTime - te.Time;
        }


        /// <summary>
        /// Uses an exact, case-sensitive comparison and returns the first match in list order, or
        /// null.
        /// </summary>
        public TimeEvent FindByName(string name)
        {
            foreach (TimeEvent timeEvent in this)
                if (timeEvent.Name == name)
                    return timeEvent;
            return null;
        }

        public TimeEvent FindByShortName(string shortName)
        {
            foreach (TimeEvent timeEvent in this)
                if (timeEvent.ShortName == shortName)
                    return timeEvent;
            return null;
        }



        /// <summary>
        /// Only visible events with non-negative times whose VideoTime flag equals videoTime are
        /// considered. From these it keeps the latest event at or before the given time and the
        /// earliest event after it.
        /// </summary>
        public TimeEvent FindByTime(float time, bool videoTime = false)
        {
            TimeEvent teMin = null, teMax = null;

            foreach (TimeEvent te in this)
            {
                // If it's not visible, skip this event
                if (!te.Visible)
                    continue;
                // Also skip it if it has no time. Let's see...
                if (te.Time < 0.0f)
                    continue;

                if (te.VideoTime == videoTime)
                {
                    if (te.Time <= time && (teMin is null || te.Time > teMin.Time))
                        teMin = te;

                    if (te.Time > time && (teMax is null || te.Time < teMax.Time))
                        teMax = te;
                }
            }

            if (teMin is null)
                return teMax;
            if (teMax is null)
                return teMin;

            // On a tie the earlier event wins. With events at 1.0 and 3.0, a time of 2.0 returns
            // the 1.0 event and a time of 2.5 returns the 3.0 event. When only one side exists,
            // that side is returned; when neither exists, null is returned.
            return time - teMin.Time <= teMax.Time - time ? teMin : teMax;
        }

        /// <summary>
        /// Returns the latest visible, non-negative event strictly before the given time whose name
        /// starts with nameStart. An empty nameStart always yields null. Among equal times, the
        /// earliest in list order is kept.
        /// </summary>
        public TimeEvent FindEventBefore(float time, string nameStart)
        {
            float teTime = float.MinValue;
            TimeEvent resTE = null;

            foreach (TimeEvent te in this)
                if (te.Visible && te.Time >= 0.0f && (te.Time < time && te.Time > teTime))
                    if (!nameStart.Equals("") && te.Name.StartsWith(nameStart))
                    {
                        resTE = te;
                        teTime = resTE.Time;
                    }
            return resTE;
        }

        /// <summary>
        /// Same search as FindEventBefore, but it matches the category case-insensitively instead
        /// of a name prefix. An empty category yields null.
        /// </summary>
        public TimeEvent FindEventBeforeWithCat(float time, string category)
        {
            float teTime = float.MinValue;
            TimeEvent resTE = null;

            foreach (TimeEvent te in this)
                if (te.Visible && te.Time >= 0.0f && (te.Time < time && te.Time > teTime))
                    if (!category.Equals("") && string.Equals(te.Category, category, StringComparison.OrdinalIgnoreCase))
                    {
                        resTE = te;
                        teTime = resTE.Time;
                    }
            return resTE;
        }

        /// <summary>
        /// Returns the earliest visible, non-negative event strictly after the given time with the
        /// name prefix. Unlike FindEventBefore, an empty nameStart matches every name.
        /// </summary>
        public TimeEvent FindEventAfter(float time, string nameStart)
        {
            float teTime = float.MaxValue;
            TimeEvent resTE = null;

            foreach (TimeEvent te in this)
            {
                if (te.Visible && te.Time >= 0.0f && te.Time > time && te.Time < teTime && te.Name.StartsWith(nameStart))
                {
                    resTE = te;
                    teTime = resTE.Time;
                }
            }

            return resTE;
        }

        public List<string> Categories
        {
            // Returns the live list, so a caller that changes it changes this array's categories
            // directly; LoadFromXml relies on this when it clears the list.
            get { return _categories; }
            private set { _categories = value; ; }
        }

        /// <summary>
        /// The events as a list.
        /// </summary>
        public List<TimeEvent> TimeEvents => this.ToList();

        /// <summary>
        /// The categories with their events read from this array; the selected one keeps its flag.
        /// </summary>
        public List<TimeEventCategory> TimeEventCategories
        {
            get
            {
                // CheckCategories runs first, so every category still used by an event appears
                // even after the list was replaced by a load.
                CheckCategories();
                // New TimeEventCategory objects are built on every read. Only the category whose
                // name equals the selected name gets the selected flag.
                return _categories.Select(name =>
                {
                    var tec = new TimeEventCategory(name, name == _selectedCategory) { Owner = this };
                    // Each category's TimeEvents list is filled from whatever that category's own
                    // enumerator yields.
                    IEnumerator<TimeEvent> e = tec.GetEnumerator();
                    while (e.MoveNext())
                        tec.TimeEvents.Add(e.Current);
                    return tec;
                }).ToList();
            }
        }

        private string _selectedCategory;

        /// <summary>
        /// Selects the category new events go to; null selects none.
        /// </summary>
        public void SelectCategory(TimeEventCategory category)
        {
            // Only the name is stored, so the selection survives the category objects being
            // rebuilt on each read of TimeEventCategories.
            _selectedCategory = category?.Name;
        }

        public event EventHandler CategoriesChanged
        {
            add { _categoriesChanged += value; }
            remove { _categoriesChanged -= value; }
        }

        /// <summary>
        /// Registers every non-null category found on the events; an empty array returns before any
        /// work is done.
        /// </summary>
        public void CheckCategories()
        {
            if (this.Count == 0)
                return;
            string[] strings = this.Select((te) => te.Category).Where((cat) => cat != null).ToArray();
            AddCategories(strings);

        }

        /// <summary>
        /// Names that are already present and empty names are skipped. The list is sorted and
        /// CategoriesChanged is raised once, only if at least one name was added.
        /// </summary>
        public void AddCategories(string[] categories)
        {
            bool added = false;
            foreach (string cat in categories)
            {
                if (!_categories.Contains(cat) && cat.Length != 0)
                {
                    _categories.Add(cat);
                    added = true;
                }
            }
            if (added)
            {
                _categories.Sort();
                _categoriesChanged?.Invoke(this, null);
            }
        }

        /// <summary>
        /// Scans in list order rather than time order, comparing categories case-insensitively. A
        /// start event opens or replaces the pending start, and the next end event closes the pair.
        /// For example, the categories A, A, E, E, with A as the start and E as the end, give one
        /// pair: the second A with the first E.
        /// </summary>
        public List<(TimeEvent start, TimeEvent end)> FindTimeZones(string startCateg1, string endCateg, float deltaTime = 2000, string startCateg2 = null)
        {
            List<(TimeEvent, TimeEvent)> result = new List<(TimeEvent, TimeEvent)>();

            TimeEvent teStart = null;
            bool startFound = false;

            foreach (TimeEvent te in this)
                if (string.Equals(te.Category, startCateg1, StringComparison.OrdinalIgnoreCase) ||
                    (startCateg2 != null && string.Equals(te.Category, startCateg2, StringComparison.OrdinalIgnoreCase)))
                {
                    teStart = te;
                    startFound = true;
                    // The continue keeps a start event from being tested as an end, even when the
                    // start and end categories are the same.
                    continue;
                }
                else
                    if (startFound && string.Equals(te.Category, endCateg, StringComparison.OrdinalIgnoreCase))
                {
                    result.Add((teStart, te));
                    startFound = false;
                }

            return result;

        }

        public override int Add(TimeEvent item)
        {
            // The event is stored before its category is defaulted, and the returned index is the
            // one base.Add reports.
            int result = base.Add(item);
            if (item.Category == null)
                item.Category = "None";
            // An empty category is kept on the event but never registered. The stop events made by
            // TimeEventStopsChanged use this.
            if (!_categories.Contains(item.Category) && (item.Category.Length != 0))
            {
                _categories.Add(item.Category);
                _categories.Sort();
                _categoriesChanged?.Invoke(this, null);
            }

            return result;
        }

        /// <summary>
        /// Goes through Add one event at a time, so each new category is registered and raises its
        /// own CategoriesChanged.
        /// </summary>
        public override void AddRange(IEnumerable<TimeEvent> tes)
        {
            foreach (TimeEvent te in tes)
                Add(te);
        }

        /// <summary>
        /// Category names stay registered even when their last event is removed.
        /// </summary>
        public void RemoveRange(IEnumerable<TimeEvent> tes)
        {
            foreach (TimeEvent te in tes)
                Remove(te);
        }

        public CTimeEventArray Clone()
        {
            CTimeEventArray res = new CTimeEventArray(_doc, NoUI);
            // When the UI is in use, VideoImage-shaped events are left out of the clone; with NoUI
            // set, all events are kept.
            res.AddRange(NoUI ? this : this.Where((te) => te.Shape != TimeEvent.Shapes.VideoImage));
            return res;
        }

        public void SetTime(int timeEventIdx, float time, bool undoRedo = false)
        {
            // Outside undo/redo, a DocForm3 document validates the time. If the validator returns
            // any other value, the request is dropped rather than adjusted: asking for 5.0 when
            // the validator returns 4.8 leaves the time unchanged.
            if (!undoRedo && _doc is DocForm3)
            {
                if (time != (_doc as DocForm3).ValidateTimeEventTime(this[timeEventIdx], time))
                    return;
            }
            this[timeEventIdx].Time = time;
        }

        public void SetTime(TimeEvent timeEvent, float time, bool undoRedo = false)
        {
            // IndexOf gives -1 for an event that is not in this list, so the guard below turns
            // that case into a silent return.
            int i = IndexOf(timeEvent);

            // The DLL user may call with an index out of range
            if (i < 0 || i >= Count)
                return;

            SetTime(i, time, undoRedo);
        }

        public void SetShape(int TimeEventNumber, TimeEvent.Shapes shape)
        {
            this[TimeEventNumber].Shape = shape;
        }

        public void SetColor(int TimeEventNumber, System.Drawing.Color color)
        {
            this[TimeEventNumber].Color = color;
        }

        /// <summary>
        /// When the fields 'Stop1' and 'NoStop' are changed inside the CTimeEvent this
        /// function is responsible for adjusting the other related time events.
        /// </summary>
        /// <param name="timeEvent"></param>
        public void TimeEventStopsChanged(TimeEvent timeEvent)
        {
            // Only events with a time strictly later than the given event are examined, both for
            // clearing and for detecting an existing stop.
            if (timeEvent.NoStop)
            {
                // remove everypossible Stop after this point because we are no stopping freely

                for (int i = 0; i < this.Count; i++)
                    if (this[i].Stop1 && this[i].Time > timeEvent.Time)
                    {
                        this[i].Stop1 = false;
                    }
            }
            else
            {
                // Add a Stop only if none exist after this point

                bool add = true;
                for (int i = 0; i < this.Count; i++)
                    if (this[i].Stop1 && this[i].Time > timeEvent.Time)
                    {
                        add = false;
                        break;
                    }

                if (add)
                {
                    // The parameter is replaced by a shallow clone, so the event passed in keeps
                    // its own name, stop flag and category.
                    timeEvent = timeEvent.ShallowClone();
                    timeEvent.Name = "Stop1;";
                    timeEvent.Stop1 = true;
                    // An empty category keeps the added stop event out of the category list,
                    // because Add skips names of zero length.
                    timeEvent.Category = "";
                    Add(timeEvent);
                }
            }
        }

        public void CheckTimeLimits(float timeLimit)
        {
            // Walks backwards so that removing an item does not shift the indexes still to be
            // visited. An event exactly at timeLimit is kept.
            for (int i = this.Count - 1; i >= 0; i--)
                if (this[i].Time > timeLimit)
                    Remove(this[i]);
        }

        /// <summary>
        /// Performs the same clip flagging that Clear does, but keeps the events.
        /// </summary>
        public void SetImagesDirty()
        {
            foreach (TimeEvent te in this)
                te.ClipsToClear();
        }

        /// <summary>
        /// Counts the events holding a clip for one camera index.
        /// </summary>
        public int CountTEWithImageToUpdate(int nuCamera)
        {
            int res = 0, max = Count;
            for (int aTimeEventIdx = 0; aTimeEventIdx < max; aTimeEventIdx++)
                if (!(this[aTimeEventIdx].Clips[nuCamera] is null))
                    res++;

            return res;
        }

        public int NextTEWithImagesToUpdate(int nuCamera, int after)
        {
            // Passing -1 as after starts the search at index 0. The result is the next index with
            // a clip for that camera, or -1 when none is left.
            int i = after + 1, max = Count;
            for (; i < max; i++)
                if (!(this[i].Clips[nuCamera] is null))
                    break;
            return i >= max ? -1 : i;
        }

        /// <summary>
        /// Counts clips rather than events: two events with two cameras each give 4. SaveImages
        /// relies on this, so a value of 1 means exactly one clip in the whole list.
        /// </summary>
        public int CountTEWithImagesToUpdate()
        {
            int res = 0, max = Count;
            for (int aTimeEventIdx = 0; aTimeEventIdx < max; aTimeEventIdx++)
            {
                TimeEvent te = this[aTimeEventIdx];
                for (int camera = 0; camera < te.Clips.Length; camera++)
                    if (!(te.Clips[camera] is null))
                        res++;
            }

            return res;
        }

        /// <summary>
        /// Returns the next index after after whose event holds a clip for any camera, or -1 when
        /// none is left. The found flag carries the inner break out of the outer loop so that i
        /// stays on the match.
        /// </summary>
        public int NextTEWithImagesToUpdate(int after)
        {
            int i = after + 1, i1 = 0, max = Count;
            bool found = false;

            for (; i < max; i++)
            {
                TimeEvent te = this[i];
                for (int camera = 0; camera < te.Clips.Length; camera++)
                    if (!(te.Clips[camera] is null))
                    {
                        found = true;
                        break;
                    }
                if (found)
                    break;
            }
            return i >= max ? -1 : i;
        }

        private void ExportImages(System.IO.MemoryStream stream, TimeEvent timeEvent, int camera, float scale, string baseName)
        {
            // An event with no clip for this camera produces no file.
            if (timeEvent.Clips[camera] is null)
                return;
            BinaryReader reader = new BinaryReader(stream);
            stream.Position = 0;

            int offset = 10;

            // Builds the file-name tail from Number1, the cleaned name and the zero-based camera.
            // For example, baseName "trial", Number1 3, name "RHS" and camera 0 give "trial 3 RHS
            // cam #0.jpg".
            string nuFile = " " + timeEvent.Number1.ToString() + " " + ToFileNamePart(timeEvent.Name) + " cam #" + camera.ToString() + ".jpg";

            // The first four bytes are checked with ReadData. When the check fails, "Not
            // Recognised" is put in front of the name part, but the data written to the file is
            // the same.
            uint magicNumber = reader.ReadUInt32();
            if (!ReadData.IsMagicNumberVerified(magicNumber))
            {
                nuFile = "Not Recognised" + nuFile;
                offset = 0;
            }


            System.IO.Stream file = new System.IO.FileStream(baseName + nuFile, System.IO.FileMode.Create, System.IO.FileAccess.Write);
            BinaryWriter bw = new BinaryWriter(file);
            // Rewinds after the magic-number read so that the whole stream, from byte 0, is copied
            // into the file.
            stream.Position = 0;

            int bytesLength = (int)(stream.Length);

            byte[] bytes = new byte[bytesLength];
            int count = stream.Read(bytes, 0, bytesLength);

            bw.Write(bytes);
            file.Close();

        }

        /// <summary>
        /// Replaces every character that Path.GetInvalidFileNameChars reports with '_', so "L/R"
        /// becomes "L_R". Null and empty names are returned as they are.
        /// </summary>
        private static string ToFileNamePart(string name)
        {
            if (string.IsNullOrEmpty(name))
                return name;
            char[] invalid = Path.GetInvalidFileNameChars();
            char[] chars = name.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                if (Array.IndexOf(invalid, chars[i]) >= 0)
                    chars[i] = '_';
            return new string(chars);
        }

        public void SaveImages(string fileName, ExportTEImagesFormat imageFormat, float scale)
        {
            string contentType = "", fileExt = "";
            switch (imageFormat)
            {
                case ExportTEImagesFormat.GIF:
                    contentType = "Graphics Interchange Format (GIF) files|*.gif";
                    fileExt = "gif";
                    break;
                case ExportTEImagesFormat.JPEG:
                    contentType = "JPEG files|*.jpg";
                    fileExt = "jpg";
                    break;
                case ExportTEImagesFormat.PNG:
                    contentType = "Portable Network Graphics (PNG) files|*.png";
                    fileExt = "png";
                    break;
                case ExportTEImagesFormat.TIFF:
                    contentType = "Tag Image File Format (TIFF) files|*.tif";
                    fileExt = "tiff";
                    break;
                case ExportTEImagesFormat.PDF:
                    MessageBox.Show("PDF not supported yet");
                    break;
                default:
                    // An unknown format shows a message and ends the export before any file is
                    // written.
                    MessageBox.Show("SaveImages. Invalid Argument : imageFormat", "bug",
                    System.Windows.Forms.MessageBoxButtons.OK);
                    return;
            }

            Operation doc = DocClasses.DataDocument.CurrentDocument;
            // The current DocForm3 document is asked for the video image index at Time0 divided by
            // 100 before the clips are read.
            if (doc is DocForm3)
                (doc as DocForm3).m_VideoImages1.GetCurrentImageIndex((float)_doc.DocEvents.Time0 / 100.0f);

            int timeEventsWithImages = this.CountTEWithImagesToUpdate();


            if (imageFormat != ExportTEImagesFormat.GIF)
            {
                // Exactly one clip in the whole list goes through ExportImages under the chosen
                // name without its extension. Zero clips, or two and more, go to the multi-file
                // SaveImages.
                if (timeEventsWithImages == 1)
                {
                    int timeEventWithImages = this.NextTEWithImagesToUpdate(-1);
                    TimeEvent te = this[timeEventWithImages];
                    for (int camera = 0; camera < te.Clips.Length; camera++)
                        if (!(te.Clips[camera] is null))
                        {
                            byte[] imageBytes = te.Clips[camera].GetBytes();
                            // An empty clip ends the whole export, so any later cameras of the
                            // same event are not written either.
                            if (imageBytes.Length == 0)
                                return;
                            MemoryStream stream = new MemoryStream(imageBytes);
                            ExportImages(stream, te, camera, scale, Path.ChangeExtension(fileName, null));
                        }
                }
                else
                {
                    // Drops the last four characters as the extension, so "trial.png" becomes
                    // "trial".
                    string baseName = fileName.Remove(fileName.Length - 4);




                    this.SaveImages(baseName, scale);

                }
            }
            else
            {

                // A GIF export goes to SaveAnimatedGif with the extension removed, and that method
                // adds "#camera.gif" for each camera.
                this.SaveAnimatedGif(Path.ChangeExtension(fileName, null), scale);
            }

        }

        public void SaveAnimatedGif(string fileName, float scale)
        {
            // Does nothing when no event holds a clip. The time range runs from the first event
            // with clips to the last event in list order.
            int timeEventWithImages = NextTEWithImagesToUpdate(-1);
            if (timeEventWithImages < 0)
                return;

            TimeEvent teLast = this[Count - 1];

            float startTime = this[timeEventWithImages].Time, endTime = teLast.Time;

            teLast = this[timeEventWithImages];

            // The number of cameras is taken from the first event with clips, and each camera gets
            // its own file.
            for (int camera = 0; camera < teLast.Clips.Length; camera++)
            {
                // each camera's animation starts again at the first event with images
                timeEventWithImages = NextTEWithImagesToUpdate(-1);
                teLast = this[timeEventWithImages];
                // A camera whose clip is missing from the first event with images gets no GIF at
                // all.
                if (teLast.Clips[camera] is null)
                    continue;
                MemoryStream stream = new MemoryStream(teLast.Clips[camera].GetBytes());
                Image image = Image.FromStream(stream);

                // The GIF size is taken from the first frame's image.
                AnimatedGifWriter obj = new AnimatedGifWriter(fileName + "#" + camera + ".gif", image.Width, image.Height);

                // The step is 1000 divided by the frame rate, so 25 frames per second give 40.
                float frameTime = (1.0f / PublicSettings.OpenGL_Settings.FrameRate) * 1000.0f;
                bool finished = false;

                for (float time = startTime; time <= endTime; )
                {
                    // search for next TE with video
                    while (teLast.Clips[camera] is null)
                    {
                        timeEventWithImages = NextTEWithImagesToUpdate(timeEventWithImages);
                        if (timeEventWithImages < 0)
                        {
                            finished = true;
                            break;
                        }
                        teLast = this[timeEventWithImages];
                    }
                    if (finished)
                        break;

                    stream = new MemoryStream(teLast.Clips[camera].GetBytes());
                    image = Image.FromStream(stream);


                    if (image is null)
                        return;

                    obj.AddFrame(image);
                    time += frameTime;

                    // Once the advanced time reaches the next list event's time, the next event
                    // with any clip is taken and the time is reset to its time. For example, with
                    // events at 0 and 100 and a step of 40, the first event gives frames at 0, 40
                    // and 80, and the second event gives one frame at 100.
                    if (timeEventWithImages < (Count - 1) && time >= this[timeEventWithImages + 1].Time)
                    {
                        timeEventWithImages = NextTEWithImagesToUpdate(timeEventWithImages);
                        if (timeEventWithImages >= 0)
                        {
                            teLast = this[timeEventWithImages];
                            time = this[timeEventWithImages].Time;
                        }
                        else
                            break;
                    }
                }
                // Each camera's writer is closed before the next camera begins.
                obj.Close();
            }
        }

        public void SaveImages(string baseName, float scale)
        {
            // Adding 100 and dropping the first digit gives a two-digit index: event index 0 gives
            // "01" and index 9 gives "10".
            int prefix = 100;
            int timeEventWithImages = NextTEWithImagesToUpdate(-1);
            TimeEvent te;
            System.Drawing.Size imageSize = new System.Drawing.Size();

            while (timeEventWithImages >= 0)
            {
                te = this[timeEventWithImages];

                for (int camera = 0; camera < te.Clips.Length; camera++)
                {

                    if (te.Clips[camera] is null)
                        continue;

                    // searching if there's an image for that camera in this time event

                    byte[] bytes = te.Clips[camera].GetBytes();
                    MemoryStream stream = new MemoryStream(bytes);

                    // Cameras are numbered from 1 here, while ExportImages numbers them from 0.
                    // The extension is always ".jpg", even for unscaled clip bytes that are
                    // written as they are.
                    string nuFile = baseName + "_" + (prefix + (timeEventWithImages + 1)).ToString().Substring(1) + "_" + ToFileNamePart(te.Name) + " cam#" + (camera + 1) + ".jpg";

                    imageSize.Width = te.Clips[camera].Dim.Width;
                    imageSize.Height = te.Clips[camera].Dim.Height;

                    // Resize to requested scale by drawing the image into a scaled Bitmap.
                    if (scale != 1.0f)
                    {
                        Image image;
                        image = Image.FromStream(stream);
                        Bitmap bm = new Bitmap((int)(image.Width * scale), (int)(image.Height * scale));
                        Graphics g = Graphics.FromImage(bm);
                        g.DrawImage(image, 0, 0, bm.Width, bm.Height);
                        // Dispose of the Graphics and Bitmap object to save ressources
                        g.Dispose();
                        image.Dispose();

                        MemoryStream bmStream = new MemoryStream();

                        bm.Save(bmStream, System.Drawing.Imaging.ImageFormat.Jpeg);
                        imageSize.Height = bmStream.GetBuffer().Length;
                        imageSize.Width = imageSize.Height * 3;
                        stream = bmStream;
                    }

                    // Use the 'stream data' to output the image to the file 'nuFile.jpg'
                    {
                        byte[] streamArray;

                        FileStream fInput = null;
                        try
                        {
                            fInput = new FileStream(nuFile, FileMode.Create, FileAccess.Write);
                            streamArray = stream.ToArray();
                            fInput.Write(streamArray, 0, streamArray.Length);
                        }
                        catch (Exception exp)
                        {
                            // A file that cannot be written shows a message, and the export
                            // continues with the next clip.
                            MessageBox.Show(exp.Message);
                        }
                        finally
                        {
                            if (!(fInput is null))
                                fInput.Close();
                        }
                    }
                }
                // Moves on to the next event holding a clip for any camera, so events without
                // clips are skipped.
                timeEventWithImages = NextTEWithImagesToUpdate(timeEventWithImages);
            }
        }




        public Ralralin.DocClasses.Gait.GaitSpatioTemporalEventArgs AnalyseGait(int TravelLength = 6000)
        {
            var res = new Ralralin.DocClasses.Gait.GaitSpatioTemporalEventArgs();

            List<Gait.FootContactWindow> leftSteps, rightSteps;

            // Both sides share idx by reference, so after the right side's call it holds the right
            // side's start index.
            int idx = 0;
            leftSteps = GetFootContacts(Ralralin.DocClasses.Gait.Side.Left, ref idx);
            rightSteps = GetFootContacts(Ralralin.DocClasses.Gait.Side.Right, ref idx);

            return Ralralin.DocClasses.Gait.GaitSpatioTemporalEventArgs.Create(leftSteps, rightSteps, TravelLength);
        }

        public List<Ralralin.DocClasses.Gait.FootContactWindow> GetFootContacts(Ralralin.DocClasses.Gait.Side side, ref int startIdx)
        {
            List<Ralralin.DocClasses.Gait.FootContactWindow> contactWindows = new List<Ralralin.DocClasses.Gait.FootContactWindow>();

            // Contact windows start at events whose names begin with the side's start prefix, and
            // the first window begins at the earliest of them with a non-negative time.
            string nameStart = (side == Ralralin.DocClasses.Gait.Side.Left ? "GaitTimeZoneStartLeft" : "GaitTimeZoneStartRight");
            int timeEventsCount = Count;

            // Looking for the first time Event by category
            TimeEvent timeEventMini = null;

            // Find the absolute first "GaitTimeZoneStartLeft" or "GaitTimeZoneStartRight" event (depending side):
            float timeMini = -1;
            for (int i = 0; i < timeEventsCount; i++)
            {
                // This first search does not check Visible, whereas the FindEventAfter calls below
                // skip hidden events. startIdx is written only when a match is found.
                if (this[i].Name.StartsWith(nameStart) && this[i].Time >= 0.0f)
                {
                    if ((timeMini == -1) || (this[i].Time < timeMini))
                    {
                        timeMini = this[i].Time;
                        timeEventMini = this[i];
                        startIdx = i;
                    }
                }
            }

            while (timeEventMini != null)
            {
                TimeEvent teStart = timeEventMini;
                // The end prefix is formed from the enum's member name, for example
                // "GaitTimeZoneEndLeft".
                TimeEvent teEnd = FindEventAfter(teStart.Time, "GaitTimeZoneEnd" + side);
                TimeEvent nextTe = FindEventAfter(teStart.Time, nameStart);

                // With no end event, the next start closes the window. An end that comes no later
                // than the next start is kept. An end that comes after the next start stops the
                // scan. For example, starts at 1.0 and 2.0 with an end at 1.5 give the window 1.0
                // to 1.5, and the scan then stops at 2.0 because nothing follows it.
                if (teEnd is null)
                {
                    teEnd = nextTe;
                }
                else if ((nextTe is null) || (teEnd.Time <= nextTe.Time)) { }
                else
                    teEnd = null;

                if (teEnd is null)
                    break;

                Ralralin.DocClasses.Gait.FootContactWindow window =
                    new Ralralin.DocClasses.Gait.FootContactWindow(teStart.Time, teEnd.Time, teStart.Tag[0].ToString());
                contactWindows.Add(window);

                // Get the next Gait Start Time event after end TE (after this window was created)
                timeEventMini = nextTe;
            }

            return contactWindows;
        }
    }

}

namespace Ralralin.DocClasses.TimeEventClasses
{
    public partial class CTimeEventArray : BindingList<TimeEvent>
    {
        /// <summary>
        /// Name of the root element, used both when writing and when reading.
        /// </summary>
        public const string XmlElem_TimeEvents = "TimeEvents";
        /// <summary>
        /// Largest array the binary XML reader accepts (event images are stored as arrays).
        /// </summary>
        const int MaxArrayLength = 64 * 1024 * 1024;
        /// <summary>
        /// Set by GetXmlDictionary, which builds a new dictionary on each call and stores it here.
        /// </summary>
        static XmlDictionary _XmlDictionary = null;
        /// <summary>
        /// Binary XML refers to strings by their dictionary ids, and XmlDictionary gives ids in the
        /// order the strings are added. The reader and the writer must therefore build this list
        /// identically: changing the order or inserting a key changes the ids that previously
        /// written data points to.
        /// </summary>
        static XmlDictionary GetXmlDictionary()
        {
            const string XmlElem_TimeEvent = "TimeEvent";
            const string XmlElem_ClipInfos = "ClipInfos";
            const string XmlElem_Clips = "Clips";
            const string XmlElem_Images = "Images";
            const string XmlElem_Tags = "Tags";
            const string XmlElemnClass = "Class";
            const string XmlElem_IsNew = "IsNew";
            const string XmlElem_Tag = "Tag";
            const string XmlElem_Context = "Context";
            const string XmlElem_Description = "Description";
            const string XmlElem_Deleted = "Deleted";
            const string XmlElem_Name = "Name";
            const string XmlElem_Number0 = "Number0";
            const string XmlElem_Number1 = "Number1";
            const string XmlElem_Shape = "Shape";
            const string XmlElem_Color = "Color";
            const string XmlElem_Time = "Time";
            const string XmlElem_MeasuredTime = "MeasuredTime";
            const string XmlElem_TimeType = "TimeType";
            const string XmlElem_SubTimeType = "SubTimeType";
            const string XmlElem_Visible = "Visible";
            const string XmlElem_Channel = "Channel";
            const string XmlElem_ColorBand = "ColorBand";
            const string XmlElem_Compativility = "Compativility";
            const string XmlElem_TimeEventCategory = "TimeEventCategory";
            const string XmlElem_DelsysMarkerGroup = "DelsysMarkerGroup";
            const string XmlElem_BioDelsysLabel = "BioDelsysLabel";
            const string XmlElem_ControllerID = "ControllerID";
            const string XmlElem_c3dlLabel = "c3dLabel";
            const string XmlElem_SignalRepeationTableIndex = "SignalRepeationTableIndex";
            const string XmlElem_Frame = "Frame";
            const string XmlElem_DataItemType = "DataItemType";
            const string XmlElem_X = "X";
            const string XmlElem_Y = "Y";
            const string XmlElem_Width = "Width";
            const string XmlElem_Height = "Height";
            const string XmlElem_TextSize = "TextSize";
            const string XmlElem_CaptureEvent = "CaptureEvent";
            const string XmlElem_Line3D = "Line3D";
            const string XmlElem_Imported3D = "Imported3D";

            string[] keys =
            {
                    XmlElem_TimeEvent,
                    XmlElem_ClipInfos,
                    XmlElem_Clips,
                    XmlElem_Images,
                    XmlElem_Tags,
                    XmlElemnClass,
                    XmlElem_IsNew,
                    XmlElem_Tag,
                    XmlElem_Context,
                    XmlElem_Description,
                    XmlElem_Deleted,
                    XmlElem_Name,
                    XmlElem_Number0,
                    XmlElem_Number1,
                    XmlElem_Shape,
                    XmlElem_Color,
                    XmlElem_Time,
                    XmlElem_MeasuredTime,
                    XmlElem_TimeType,
                    XmlElem_SubTimeType,
                    XmlElem_Visible,
                    XmlElem_Channel,
                    XmlElem_ColorBand,
                    XmlElem_Compativility,
                    XmlElem_TimeEventCategory,
                    XmlElem_DelsysMarkerGroup,
                    XmlElem_BioDelsysLabel,
                    XmlElem_ControllerID,
                    XmlElem_c3dlLabel,
                    XmlElem_SignalRepeationTableIndex,
                    XmlElem_Frame,
                    XmlElem_DataItemType,
                    XmlElem_X,
                    XmlElem_Y,
                    XmlElem_Width,
                    XmlElem_Height,
                    XmlElem_TextSize,
                    XmlElem_CaptureEvent,
                    XmlElem_Line3D,
                    XmlElem_Imported3D,
                    TimeEvent.EventTypes.Image.ToString(),
                    TimeEvent.EventTypes.Text.ToString(),
                    TimeEvent.EventTypes.Percent.ToString(),
                    TimeEvent.EventTypes.Markersets.ToString()
            };

            XmlDictionary dictionary = new XmlDictionary();
            foreach (string key in keys)
                dictionary.Add(key);

            // MetaList appends its own strings after this class's strings, and those are included
            // in the id sequence.
            MetaList.CompleteDictionary(dictionary);

            _XmlDictionary = dictionary;

            return dictionary;
        }

        /// <summary>
        /// Appends this class's strings to a caller's dictionary, so that a caller writing through
        /// ToXmlBinary with its own dictionary has these names available.
        /// </summary>
        public static void CompleteDictionary(XmlDictionary dictionary)
        {
            foreach (string key in GetXmlDictionary().GetStrings())
                dictionary.Add(key);
        }

        public bool LoadFromXml(byte[] xmlData)
        {
            // The array-length quota allows binary XML holding large arrays, such as event images,
            // up to MaxArrayLength.
            using (XmlDictionaryReader reader = XmlDictionaryReader.CreateBinaryReader(
                        xmlData, 0, xmlData.Length, GetXmlDictionary(), new XmlDictionaryReaderQuotas() { MaxArrayLength = MaxArrayLength }))
            {
                LoadFromXml(reader);
            }

            // Apply default visibility filters for the loaded document (e.g. hide Crossovers if in DocForm3 settings)
            if (_doc is DocForm3 || _doc is CalibrationDoc)
                TimeEventFilter.ApplyDefaultVisibility(this, _doc);

            // Reaching this point always returns true; any read error has already propagated as an
            // exception.
            return true;
        }

        public void LoadFromXml(string fileName)
        {
            using (XmlReader reader = XmlReader.Create(fileName))
                LoadFromXml(reader);
        }

        void LoadFromXml(XmlReader xmlReader)
        {
            Loading = true;
            // The root element must come first; otherwise ReadStartElement throws.
            xmlReader.ReadStartElement(XmlElem_TimeEvents);

            while (xmlReader.IsStartElement(TimeEvent.XmlElementName))
            {
                // Goes through Add, so each event's category is defaulted and registered as it is
                // read.
                Add(TimeEvent.GetFrom(xmlReader));
            }

            if (xmlReader.IsStartElement(TimeEventCategory.XmlElementName))
            {
                // A category block in the file replaces the list built from the events. The names
                // are then kept in file order, unsorted and without raising CategoriesChanged,
                // until CheckCategories or AddCategories adds a name and sorts again.
                Categories.Clear();
                while (xmlReader.IsStartElement(TimeEventCategory.XmlElementName))
                {
                    TimeEventCategory tc = TimeEventCategory.GetFrom(xmlReader);
                    // Category entries without a name are read but not kept.
                    if (tc.Name != null)
                        _categories.Add(tc.Name);
                }
            }
            xmlReader.ReadEndElement();
            Loading = false;
        }

        public byte[] ToXmlBinary(XmlDictionary dictionary = null)
        {
            // The default dictionary must match the one LoadFromXml(byte[]) uses. A caller's own
            // dictionary needs these strings as well, which CompleteDictionary provides.
            if (dictionary is null)
                dictionary = GetXmlDictionary();
            MemoryStream binaryStream = new MemoryStream();
            // The writer is disposed before ToArray, so all buffered output is in the stream when
            // the bytes are copied.
            using (XmlDictionaryWriter writer = XmlDictionaryWriter.CreateBinaryWriter(binaryStream, dictionary))
            {
                SaveXmlSetup(writer);
            }
            byte[] result = binaryStream.ToArray();
            return result;
        }

        public void SaveXml(string fileName)
        {
            // Writes indented text XML with one-space indentation and CRLF line breaks.
            XmlWriterSettings settings = new XmlWriterSettings
            {
                Indent = true,
                IndentChars = " ",
                NewLineChars = "\r\n",
                NewLineHandling = NewLineHandling.Replace
            };

            using (XmlWriter xmlWriter = XmlWriter.Create(fileName, settings))
            {
                SaveXmlSetup(xmlWriter);
            }
        }

        void SaveXmlSetup(XmlWriter xmlWriter, bool wrapInElement = true)
        {
            // Passing false for wrapInElement writes only the event and category elements, so
            // another writer can place them inside its own element.
            if (wrapInElement)
                xmlWriter.WriteStartElement(XmlElem_TimeEvents);

            ForEach((time) => time.PutTo(xmlWriter));

            // Categories are written with the selected flag false, so the selection is not stored.
            foreach (string cat in Categories)
                new TimeEventCategory(cat, false).PutTo(xmlWriter);

            if (wrapInElement)
                xmlWriter.WriteEndElement();
        }

        public void GetFrom(CSagaFile stream)
        {
            // A missing current section, or a section version of -1, makes the read use version
            // 23.
            const int defVersion = 23;
            int version = stream.CurrentSection != null ? stream.CurrentSection.Version : defVersion;
            stream.AdoptSection(null, version == -1 ? defVersion : version);

            BinaryReader bReader = stream.TimeEventReader();
            // The event block is read with the version of the section that was just adopted.
            GetFrom(bReader, stream.CurrentSection.Version);

            stream.AdoptSection(null);
            // Creer une liste des CameraVideoSpecifications
            // qui sont utilisees pour retrouver les images video
            if (stream.AdoptSection(SagaFile.xVideoImages))
            {
                byte[] macAdress = SagaFile.GetCurrentMac();

                string magicString = SagaFile.Get_xVideoImages_MagicWord(stream.CurrentSection.Version);

                int magicStringLen = magicString.Length;

                int nbVideo;

                // Besides the password check, this call supplies nbVideo, the number of capture
                // specifications that follow.
                bool passwordChecked =
                stream.CurrentSection.CheckPassword(magicStringLen, out nbVideo, macAdress, magicString);

                bReader = stream.VideoImagesReader();

                Ralralin.Utility_classes.CVideoCaptureSpecification Spec;

                // Each specification's Dim is copied onto the clip at the same index in every
                // event, so clip index n takes its size from video n. The specification is read
                // with the version of the earlier section, not the video section's own version.
                for (int nuVideo = 0; nuVideo < nbVideo; nuVideo++)
                {
                    Spec = new Ralralin.Utility_classes.CVideoCaptureSpecification();

                    Spec.GetFrom(bReader, version);
                    foreach (TimeEvent te in this)
                    {
                        if (te.Clips[nuVideo] != null)
                            te.Clips[nuVideo].Dim = Spec.Dim;
                    }
                }
                stream.AdoptSection(null);
            }
        }

        /// <summary>
        /// Clears every clip whose index reaches either nbVideo or the thumbnail maximum. With
        /// nbVideo 2 and a maximum of 4, indexes 2 and up are cleared.
        /// </summary>
        public void VerifyImagesDataMembers(int nbVideo)
        {
            int nbThumbNail = Ralralin.UI.PanelThumbNails.MaxThumbVideo;
            foreach (TimeEvent te in this)
            {
                for (int i = 0; i < te.Clips.Length; i++)
                {
                    if (i >= nbVideo || i >= nbThumbNail)
                        te.Clips[i] = null;
                }
            }
        }

        /// <summary>
        /// Fields are read in a fixed order that must match the writer exactly, and the version
        /// gates decide which fields are present. A wrong version therefore shifts every read that
        /// follows and corrupts the rest of the stream.
        /// </summary>
        public void GetFrom(BinaryReader bReader, int version)
        {
            int max;

            int timeEventCount = bReader.ReadInt32();

            for (int timeEventNum = 0; timeEventNum < timeEventCount; timeEventNum++)
            {
                TimeEvent te = new TimeEvent();
                te.IsNew = bReader.ReadBoolean();
                te.Tag[0] = bReader.ReadInt32();

                // Version 15 and up stores a context and a description, versions 3 to 14 store
                // only the description, and older versions store neither.
                if (version >= 15)
                {
                    te.Context = bReader.ReadString();
                    te.Description = bReader.ReadString();
                }
                else if (version >= 3)
                {
                    te.Context = "";
                    te.Description = bReader.ReadString();
                }
                else
                {
                    te.Context = "";
                    te.Description = "";
                }

                te.Deleted = bReader.ReadBoolean();
                te.Name = bReader.ReadString();

                te.Number0 = bReader.ReadInt32();
                te.Number1 = bReader.ReadInt32();
                te.Shape = (TimeEvent.Shapes)bReader.ReadUInt32();
                te.Color = System.Drawing.Color.FromArgb(bReader.ReadInt32());

                te.Time = bReader.ReadSingle();
                te.MeasuredTime = bReader.ReadSingle();
                te.TimeType = (TimeEvent.TimeTypes)bReader.ReadUInt32();
                // SubTimeType is present only above version 24.
                if (version > 24)
                    te.SubTimeType = bReader.ReadInt32();

                te.Visible = bReader.ReadBoolean();
                te.channel = bReader.ReadInt32();
                te.colorBand = System.Drawing.Color.FromArgb(bReader.ReadInt32());

                // This per-event compatibility number is always read, but it is used only for the
                // Number0 rebuild and the c3dLabel gate below.
                float compatibilityVersion = bReader.ReadSingle();

                if (version >= 17)
                    te.Category = bReader.ReadString();

                if (version >= 18)
                {
                    te.DelsysMarkersGroup = bReader.ReadInt16();
                    te.DelsysLabel = bReader.ReadString();
                    te.ControllerID = bReader.ReadUInt32();
                }
                // Older events with Number0 equal to 0 get it recomputed from their time. A time
                // of 2.0 gives 2000 + 1000 + 12 = 3012, and a time of exactly -1000 gives 12.
                if (compatibilityVersion < 9 && te.Number0 == 0)
                {
                    int timeX1000 = (int)(2000 + te.Time * 500);
                    int timeByte = 12 + (te.Time == -1000 ? 0 : timeX1000);
                    te.Number0 = timeByte;
                }
                if (compatibilityVersion >= 10)
                    te.c3dLabel = bReader.ReadString();

                if (version >= 22)
                    te.SignalRepeationTableIndex = bReader.ReadInt32();


                // Add te after initializing some data
                Add(te);

                // The tag list starts again at index 0, so when it is not empty it overwrites the
                // Tag[0] value read earlier.
                max = bReader.ReadInt32();
                for (int i = 0; i < max; i++)
                    te.Tag[i] = bReader.ReadInt32();

                max = bReader.ReadInt32();
                // Room for the stops is made before they are filled by index.
                te.AddStops(max);
                for (int i = 0; i < max; i++)
                    te.Stops[i] = bReader.ReadSingle();

                max = bReader.ReadInt32();

                for (int i = 0; i < max; i++)
                {
                    // From version 11 each item is read by ReadDataItem, but only versions 14 and
                    // up keep it; items from versions 11 to 13 are read and dropped.
                    if (version >= 11)
                    {
                        if (TimeEvent.ReadDataItem(bReader, out DataItem dataItem) && version >= 14)
                            te.DataItems.Add(dataItem);
                    }
                    else if (version >= 10)
                    {
                        int Frame = bReader.ReadInt32();
                        int DataItemType = bReader.ReadInt32();

                        // For version 10, the Text and Image layouts are read only to move past
                        // them, and their values are discarded. Other item types read nothing
                        // beyond the frame and the type.
                        switch ((TimeEvent.EventTypes)DataItemType)
                        {
                            case TimeEvent.EventTypes.Text:
                                {
                                    int X = bReader.ReadInt32();
                                    int Y = bReader.ReadInt32();

                                    int a = bReader.ReadInt32();
                                    int b = bReader.ReadInt32();
                                    int Width = bReader.ReadInt32();
                                    int Height = bReader.ReadInt32();
                                    int TextSize = bReader.ReadInt32();
                                    string Value = bReader.ReadString();
                                }
                                break;

                            case TimeEvent.EventTypes.Image:
                                {
                                    int X = bReader.ReadInt32();
                                    int Y = bReader.ReadInt32();

                                    int Width = bReader.ReadInt32();
                                    int Height = bReader.ReadInt32();
                                    int TextSize = bReader.ReadInt32();
                                    string Value = bReader.ReadString();
                                }
                                break;
                        }
                    }
                    else
                    {
                        // Items from before version 10 are a frame and a string, both discarded.
                        int Frame = bReader.ReadInt32();
                        string s = bReader.ReadString();
                    }
                }

                // Version 12 and up carry a second item list in the version 10 layout, read only
                // to advance the stream.
                if (version >= 12)
                {
                    max = bReader.ReadInt32();
                    for (int i = 0; i < max; i++)
                    {
                        int Frame = bReader.ReadInt32();
                        int DataItemType = bReader.ReadInt32();

                        switch ((TimeEvent.EventTypes)DataItemType)
                        {
                            case TimeEvent.EventTypes.Text:
                                {
                                    int X = bReader.ReadInt32();
                                    int Y = bReader.ReadInt32();
                                    int a = bReader.ReadInt32();
                                    int b = bReader.ReadInt32();
                                    int Width = bReader.ReadInt32();
                                    int Height = bReader.ReadInt32();
                                    int TextSize = bReader.ReadInt32();
                                    string Value = bReader.ReadString();
                                }
                                break;

                            case TimeEvent.EventTypes.Image:
                                {
                                    int X = bReader.ReadInt32();
                                    int Y = bReader.ReadInt32();

                                    int Width = bReader.ReadInt32();
                                    int Height = bReader.ReadInt32();
                                    int TextSize = bReader.ReadInt32();
                                    string Value = bReader.ReadString();
                                }
                                break;
                        }
                    }
                }
            }
        }
    }
}

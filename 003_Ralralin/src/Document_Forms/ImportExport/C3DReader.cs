/*
 * Parses a C3D file, held whole in memory, into header fields, a flat list of parameters and
 * per-frame arrays of points and analog samples. Read picks a byte-order converter from the
 * processor byte of the parameter section before anything else, because every later multi-byte
 * number goes through Converter. It then runs ReadHeader, ReadParams and ReadData in that order,
 * and ReadData takes its counts, sizes and start block from Header. GetParam, GetStrings,
 * GetValues and GetEvents read parameter data on demand from the kept byte array, using the
 * offsets stored while parsing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Ralralin.Document_Forms.ImportExport
{
    /// <summary>
    /// Reads a C3D file: the header block, the parameter section (groups and parameters) and the
    /// 3D points and analog samples of each frame. The numbers are read in the byte order of the
    /// processor the parameter section names.
    /// </summary>
    public class C3DReader
    {
        /// <summary>
        /// The parameter section and the data start are both addressed in blocks of this many
        /// bytes.
        /// </summary>
        private const int BlockSize = 512;

        /// <summary>
        /// The whole file is kept after Read because parameter values are decoded from it later,
        /// through the offsets held in Params.
        /// </summary>
        private byte[] file;
        /// <summary>
        /// Byte offset of the parameter section, computed from the block number in the first header
        /// byte.
        /// </summary>
        private int paramStart;
        /// <summary>
        /// Group names keyed by the positive group id, filled while parsing and used afterwards to
        /// prefix parameter names.
        /// </summary>
        private readonly Dictionary<int, string> groups = new Dictionary<int, string>();

        public C3D_HeaderInfo Header { get; private set; }
        public List<C3DParamInfo> Params { get; private set; }
        public C3DBitConverter Converter { get; private set; }
        public ProcessorType Processor { get; private set; }

        /// <summary>
        /// Point coordinates, [frame][point] = {X, Y, Z}; a point the cameras did not see (negative
        /// residual) is null.
        /// </summary>
        public float[][][] Points { get; private set; }

        /// <summary>
        /// Analog samples, [frame * ADto3DFreqRatio + sample][channel].
        /// </summary>
        public float[][] Analogs { get; private set; }

        public static C3DReader Read(string fileName)
        {
            C3DReader reader = new C3DReader();
            reader.Read(File.ReadAllBytes(fileName));
            return reader;
        }

        /// <summary>
        /// The converter is chosen first, so the header, which comes before the parameter section
        /// in the file, is read only after the processor byte has been checked.
        /// </summary>
        public void Read(byte[] data)
        {
            file = data;
            // A file shorter than one block, or one whose second byte is not 0x50, is rejected
            // before any offset is computed.
            if (file.Length < BlockSize || file[1] != 0x50)
                throw new InvalidDataException("Not a C3D file");
            // Block numbers count from 1, so a first byte of 2 puts the parameters at byte 512.
            paramStart = (file[0] - 1) * BlockSize;
            // The fourth byte of the parameter section, minus 83, selects the processor; any value
            // outside the three handled ones throws below.
            Processor = (ProcessorType)(file[paramStart + 3] - 83);
            switch (Processor)
            {
                case ProcessorType.PC: Converter = new C3DBitConverterPC(); break;
                case ProcessorType.DEC: Converter = new C3DBitConverterDEC(); break;
                case ProcessorType.MIPS: Converter = new C3DBitConverterMIPS(); break;
                default: throw new InvalidDataException("Unknown C3D processor type " + file[paramStart + 3]);
            }
            ReadHeader();
            ReadParams();
            ReadData();
        }

        /// <summary>
        /// Word(2) reads bytes 2 and 3, and Word(151) reads bytes 300 and 301.
        /// </summary>
        private short Word(int number)
        {
            // Header words are numbered from 1.
            return Converter.ToInt16(file, (number - 1) * 2);
        }

        private void ReadHeader()
        {
            C3D_HeaderInfo h = new C3D_HeaderInfo();
            h.processorType = (sbyte)Processor;
            h.nbPts = Word(2);
            h.nbADMeasuresByFrame = (ushort)Word(3);
            h.firstIm = (ushort)Word(4);
            h.lastIm = (ushort)Word(5);
            h.maxInterpolGap = Word(6);
            h.scaleFactor = Converter.ToSingle(file, 12);
            // The sign of the scale factor, not its size, tells whether the frame data are floats.
            h.dataAreFloats = h.scaleFactor < 0;
            h.startRecordNum = Word(9);
            h.ADto3DFreqRatio = (ushort)Word(10);
            // Analog values per frame divided by samples per frame gives the channel count: 16
            // values at a ratio of 4 give 4 channels, and a ratio of 0 gives 0 channels instead of
            // a division by zero.
            h.nbADChannels = (ushort)(h.ADto3DFreqRatio == 0 ? 0 : h.nbADMeasuresByFrame / h.ADto3DFreqRatio);
            h.videoFreq = Converter.ToSingle(file, 20);
            h.startLabAndRangeRec = Word(151);
            h.numTimeEvents = Word(153);
            // A negative event count or one above 18 is clamped into 0..18.
            h.eventTab = new ViconEvent[Math.Max(0, Math.Min((int)h.numTimeEvents, 18))];
            for (int i = 0; i < h.eventTab.Length; i++)
            {
                // Event i has its time at 308 + 4i, its switch byte at 380 + i and a 4-byte label
                // at 396 + 4i.
                h.eventTab[i].time = Converter.ToSingle(file, 308 + 4 * i);
                h.eventTab[i].switche = file[380 + i];
                h.eventTab[i].label = new byte[4];
                Array.Copy(file, 396 + 4 * i, h.eventTab[i].label, 0, 4);
            }
            // The frame range is inclusive, so frames 1 to 100 give 100; a last frame before the
            // first gives zero or less, which ReadData treats as no frames.
            h.NbIm = h.lastIm - h.firstIm + 1;
            Header = h;
        }

        /// <summary>
        /// Walks the linked entries of the parameter section. Each entry is either a group
        /// (negative id) or a parameter of the group with that id, and the 16-bit link after the
        /// name leads to the next entry.
        /// </summary>
        private void ReadParams()
        {
            Params = new List<C3DParamInfo>();
            // The third byte of the section gives its length in blocks, which bounds the walk.
            int end = paramStart + file[paramStart + 2] * BlockSize;
            int pos = paramStart + 4;
            while (pos + 2 <= end)
            {
                int nameLength = Math.Abs((sbyte)file[pos]);
                int id = (sbyte)file[pos + 1];
                // An entry with an empty name or an id of 0 ends the walk.
                if (nameLength == 0 || id == 0)
                    break;
                string name = Encoding.ASCII.GetString(file, pos + 2, nameLength);
                int offsetPos = pos + 2 + nameLength;
                // The link counts from its own position: a 5-character name at pos 1000 puts the
                // link at 1007, and a link of 30 puts the next entry at 1037. A link of 0 marks
                // the last entry.
                int next = Converter.ToInt16(file, offsetPos);
                int p = offsetPos + 2;
                if (id < 0)
                {
                    groups[-id] = name;
                }
                else
                {
                    // The stored indexes are offsets into file, so values are read later without
                    // being copied now.
                    C3DParamInfo info = new C3DParamInfo { startParamIdx = pos, paramName = name };
                    info.elemLength = (sbyte)file[p++];
                    info.nbParamDim = file[p++];
                    info.paramDimIdx = p;
                    info.paramDims = new byte[info.nbParamDim];
                    Array.Copy(file, p, info.paramDims, 0, info.nbParamDim);
                    p += info.nbParamDim;
                    info.paramDataIdx = p;
                    // Skips the data, whose length is the element size in bytes times the product
                    // of the dimensions; the sign of the element length is dropped here.
                    p += Math.Abs((int)info.elemLength) * ElementCount(info);
                    // The description is a length byte followed by that many characters.
                    int descLength = file[p];
                    info.paramDescription = Encoding.ASCII.GetString(file, p + 1, descLength);
                    // The group id is kept apart so that names are prefixed only once every group
                    // is known, whatever order groups and parameters come in.
                    paramGroupIds[info] = id;
                    Params.Add(info);
                }
                if (next == 0)
                    break;
                pos = offsetPos + next;
            }
            // A parameter whose group id never appears keeps its bare name.
            foreach (C3DParamInfo info in Params)
                if (groups.TryGetValue(paramGroupIds[info], out string group))
                    info.paramName = group + ":" + info.paramName;
        }

        private readonly Dictionary<C3DParamInfo, int> paramGroupIds = new Dictionary<C3DParamInfo, int>();

        /// <summary>
        /// Product of the dimensions: none gives 1 (a single value), {3, 2} gives 6, and any zero
        /// dimension gives 0.
        /// </summary>
        private static int ElementCount(C3DParamInfo info)
        {
            int count = 1;
            foreach (byte d in info.paramDims)
                count *= d;
            return count;
        }

        /// <summary>
        /// The parameter GROUP:NAME, null when the file has none.
        /// </summary>
        public C3DParamInfo GetParam(string groupAndName)
        {
            // Matches the whole prefixed name without regard to case, so "point:labels" finds
            // POINT:LABELS; the first match wins.
            return Params.Find(p => string.Equals(p.paramName, groupAndName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// A character parameter's strings: one per column of its first dimension, trimmed.
        /// </summary>
        public string[] GetStrings(string groupAndName)
        {
            C3DParamInfo info = GetParam(groupAndName);
            if (info == null)
                return new string[0];
            if (info.nbParamDim == 0)
                return new string[0];
            // The first dimension is the string width and the rest count the strings: dims {4, 3}
            // give three 4-character strings, and a single dimension gives one string.
            int width = info.paramDims[0];
            // Max(1, width) keeps a zero width from causing a division by zero.
            int count = info.nbParamDim == 1 ? 1 : ElementCount(info) / Math.Max(1, width);
            string[] result = new string[count];
            for (int i = 0; i < count; i++)
                result[i] = Encoding.ASCII.GetString(file, info.paramDataIdx + i * width, width).Trim();
            return result;
        }

        /// <summary>
        /// A numeric parameter's values, whatever their stored type.
        /// </summary>
        public float[] GetValues(string groupAndName)
        {
            C3DParamInfo info = GetParam(groupAndName);
            if (info == null)
                return new float[0];
            // A parameter with no dimensions yields one value.
            float[] result = new float[ElementCount(info)];
            for (int i = 0; i < result.Length; i++)
            {
                // The stored element length decides the decoding: 4-byte floats, 16-bit integers,
                // or otherwise one unsigned byte per element.
                switch ((C3DParamInfo.ElemType)info.elemLength)
                {
                    case C3DParamInfo.ElemType.Real: result[i] = Converter.ToSingle(file, info.paramDataIdx + 4 * i); break;
                    case C3DParamInfo.ElemType.Short: result[i] = Converter.ToInt16(file, info.paramDataIdx + 2 * i); break;
                    default: result[i] = file[info.paramDataIdx + i]; break;
                }
            }
            return result;
        }

        public string[] PointLabels => GetStrings("POINT:LABELS");

        /// <summary>
        /// The events of the header, then the USED ones of the EVENT group: their labels and their times
        /// (minutes in row 0, seconds in row 1, as the EVENT:TIMES parameter keeps them).
        /// </summary>
        public EVENT_PARAMS GetEvents()
        {
            var labels = new System.Collections.Specialized.StringCollection();
            var times = new List<float>();
            // Header events come first, each with a minute value of 0 and its header time as
            // seconds.
            foreach (ViconEvent e in Header.eventTab)
            {
                labels.Add(Encoding.ASCII.GetString(e.label).Trim('\0', ' '));
                // Times are gathered as flat minute/second pairs, so the pair of event i sits at
                // 2i and 2i + 1.
                times.AddRange(new[] { 0f, e.time });
            }
            float[] used = GetValues("EVENT:USED"), groupTimes = GetValues("EVENT:TIMES");
            string[] groupLabels = GetStrings("EVENT:LABELS");
            // Only the first EVENT:USED value is taken as the number of group events; with no USED
            // parameter, none are added.
            for (int i = 0; i < (used.Length > 0 ? (int)used[0] : 0); i++)
            {
                labels.Add(groupLabels[i]);
                times.AddRange(new[] { groupTimes[2 * i], groupTimes[2 * i + 1] });
            }
            // displayFormats is sized to match the labels but left at zero.
            var events = new EVENT_PARAMS { labels = labels, times = new float[2, labels.Count], displayFormats = new short[1, labels.Count] };
            for (int i = 0; i < labels.Count; i++)
            {
                events.times[0, i] = times[2 * i];
                events.times[1, i] = times[2 * i + 1];
            }
            return events;
        }

        /// <summary>
        /// Reads frames one after another from the data start: each frame holds four numbers per
        /// point, then ADto3DFreqRatio groups of nbADChannels analog numbers.
        /// </summary>
        private void ReadData()
        {
            C3D_HeaderInfo h = Header;
            int size = h.dataAreFloats ? 4 : 2;
            float scale = Math.Abs(h.scaleFactor);
            // startRecordNum is a 1-based block number, so block 11 starts at byte 5120.
            int pos = (h.startRecordNum - 1) * BlockSize;
            int frames = Math.Max(0, h.NbIm);
            Points = new float[frames][][];
            Analogs = new float[frames * h.ADto3DFreqRatio][];
            for (int f = 0; f < frames; f++)
            {
                Points[f] = new float[h.nbPts][];
                // pos advances in the loop header, so a point skipped by continue still moves past
                // its four numbers.
                for (int n = 0; n < h.nbPts; n++, pos += 4 * size)
                {
                    float x = Number(pos, size), y = Number(pos + size, size), z = Number(pos + 2 * size, size);
                    float residual = Number(pos + 3 * size, size);
                    if (residual < 0)
                        continue;
                    // Integer coordinates are multiplied by the absolute scale factor, float
                    // coordinates are kept as read, and the residual is not stored.
                    Points[f][n] = h.dataAreFloats ? new[] { x, y, z } : new[] { x * scale, y * scale, z * scale };
                }
                for (int s = 0; s < h.ADto3DFreqRatio; s++)
                {
                    float[] samples = new float[h.nbADChannels];
                    // Analog numbers are stored as read, without the scale factor.
                    for (int c = 0; c < samples.Length; c++, pos += size)
                        samples[c] = Number(pos, size);
                    // At a ratio of 4, frame 2 fills rows 8 to 11.
                    Analogs[f * h.ADto3DFreqRatio + s] = samples;
                }
            }
        }

        private float Number(int pos, int size)
        {
            // A read past the end of the array throws instead of leaving frames partly filled.
            if (pos + size > file.Length)
                throw new InvalidDataException("C3D data section ends early");
            return size == 4 ? Converter.ToSingle(file, pos) : Converter.ToInt16(file, pos);
        }
    }
}

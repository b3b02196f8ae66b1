using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using VELDENOR;

namespace Ralralin.WirelessSensor
{
    /// <summary>
    /// When a series computes the values at its cursor: at once (High) or at the next read (Normal, Low).
    /// </summary>
    public static class CacheQueue
    {
        public enum Priority { Low, Normal, High }
    }

    /// <summary>First and last time of a series, in seconds.</summary>
    public struct StartStop
    {
        public double Start;
        public double Stop;
    }

    /// <summary>
    /// One component of a time series, read at a time cursor with linear interpolation between records.
    /// </summary>
    public class ValueSeries
    {
        private readonly ValueSeriesWithTimeCursor series;
        private readonly int component;
        private double cursorAt;
        private double cachedValue;
        private bool cached;

        public ValueSeries(ValueSeriesWithTimeCursor series, int component)
        {
            this.series = series;
            this.component = component;
        }

        /// <summary>Time the value is read at; moving it drops the cached value.</summary>
        public double CursorAt
        {
            get => cursorAt;
            set { cursorAt = value; cached = false; }
        }

        /// <summary>Computes the value at the cursor now when the priority is High, else at the next read.</summary>
        public void CacheCurrentValues(Func<ValueSeries, CacheQueue.Priority> priority)
        {
            cached = false;
            if (priority(this) == CacheQueue.Priority.High)
                Cache();
        }

        public double Value
        {
            get
            {
                if (!cached)
                    Cache();
                return cachedValue;
            }
        }

        private void Cache()
        {
            cachedValue = series.ValuesAt(cursorAt).Values[component];
            cached = true;
        }
    }

    /// <summary>The components of a series at one time.</summary>
    public class SeriesValues
    {
        public SeriesValues(double[] values) { Values = values; }

        public double[] Values { get; }
        public VectorD AsVectorD => new VectorD(Values);
    }

    /// <summary>
    /// Records of one or more components, each stamped with its time in seconds, in increasing time order.
    /// </summary>
    public partial class ValueSeriesWithTimeCursor
    {
        private readonly List<double> times = new List<double>();
        private readonly List<double[]> records = new List<double[]>();

        public ValueSeriesWithTimeCursor(int dimension = 3) { Dimension = dimension; }

        public int Dimension { get; }
        public int NRecs => records.Count;
        public double XValue(int index) => times[index];
        public double[] Record(int index) => records[index];
        public ValueSeries this[int component] => new ValueSeries(this, component);

        public StartStop StartStop => NRecs == 0 ? new StartStop() : new StartStop { Start = times[0], Stop = times[NRecs - 1] };

        public void Add(double time, params double[] values)
        {
            times.Add(time);
            records.Add(values);
        }

        /// <summary>
        /// Values at a time: the first or last record outside the series, else interpolated between the two
        /// records around it.
        /// </summary>
        public SeriesValues ValuesAt(double time)
        {
            if (NRecs == 0)
                return new SeriesValues(new double[Dimension]);
            int i = times.BinarySearch(time);
            if (i >= 0)
                return new SeriesValues((double[])records[i].Clone());
            i = ~i;
            if (i == 0)
                return new SeriesValues((double[])records[0].Clone());
            if (i == NRecs)
                return new SeriesValues((double[])records[NRecs - 1].Clone());
            double t = (time - times[i - 1]) / (times[i] - times[i - 1]);
            var v = new double[Dimension];
            for (int k = 0; k < Dimension; k++)
                v[k] = records[i - 1][k] + t * (records[i][k] - records[i - 1][k]);
            return new SeriesValues(v);
        }
    }

    /// <summary>
    /// A series of vectors over a spectrum axis: the vector components are spectrum bins starting at
    /// SpectrumMinimum, 1/SpectrumResolutionInverse apart.
    /// </summary>
    public class VectorDSeriesInTimeCursor<T> : ValueSeriesWithTimeCursor where T : VectorD
    {
        public VectorDSeriesInTimeCursor(int dimension) : base(dimension) { }

        public double SpectrumMinimum { get; set; }
        public double SpectrumResolutionInverse { get; set; } = 1.0;

        public void Add(double time, T vector)
        {
            var values = new double[vector.Dim];
            for (int k = 0; k < values.Length; k++)
                values[k] = vector[k];
            Add(time, values);
        }

        /// <summary>Writes the spectrum axis and every record (time then bins).</summary>
        public void PutTo(XmlWriter writer)
        {
            writer.WriteAttributeString("Dimension", XmlConvert.ToString(Dimension));
            writer.WriteAttributeString("SpectrumMinimum", XmlConvert.ToString(SpectrumMinimum));
            writer.WriteAttributeString("SpectrumResolutionInverse", XmlConvert.ToString(SpectrumResolutionInverse));
            for (int i = 0; i < NRecs; i++)
            {
                writer.WriteStartElement("Rec");
                writer.WriteAttributeString("Time", XmlConvert.ToString(XValue(i)));
                writer.WriteString(string.Join(" ", Array.ConvertAll(Record(i), x => x.ToString("R", CultureInfo.InvariantCulture))));
                writer.WriteEndElement();
            }
        }
    }
}

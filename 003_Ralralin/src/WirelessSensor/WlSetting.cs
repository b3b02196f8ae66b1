using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Security;

namespace Ralralin.WirelessSensor
{
    /// <summary>
    /// An INI file: [sections] of key=value lines; lines starting with ';' or '#' are comments.
    /// </summary>
    public class CUIniFile
    {
        private readonly Dictionary<string, Dictionary<string, string>> sections = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);

        public CUIniFile(string path)
        {
            Dictionary<string, string> section = null;
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line[0] == ';' || line[0] == '#')
                    continue;
                if (line[0] == '[' && line.EndsWith("]"))
                {
                    string name = line.Substring(1, line.Length - 2).Trim();
                    if (!sections.TryGetValue(name, out section))
                        sections.Add(name, section = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase));
                }
                else if (section != null && line.IndexOf('=') > 0)
                    section[line.Substring(0, line.IndexOf('=')).Trim()] = line.Substring(line.IndexOf('=') + 1).Trim();
            }
        }

        public string GetValue(string section, string key, string defaultValue = null)
        {
            return sections.TryGetValue(section, out var keys) && keys.TryGetValue(key, out string value) ? value : defaultValue;
        }

        public double GetDouble(string section, string key, double defaultValue)
        {
            return double.TryParse(GetValue(section, key), NumberStyles.Float, CultureInfo.InvariantCulture, out double value) ? value : defaultValue;
        }
    }

    /// <summary>
    /// Where a sensor sits on the body: the length of the segment it is on, read from the sensor's key of a section
    /// of the INI file (0 when unknown).
    /// </summary>
    public class WlGeometrySetting
    {
        public WlGeometrySetting(bool enabled, CUIniFile iniFile, string section, string sensorName)
        {
            Enabled = enabled;
            Section = section;
            SensorName = sensorName;
            if (iniFile != null)
                SegmentLength = iniFile.GetDouble(section, sensorName, 0.0);
        }

        public bool Enabled { get; }
        public string Section { get; }
        public string SensorName { get; }
        public double SegmentLength { get; set; }

        /// <summary>The setting as an XML element, or an empty string when it is off.</summary>
        public string ToXmlString()
        {
            if (!Enabled)
                return "";
            return string.Format(CultureInfo.InvariantCulture, "<Geometry Section=\"{0}\" Sensor=\"{1}\" SegmentLength=\"{2}\"/>",
                SecurityElement.Escape(Section), SecurityElement.Escape(SensorName), SegmentLength);
        }
    }

    /// <summary>
    /// Settings of one sensor's pose computation: its geometry and the sensor of the pelvis the poses are taken
    /// from; the INI file's "Filter" section gives the noise levels (defaults when there is no file).
    /// </summary>
    public class WlSetting
    {
        public WlSetting(CUIniFile iniFile)
        {
            if (iniFile == null)
                return;
            AccelerationNoise = iniFile.GetDouble("Filter", "AccelerationNoise", AccelerationNoise);
            PositionNoise = iniFile.GetDouble("Filter", "PositionNoise", PositionNoise);
        }

        public WlGeometrySetting GeometrySetting { get; set; }
        public WlSensor PelvisModel { get; set; }
        /// <summary>Standard deviation of the linear acceleration, m/s2.</summary>
        public double AccelerationNoise { get; set; } = 0.5;
        /// <summary>Standard deviation of the position a rest gives back, m.</summary>
        public double PositionNoise { get; set; } = 0.01;
    }

    /// <summary>Names the setup file gives the EMG and rigid-body modes.</summary>
    public static class CXmlHelper
    {
        public static string XmlStringFromEmgMode(EmgModes mode) => mode.ToString();
        public static string XmlStringFromRigidMode(RigidModes mode) => mode.ToString();
    }
}

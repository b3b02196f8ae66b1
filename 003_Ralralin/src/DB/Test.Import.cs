using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Ralralin.DocClasses;

namespace Ralralin.DB
{
    /// <summary>
    /// Test record files (FileRecord XML, in text or in the binary form XmlDocElements names)
    /// read as tests.
    /// </summary>
    public partial class Test
    {
        /// <summary>The patient's last and first names, for the tests list.</summary>
        [NotMapped]
        public string PatientName => Patient?.LastName;

        [NotMapped]
        public string PatientFirstName => Patient?.FirstName;

        /// <summary>
        /// The data files a record names, by the grab (capture) type each stands for.
        /// </summary>
        static readonly KeyValuePair<string, string>[] grabTypes =
        {
            new KeyValuePair<string, string>(XmlDocElements.Data3DFile, "3D"),
            new KeyValuePair<string, string>(XmlDocElements.ADDataFile, "Analog"),
            new KeyValuePair<string, string>(XmlDocElements.MobiEmgBTFile, "EMG"),
            new KeyValuePair<string, string>(XmlDocElements.MicroStrainFile, "Microstrain"),
            new KeyValuePair<string, string>(XmlDocElements.FootscanFile, "Footscan"),
            new KeyValuePair<string, string>(XmlDocElements.MoviesFile, "Video"),
        };

        /// <summary>
        /// The root element of a test record file, or null when the file is no test record.
        /// </summary>
        static XElement ReadRecord(string fileName)
        {
            try
            {
                byte[] bytes = File.ReadAllBytes(fileName);
                XElement root;
                if (bytes.Length > 0 && (bytes[0] == '<' || bytes[0] == 0xEF))
                    root = XElement.Load(new MemoryStream(bytes));
                else
                    using (XmlDictionaryReader reader = XmlDictionaryReader.CreateBinaryReader(bytes, 0, bytes.Length, XmlDocElements.GetXmlDictionary(null, false), XmlDictionaryReaderQuotas.Max))
                        root = XElement.Load(reader);
                return root.Name.LocalName == XmlDocElements.DocRecord ? root : null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// The grab type of a test record file: the kind of the first data file it names, "Record"
        /// when it names none, null when the file is no test record.
        /// </summary>
        public static string GetXmlGrabType(string fileName)
        {
            XElement record = ReadRecord(fileName);
            if (record == null)
                return null;
            foreach (KeyValuePair<string, string> grabType in grabTypes)
                if (!string.IsNullOrEmpty((string)record.Element(grabType.Key)))
                    return grabType.Value;
            return "Record";
        }

        /// <summary>
        /// A new test of the patient from a test record file: its name, capture date, rates,
        /// image and marker counts; null when the file is no test record.
        /// </summary>
        public static Test ReadRecordFile(string fileName, Patient patient)
        {
            XElement record = ReadRecord(fileName);
            if (record == null)
                return null;
            float Value(string name) => float.TryParse((string)record.Element(name), NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : 0;
            int? Count(string name) => record.Element(name) == null ? (int?)null : (int)Value(name);

            Test test = CreateTestUnsafe();
            test.Patient = patient;
            test.Reference = (string)record.Element(XmlDocElements.Name);
            test.DateTimeCreation = DateTime.TryParse((string)record.Element(XmlDocElements.CaptureDate), CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime date) ? date : File.GetLastWriteTime(fileName);
            test.Frequency = Value(XmlDocElements.ImageRateBase);
            test.Duration = test.Frequency > 0 ? Value(XmlDocElements.ImageCount) / test.Frequency : 0;
            test.VideoFrameRate = Value(XmlDocElements.VideoFrameRate);
            test.VideoCount = record.Elements(XmlDocElements.MoviesFile).Count(e => !string.IsNullOrEmpty(e.Value));
            test.Camera3DCount = Count(XmlDocElements.MarkerCaptureCameraCount);
            test.Marker3DCount = Count(XmlDocElements.RealMarkersCount);
            return test;
        }

        /// <summary>
        /// Stores each test record file as a new test of the patient and returns the files
        /// imported.
        /// </summary>
        public static string[] Import(Patient patient, IEnumerable<string> files)
        {
            List<string> imported = new List<string>();
            using (EFcBioModel dbContext = new EFcBioModel())
                foreach (string file in files)
                {
                    Test test = ReadRecordFile(file, patient);
                    if (test == null)
                        continue;
                    dbContext.NewTest(test);
                    imported.Add(file);
                }
            return imported.ToArray();
        }
    }
}

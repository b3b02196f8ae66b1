using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

namespace Ralralin.DocClasses.TimeEventClasses
{
    /// <summary>
    /// the classe to store Emg contraction moments
    /// </summary>
    public class EmgContractionsDatabase
    {
        private string name;
        private float stance;
        private string description;
        private string source;
        private string comment;
        private List<MuscleContractions> muscleContractionsList;
        /// <summary>
        /// Name of the table type this program reads and writes. PutTo stamps it as the "type"
        /// attribute and GetFrom skips any database whose type differs, so changing it at run time
        /// hides tables saved under the old value.
        /// </summary>
        private static string emgDatabaseName = "Sample Center";
        /// <summary>
        /// the name of the emg contraction database
        /// </summary>
        public string Name
        {
            get => this.name;
            set => this.name = value;
        }
        /// <summary>
        /// the Stance of the emg contraction
        /// </summary>
        public float Stance
        {
            get => this.stance;
            set => this.stance = value;
        }
        /// <summary>
        /// the Description of the emg contraction
        /// </summary>
        public string Description
        {
            get => this.description;
            set => this.description = value;
        }
        /// <summary>
        /// the source of the emg contraction 
        /// </summary>
        public string Source
        {
            get => this.source;
            set => this.source = value;
        }
        /// <summary>
        /// the Comment of the emg contraction
        /// </summary>
        public string Comment
        {
            get => this.comment;
            set => this.comment = value;
        }
        /// <summary>
        /// the MuscleContractionsList of the emg contraction database
        /// </summary>
        public List<MuscleContractions> MuscleContractionsList
        {
            get { return this.muscleContractionsList; }
            set { this.muscleContractionsList = value; }
        }
        /// <summary>
        /// the number of muscles of the emg contraction database
        /// </summary>
        public int MuscleCount
        {
            get
            {
                // A database that was never given a list reports zero muscles instead of throwing.
                return this.muscleContractionsList == null ? 0 : this.muscleContractionsList.Count;
            }
        }

        /// <summary>
        /// the Emg database name
        /// </summary>
        public static string EmgDatabaseName
        {
            get => EmgContractionsDatabase.emgDatabaseName;
            set => EmgContractionsDatabase.emgDatabaseName = value;
        }
        /// <summary>
        /// to be raised when the selected EMG Contraction database has been changed
        /// </summary>
        public static event EventHandler<EmgContractionsDbEventArgs> SelectedEmgDatabaseChanged;

        /// <summary>
        /// the selected database
        /// </summary>
        public static EmgContractionsDatabase SelectedDatabase { get => Databases.Find(emgdb => emgdb.Name == EmgDatabaseName); }

        /// <summary>
        /// Shared by all instances. LoadSettings replaces this list wholesale, so code holding the
        /// old list reference will not see reloaded tables.
        /// </summary>
        private static List<EmgContractionsDatabase> databases = new List<EmgContractionsDatabase>();
        /// <summary>
        /// the Emg contraction Databases list
        /// </summary>
        public static List<EmgContractionsDatabase> Databases
        {
            get { return databases; }
            private set { databases = value; }
        }

        /// <summary>
        /// the default name to address the xml setting
        /// </summary>
        public const string XmlElem_EmgContractionsDatabases = "EmgContractionsDatabases";
        /// <summary>
        /// the default name to address the xml setting
        /// </summary>
        public const string XmlElem_EmgContractionsDatabase = "EmgContractionsDatabase";

        /// <summary>
        /// load the Emg databasess from their default files
        /// </summary>
        /// <returns>true when the databases were loaded</returns>
        public static bool LoadFromXml()
        {
            try
            {
                LoadDefaultEmgContractionsDatabases();
                return true;
            }
            catch (Exception e)
            {
                // The message names the table type from EmgDatabaseName, not the name of any
                // single database.
                string msg = "" + EmgContractionsDatabase.EmgDatabaseName + " Database could not be loaded." + Environment.NewLine + e.Message;
                PatientComments.ELog.Log(msg, PatientComments.EventType.Medical, "Emg contraction database error");
                return false;
            }
        }

        /// <summary>
        /// load the Emg database from their default files
        /// </summary>
        public static void LoadDefaultEmgContractionsDatabases()
        {
            string fileName = DefaultDatabasesFileName;
            if (File.Exists(fileName))
            {
                XmlReaderSettings settings = new XmlReaderSettings { IgnoreComments = true, IgnoreWhitespace = true, IgnoreProcessingInstructions = true };
                using (XmlReader reader = XmlReader.Create(fileName, settings))
                {
                    reader.MoveToContent();
                    LoadSettings(reader);
                }
            }
            else
                Databases = new List<EmgContractionsDatabase>();
            SelectEmgDatabase(EmgDatabaseName);
        }

        /// <summary>
        /// save the Emg databases to their default file
        /// </summary>
        public static void SaveDefaultEmgContractionsDatabases()
        {
            XmlWriterSettings settings = new XmlWriterSettings { Indent = true, IndentChars = " " };
            using (XmlWriter writer = XmlWriter.Create(DefaultDatabasesFileName, settings))
            {
                SaveSettings(writer);
            }
        }

        /// <summary>
        /// the default file of the Emg databases, beside the program
        /// </summary>
        public static string DefaultDatabasesFileName => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, XmlElem_EmgContractionsDatabases + ".xml");

        /// <summary>
        /// select an Emg database by its name and notify the change
        /// </summary>
        /// <param name="emgDatabaseName">name of the database to select</param>
        private static void SelectEmgDatabase(string emgDatabaseName)
        {
            // The result can be null when no database has that name. Handlers still get the
            // requested name alongside the null database.
            EmgContractionsDatabase emg = Databases.Find(emgdb => (emgdb.Name == emgDatabaseName));
            // Raised with a null sender because the selection is static and belongs to no
            // instance.
            SelectedEmgDatabaseChanged?.Invoke(null, new EmgContractionsDbEventArgs { EmgDatabaseName = emgDatabaseName, SelectedDatabase = emg });
        }

        /// <summary>
        /// load the Emg database
        /// </summary>
        private static void LoadDatabase(XmlReader reader)
        {
            // GetFrom returns null and has already skipped the element when its type does not
            // match, so nothing is added and the reader is still positioned on the next sibling.
            EmgContractionsDatabase emg = GetFrom(reader);
            if (emg != null)
                Databases.Add(emg);
        }

        /// <summary>
        /// write the element content into a writer
        /// </summary>
        /// <param name="writer">xml writer</param>
        public void PutTo(XmlWriter writer)
        {
            writer.WriteStartElement(XmlElem_EmgContractionsDatabase);
            {
                // Every database is written with the current shared type, not a per-instance
                // value.
                writer.WriteAttributeString("type", Ralralin.DocClasses.TimeEventClasses.EmgContractionsDatabase.EmgDatabaseName);
                writer.WriteAttributeString("name", Name);
                // Written as an XML number, independent of the current culture, so ValueAsDouble
                // can read it back.
                writer.WriteAttributeString("stance", XmlConvert.ToString(Stance));
                if (this.MuscleContractionsList != null)
                {
                    foreach (MuscleContractions muscle in this.MuscleContractionsList)
                    {
                        muscle.PutTo(writer);
                    }
                }

            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// build an inst from the contents of a xml reader
        /// </summary>
        /// <param name="reader">xml reader</param>
        public static EmgContractionsDatabase GetFrom(XmlReader reader)
        {
            var emg = new EmgContractionsDatabase();
            var type = reader.GetAttribute("type");
            // Check the type before reading anything else. Skip moves past the whole element so
            // the caller's loop keeps going.
            if (type != Ralralin.DocClasses.TimeEventClasses.EmgContractionsDatabase.EmgDatabaseName)
            {
                reader.Skip();
                return null;
            }
            emg.Name = reader.GetAttribute("name");
            // Throws when the attribute is missing or not a valid XML double. The exception
            // reaches LoadSettings's caller uncaught.
            emg.Stance = (float)reader.ValueAsDouble(reader.GetAttribute("stance"));
            List<MuscleContractions> muscleContractionsList = new List<MuscleContractions>();
            // Capture this before ReadStartElement, which moves the reader off the start tag. An
            // empty element has no end tag to read.
            bool isEmpty = reader.IsEmptyElement;
            reader.ReadStartElement();
            if (!isEmpty)
            {
                while (reader.MoveToContent() == XmlNodeType.Element)
                {
                    MuscleContractions muscle = MuscleContractions.GetFrom(reader);
                    // GetFrom returns null without moving for any element that is not
                    // MuscleContractions, so it must be skipped here or the loop would never end.
                    if (muscle == null)
                    {
                        reader.Skip();
                        continue;
                    }
                    muscleContractionsList.Add(muscle);
                }
                reader.ReadEndElement();
            }
            // Always a list, possibly empty, and never null after loading.
            emg.MuscleContractionsList = muscleContractionsList;
            return emg;
        }


        /// <summary>
        /// category name to used in settings file
        /// </summary>
        public static string XmlSettingsCategoryName => EmgContractionsDatabase.XmlElem_EmgContractionsDatabases;


        /// <summary>
        /// restore settings from xml file
        /// </summary>
        /// <remarks>
        /// The reader position must be on the opening tag \ElementKey> of the category element or \ElementKey/>
        /// </remarks>
        /// <param name="reader">Xml reader</param>
        public static void LoadSettings(XmlReader reader)
        {
            // Clears all previously loaded tables, even if the settings element turns out to be
            // empty.
            Databases = new List<EmgContractionsDatabase>();

            // A self-closing category element has no content and no end tag, so consume it and
            // stop.
            if (reader.IsEmptyElement)
            {
                reader.ReadStartElement();
                return;
            }
            reader.ReadStartElement();

            string nodeName = EmgContractionsDatabase.XmlElem_EmgContractionsDatabase;

            // Stops at the first element with any other name. ReadEndElement below then throws if
            // such an element is left before the closing tag.
            while (reader.MoveToContent() == XmlNodeType.Element && reader.Name == nodeName)
            {
                LoadDatabase(reader);
            }
            reader.ReadEndElement();
        }

        /// <summary>
        /// write settings to xml file
        /// </summary>
        /// <param name="writer">Xml writer</param>
        public static void SaveSettings(XmlWriter writer)
        {
            string nodeName = EmgContractionsDatabase.XmlSettingsCategoryName;

            writer.WriteStartElement(nodeName);
            {
                // Databases is private-set and initialised, so this guard only matters if a null
                // list is assigned.
                if (Databases != null)
                {
                    foreach (EmgContractionsDatabase emgContractionsDatabase in Databases)
                    {
                        emgContractionsDatabase.PutTo(writer);
                    }
                }
            }
            writer.WriteEndElement();
        }
    }
}

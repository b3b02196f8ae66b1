using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Ralralin.DB
{
    /// <summary>
    /// Represents an information of Ralralin database.
    /// </summary>
    /// <threadsafety instance="false" static="true" />
    public class DBInfo
    {
        private string name;

        private string description;

        private int? majorVersion;

        private int? minorVersion;

        private int? release;

        /// <summary>
        /// These are the values Compare checks the stored version against.
        /// </summary>
        public static int CurrentMajorVersion = 1;

        public static int CurrentMinorVersion = 0;

        public static int CurrentRelease = 0;

        public DBInfo(string name)
        {
            Init(name);
        }

        /// <summary>
        /// Positive when the program's expected version is newer than the database, negative when
        /// the database is newer, and 0 when they match or dbInfo is null. Major is compared first,
        /// then minor, then release: program 1.0.0 against database 1.0.2 gives -1.
        /// </summary>
        public static int Compare(DBInfo dbInfo)
        {
            int result = 0;
            if ((object)dbInfo != null)
            {
                // A null version part never equals a current value, and int.CompareTo treats null
                // as smaller, so a missing part counts as older and yields 1.
                result = ((dbInfo.MajorVersion == CurrentMajorVersion && dbInfo.MinorVersion == CurrentMinorVersion) ? CurrentRelease.CompareTo(dbInfo.Release) : ((CurrentMajorVersion != dbInfo.MajorVersion) ? CurrentMajorVersion.CompareTo(dbInfo.MajorVersion) : CurrentMinorVersion.CompareTo(dbInfo.MinorVersion)));
            }
            return result;
        }

        private void Init(string name)
        {
            Name = name;
        }

        /// <summary>
        /// EF does not store this property, and it always returns null.
        /// </summary>
        [NotMapped]
        public string Version => null;

        public DBInfo()
        {
        }

        [Required]
        [Key]
        public string Name
        {
            get
            {
                return name;
            }
            protected set
            {
                name = value;
            }
        }

        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
            }
        }

        public int? MajorVersion
        {
            get
            {
                return majorVersion;
            }
            set
            {
                majorVersion = value;
            }
        }

        public int? MinorVersion
        {
            get
            {
                return minorVersion;
            }
            set
            {
                minorVersion = value;
            }
        }

        public int? Release
        {
            get
            {
                return release;
            }
            set
            {
                release = value;
            }
        }
    }
}

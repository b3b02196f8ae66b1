using System;
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.CompilerServices;

namespace Ralralin.DB
{
    /// <summary>
    /// A named test type whose name is its primary key, so two test types with the same name cannot
    /// both be stored.
    /// </summary>
    public class TestType
    {
        private string testTypeName;
        private string description;

        [Key]
        [Required]
        public string TestTypeName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            // As this is the primary key, no setter. Object needs to be created from specific constructor
            get
            {
                return testTypeName;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            // As this is the primary key, no setter. Object needs to be created from specific constructor
            protected set
            {
                testTypeName = value;
            }
        }

        public string Description
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return description;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                description = value;
            }
        }

        /// <summary>
        /// Archived entries stay for old records; default entries are offered first.
        /// </summary>
        public bool? IsArchive { get; set; }
        public bool? IsDefault { get; set; }

        /// <summary>
        /// The test types the capture views are chosen by: force plate (EPF), pressure plate (SPF),
        /// video and static tests.
        /// </summary>
        public static readonly TestType EPF = new TestType("EPF");
        public static readonly TestType SPF = new TestType("SPF");
        public static readonly TestType Video = new TestType("Video");
        public static readonly TestType Static = new TestType("Static");

        /// <summary>
        /// The states of a test a control hosts: being edited, or to be read again after its
        /// edits were discarded.
        /// </summary>
        public static readonly TestType InEdition = new TestType("InEdition");
        public static readonly TestType Recover = new TestType("Recover");

        /// <summary>
        /// No value is checked here, so a null name produces an entity that fails the Required key
        /// when it is saved.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TestType(string testTypeName, string description = null) {
            this.testTypeName = testTypeName;
            this.description = description;
        }

        /// <summary>
        /// This overwrites the key as well, so copying onto an entity the context already tracks
        /// changes its primary key.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Copy(TestType testType) {
            testTypeName = testType.TestTypeName;
            description = testType.Description;
        }

        // For EF/model purposes. ONLY to be used for reading from database!
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TestType() {
        }
    }
}

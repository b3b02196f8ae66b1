using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Ralralin.DB
{
    public partial class Test
    {
        #region Constructor

        /// <summary>
        /// Parameterless constructor for Entity Framework materialisation. Other code goes through
        /// CreateTestUnsafe, which leaves every required field at its default.
        /// </summary>
        protected Test() { }

        public static Test CreateTestUnsafe()
        {
            return new Test();
        }

        /// <summary>
        /// Sets only the mapped core fields. The sensor counts stay null and TestId stays 0 until
        /// the row is saved.
        /// </summary>
        public Test(int referent1id,
                        DateTime datetimecreation, float duration, float frequency, int videocount, float videoframerate,
                        TestType testtype, GaitReference gaitreference, Patient patient)
        {
            Referent1Id = referent1id;
            DateTimeCreation = datetimecreation;
            Duration = duration;
            Frequency = frequency;
            VideoCount = videocount;
            VideoFrameRate = videoframerate;
            TestType = testtype;
            GaitReference = gaitreference;
            Patient = patient;
        }

        public static Test Create(int referent1id,
                        DateTime datetimecreation, float duration, float frequency, int videocount, float videoframerate,
                        TestType testtype, GaitReference gaitreference, Patient patient)
        {
            var _Test = new Test(referent1id,
                        datetimecreation, duration, frequency, videocount, videoframerate,
                        testtype, gaitreference, patient);

            return _Test;
        }

        #endregion Constructor



        #region Mapped_Attributes

        /// <summary>
        /// Database-generated key. The setter is protected, so outside code reads TestId only after
        /// a save.
        /// </summary>
        [Required]
        [Key]
        public int TestId { get; protected set; }      // TestId (Primary key)


        public string Reference { get; set; }       // Reference (size: 40)

        [Required]
        public int Referent1Id { get; set; }        // Referent1Id

        /// <summary>
        /// Null means no second referent; FileBaseName turns it into -1.
        /// </summary>
        public int? Referent2Id { get; set; }       // Referent2Id

        public string Comment { get; set; }     // Comment (size: 140)

        [Required]
        public DateTime DateTimeCreation { get; set; }  // DateTimeCreation

        [Required]
        public float Duration { get; set; }         // Duration

        [Required]
        public float Frequency { get; set; }        // Frequency

        [Required]
        public int VideoCount { get; set; }         // VideoCount

        [Required]
        public float VideoFrameRate { get; set; }   // VideoFramerate

        public int? Camera3DCount { get; set; }     // Camera3DCount

        public int? Marker3DCount { get; set; }     // Marker3DCount

        /// <summary>
        /// Null or a value equal to NB_MARKER marks a video-only test; see ContainsOnlyVideo.
        /// </summary>
        public int? Marker2DCount { get; set; }     // Marker2DCount

        public int? BTChannelsCount { get; set; }   // BTChannelCount

        public int? ADChannelsCount { get; set; }   // ADChannelCount

        public int? ForcesPlatesCount { get; set; } // ForcesPlateCount

        public int? LeftSupportCount { get; set; }  // LeftSupportCount

        public int? RightSupportCount { get; set; } // RightSupportCount

        /// <summary>
        /// Encoded thumbnail bytes: JPEG when filled by UpdateWith, and whatever encoding
        /// ImageConverter produces when filled by SetImage.
        /// </summary>
        public byte[] Image { get; set; }   // Image

        #endregion Mapped_Attributes


        #region Navigation properties

        public virtual MeasureSystem MeasureSystem { get; set; }

        public virtual TestType TestType { get; set; }

        /// <summary>
        /// These collections have protected setters. Code outside the class replaces them only
        /// through RecordGaitAnalysis or the load methods.
        /// </summary>
        public virtual ICollection<FootSupport> FootSupports { get; protected set; }

        public virtual ICollection<SpatioTempParam> SpatioTempParams { get; protected set; }

        public virtual ICollection<GlobalGaitParam> GlobalGaitParams { get; protected set; }

        public virtual GaitReference GaitReference { get; set; }

        public virtual CaptureView CaptureView { get; set; }

        public virtual DocRecord DocRecord { get; set; }

        public virtual AmbulatoryAid AmbulatoryAid { get; set; }

        public virtual AssistiveDevice AssistiveDevice { get; set; }

        public virtual ICollection<ViewTest> ViewTests { get; protected set; }

        public virtual ICollection<GaitRefTest> GaitRefTests { get; protected set; }

        public virtual Patient Patient { get; set; }

        #endregion
    }
}

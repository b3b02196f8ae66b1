/*
 * Describes a measurement system by name, manufacturer and description, with nullable archive and
 * default flags. Several constructors fill different subsets of fields; the copy constructor goes
 * through Copy, which overwrites the id and the three text fields from another instance. The
 * protected parameterless constructor, reachable through CreateMeasureSystemUnsafe, leaves every
 * field unset, and Create wraps the name-only constructor.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;

namespace Ralralin.DB
{
    public class MeasureSystem
    {
        #region Backing Fields

        int _MeasureSystemId;
        string _Name;
        string _Manufacturer;
        string _Description;
        #endregion

        #region Constructors
        /// <summary>
        /// Only the key is set here; Name stays null even though it is marked Required.
        /// </summary>
        public MeasureSystem(int id) 
        {
            MeasureSystemId = id;
        }
        public MeasureSystem(MeasureSystem measureSystem) 
        {
            Copy(measureSystem);
        }

        public MeasureSystem(string name, string manufacturer, string description = null) 
        {
            Name = name;
            Manufacturer = manufacturer;
            Description = description;
        }

        /// <summary>
        /// Copy reads the argument's members directly, so a null argument throws
        /// NullReferenceException. IsArchive and IsDefault are not copied and keep the target's
        /// values.
        /// </summary>
        public void Copy(MeasureSystem measureSystem)
        {
            MeasureSystemId = measureSystem.MeasureSystemId;
            Name = measureSystem.Name;
            Manufacturer = measureSystem.Manufacturer;
            Description = measureSystem.Description;
        }
        void setObject()
        {

        }
        protected MeasureSystem()
        {
        }
        public static MeasureSystem CreateMeasureSystemUnsafe()
        {
            return new MeasureSystem();
        }

        public MeasureSystem(string name)
        {
            Name = name;
        }
        #region Database Constructor Pattern
        public static MeasureSystem Create(string name)
        {
            return new MeasureSystem(name);
        }

        #endregion
        #endregion

        #region Properties
        /// <summary>
        /// The setter is protected; outside this class the id changes only through the id
        /// constructor or Copy.
        /// </summary>
        [Required, Key]
        public int MeasureSystemId
        {
            get;
            protected set;
        }

        [Required]
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Company which developped the sensor
        /// </summary>
        public string Manufacturer
        {
            get;
            set;
        }

        public string Description
        {
            get;
            set;
        }

        /// <summary>
        /// Archived entries stay for old records; default entries are offered first.
        /// </summary>
        public bool? IsArchive { get; set; }
        public bool? IsDefault { get; set; }
        #endregion

        #region Navigation Properties


        #endregion

        #region Foreign Keys and Relationships
        #endregion
    }
}

/*
 * Holds one assistive device record with a key, name, manufacturer, optional description and
 * archive/default flags, marked up with DataAnnotations attributes. An instance is built in one of
 * four ways: from an id, which stores the key and then passes the instance to
 * UnsafeApi.GetAssistiveDevice; from a name and manufacturer, which derives the key from a hash of
 * both; from a name alone; or by copying another instance.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Ralralin.DB
{
    /// <summary>
    /// Describes the brand and model of an assistive device.
    /// </summary>
    /// <threadsafety instance="false" static="true" />
    public class AssistiveDevice
    {
        private int assistiveDeviceId;

        private string name;

        private string manufacturer;

        private string description;

        public AssistiveDevice(int id)
        {
            Init(id);
        }

        public AssistiveDevice(AssistiveDevice assistiveDevice)
        {
            Copy(assistiveDevice);
        }

        public AssistiveDevice(string name, string manufacturer, string description = null)
        {
            Init(name, manufacturer, description);
        }

        public void Copy(AssistiveDevice assistiveDevice)
        {
            // The object cast makes this a plain reference check. A null argument leaves the
            // instance unchanged. The key and the IsArchive and IsDefault flags are not copied, so
            // the copy keeps its own values for them.
            if ((object)assistiveDevice != null)
            {
                Name = assistiveDevice.Name;
                Manufacturer = assistiveDevice.Manufacturer;
                Description = assistiveDevice.Description;
            }
        }

        private void Init(int id)
        {
            // The key is set before the call, so the instance handed over already carries it.
            AssistiveDeviceId = id;
            UnsafeApi.GetAssistiveDevice(this);
        }

        private void Init(string name, string manufacturer, string description)
        {
            // Only the ends of the joined text are trimmed, so spaces between the two parts stay
            // in the hashed string. A null name or manufacturer passes this line but throws at its
            // own Trim call below. A null description stays null.
            AssistiveDeviceId = (name + manufacturer).Trim().GetHashCode();
            Name = name.Trim();
            Manufacturer = manufacturer.Trim();
            Description = description?.Trim();
        }

        protected AssistiveDevice()
        {
        }

        public static AssistiveDevice CreateAssistiveDeviceUnsafe()
        {
            // The nonPublic flag lets reflection reach the protected parameterless constructor.
            // The result has every field at its default: key 0 and null strings.
            return (AssistiveDevice)Activator.CreateInstance(typeof(AssistiveDevice), nonPublic: true);
        }

        public AssistiveDevice(string name)
        {
            // The key stays 0 and the name is stored untrimmed, unlike the name-and-manufacturer
            // constructor.
            Name = name;
        }

        public static AssistiveDevice Create(string name)
        {
            return new AssistiveDevice(name);
        }

        [Required]
        [Key]
        public int AssistiveDeviceId
        {
            get
            {
                return assistiveDeviceId;
            }
            // Only constructors, Init and subclasses can change the key.
            protected set
            {
                assistiveDeviceId = value;
            }
        }

        [Required]
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        public string Manufacturer
        {
            get
            {
                return manufacturer;
            }
            set
            {
                manufacturer = value;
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

        /// <summary>
        /// Archived entries stay for old records; default entries are offered first.
        /// </summary>
        public bool? IsArchive { get; set; }
        public bool? IsDefault { get; set; }
    }
}

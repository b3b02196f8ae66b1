using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Ralralin.DB
{
    /// <summary>
    /// This is a saved view in the database
    /// </summary>
    public class View
    {
        /// <summary>
        /// The id of the view.
        /// </summary>
        [Key, Required]
        public int ViewId { get; protected set; }
        /// <summary>
        /// Gets or sets the name of the view.
        /// </summary>
        [Required]
        public string Name { get; set; }

        /// <summary>
        /// Description shown in the lists manager.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Archived entries stay for old records; default entries are offered first.
        /// </summary>
        public bool? IsArchive { get; set; }
        public bool? IsDefault { get; set; }
        /// <summary>
        /// Gets or sets the actual definition of the view as a binary.
        /// </summary>
        [Required]
        public byte[] XmlDefinition { get; set; }

        /// <summary>
        /// Is the view visible
        /// </summary>
        public bool? Visible { get; set; }
        /// <summary>
        /// Does the view contain video
        /// </summary>
        public bool? ContainsVideo { get; set; }
        /// <summary>
        /// Does the view contain graph elements
        /// </summary>
        public bool? ContainsGraph { get; set; }
        /// <summary>
        /// Does the view contain 3d elements
        /// </summary>
        public bool? Contains3D { get; set; }
        /// <summary>
        /// Does the view contain footscan
        /// </summary>
        public bool? ContainsFootscan { get; set; }
        /// <summary>
        /// A list of tests associated with view
        /// </summary>
        public virtual ICollection<ViewTest> ViewTests { get; protected set; }


        /// <summary>
        /// Constructor for the purpose of entity framework only. Do not use.
        /// </summary>
        protected View() { }
        /// <summary>
        /// Do not use. Constructor for entity framework only and this class will not work without Entity framework.
        /// </summary>
        /// <returns>Null</returns>
        public static View CreateViewUnsafe()
        {
            // Always returns null; callers must use the constructor or Create.
            return null;
        }
        /// <summary>
        /// This is the constructor for the class. It sets the viewname and the view
        /// definition.
        /// </summary>
        /// <param name="name">The name of the View</param>
        /// <param name="xmldefinition">The byte[] containing the definition in Bytes</param>
        public View(string name, byte[] xmldefinition)
        {
            // Content flags and visibility stay null after construction, meaning not yet known
            // rather than false.
            this.Name = name;
            this.XmlDefinition = xmldefinition;
        }

        /// <summary>
        /// This is a factory block
        /// </summary>
        /// <param name="name">The name of the View</param>
        /// <param name="xmldefinition">The byte[] containing the definition in Bytes</param>
        public static View Create(string name, byte[] xmldefinition)
        {
            // A new context is created on each call and never disposed; the view is only tracked
            // by that context, so saving another context will not persist it.
            EFcBioModel context = new EFcBioModel();
            // Add marks the entity as Added and returns the tracking entry, whose Entity is the
            // same view that was just passed in.
            return context.Views.Add(new View(name, xmldefinition)).Entity;
        }
    }
}

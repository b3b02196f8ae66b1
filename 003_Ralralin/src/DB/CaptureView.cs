/*
 * Holds a named capture view whose definition is kept as raw bytes, together with an optional
 * description and two nullable flags. Create checks the name and the definition for null before
 * calling the public constructor, which stores them unchecked. CreateCaptureViewUnsafe leaves
 * every field at its default. The integer key can only be assigned from inside the class or a
 * subclass.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.CompilerServices;

namespace Ralralin.DB
{
    public class CaptureView
    {
        private int captureViewId;
        private string name;
        private byte[] xmlDefinition;

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected CaptureView() { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static CaptureView CreateCaptureViewUnsafe() { return new CaptureView(); }

        /// <summary>
        /// Description, IsArchive and IsDefault are not parameters, so they start as null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CaptureView(string name, byte[] xmldefinition) {
            this.name = name;
            xmlDefinition = xmldefinition;
        }

        /// <summary>
        /// The name is checked before xmldefinition, so when both are null the exception names
        /// name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static CaptureView Create(string name, byte[] xmldefinition) {
            if (name == null) throw new ArgumentNullException(nameof(name));
            if (xmldefinition == null) throw new ArgumentNullException(nameof(xmldefinition));

            return new CaptureView(name, xmldefinition);
        }

        [Required]
        [Key]
        public int CaptureViewId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return captureViewId;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set {
                captureViewId = value;
            }
        }

        [Required]
        public string Name {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return name;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                name = value;
            }
        }

        /// <summary>
        /// Description shown in the lists manager.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Archived entries stay for old records; default entries are offered first.
        /// </summary>
        public bool? IsArchive { get; set; }
        /// <summary>
        /// Both flags are bool?, so each has three states. A null flag is neither true nor false,
        /// and a test such as IsDefault == true treats null the same as false.
        /// </summary>
        public bool? IsDefault { get; set; }

        [Required]
        public byte[] XmlDefinition {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return xmlDefinition;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                xmlDefinition = value;
            }
        }
    }
}

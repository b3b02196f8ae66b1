/*
 * Holds a named capture setup whose definition is kept as raw bytes, keyed by an integer id with a
 * protected setter. Create rejects a null name or definition before calling the public
 * constructor, which itself accepts nulls. CreateCaptureSetupUnsafe returns an instance with every
 * field at its default.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.CompilerServices;

namespace Ralralin.DB
{
    public class CaptureSetup
    {
        /// <summary>
        /// Stays 0 on any object built in code, since no constructor sets it and its setter is
        /// protected.
        /// </summary>
        private int captureSetupId;
        private string name;
        private byte[] xmlDefinition;

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected CaptureSetup() { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static CaptureSetup CreateCaptureSetupUnsafe() { return new CaptureSetup(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CaptureSetup(string name, byte[] xmldefinition) {
            this.name = name;
            xmlDefinition = xmldefinition;
        }

        /// <summary>
        /// The name is checked first, so Create(null, null) reports name. An empty string or an
        /// empty array passes both checks.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static CaptureSetup Create(string name, byte[] xmldefinition) {
            if (name == null) throw new ArgumentNullException(nameof(name));
            if (xmldefinition == null) throw new ArgumentNullException(nameof(xmldefinition));

            return new CaptureSetup(name, xmldefinition);
        }

        [Required]
        [Key]
        public int CaptureSetupId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return captureSetupId;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set {
                captureSetupId = value;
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

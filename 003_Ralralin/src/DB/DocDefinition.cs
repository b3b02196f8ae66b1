/*
 * Holds one typed definition payload that belongs to a DocRecord. The public constructor throws on
 * a null record, then stores the type and bytes and adds the new definition to the record's
 * DocDefinitionSet when that collection is not null. Create also rejects a null payload, and
 * checks it before the record. The key has a protected setter, so code outside the class and its
 * subclasses cannot assign it.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.CompilerServices;

namespace Ralralin.DB
{
    public class DocDefinition
    {
        private int docDefinitionId;
        private DefinitionTypes defType;
        private byte[] data;

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected DocDefinition() { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DocDefinition CreateDocDefinitionUnsafe() { return new DocDefinition(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DocDefinition(DefinitionTypes deftype, byte[] data, DocRecord _docrecord0) {
            if (_docrecord0 == null) throw new ArgumentNullException(nameof(_docrecord0));
            defType = deftype;
            this.data = data;
            // A record built by DocRecord's parameterless constructor has no DocDefinitionSet, so
            // the definition stays unattached. This class has no navigation property back to the
            // record.
            _docrecord0.DocDefinitionSet?.Add(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DocDefinition Create(DefinitionTypes deftype, byte[] data, DocRecord _docrecord0) {
            if (data == null) throw new ArgumentNullException(nameof(data));
            if (_docrecord0 == null) throw new ArgumentNullException(nameof(_docrecord0));

            return new DocDefinition(deftype, data, _docrecord0);
        }

        [Key]
        [Required]
        public int DocDefinitionId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return docDefinitionId;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set {
                docDefinitionId = value;
            }
        }

        [Required]
        public DefinitionTypes DefType {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return defType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                defType = value;
            }
        }

        [Required]
        public byte[] Data {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return data;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                data = value;
            }
        }
    }
}

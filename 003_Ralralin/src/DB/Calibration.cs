/*
 * Holds one calibration entity for Entity Framework Core: a type, a creation time, a byte payload,
 * an optional file name and the CalibrationDocRecord links that tie it to DocRecord rows. There
 * are three ways to get an object. The protected parameterless constructor is reached from outside
 * through CreateCalibrationUnsafe. The public constructor copies its arguments as given. Create
 * rejects a null payload before calling that constructor. The primary key has a protected setter,
 * so code outside the class and its subclasses can read it but not assign it. Every property reads
 * and writes a private backing field with no further logic.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using System.Runtime.CompilerServices;

namespace Ralralin.DB
{
    public class Calibration
    {
        private int calibrationId;
        private CalibrationTypes calibType;
        private DateTime dateTimeCreation;
        private byte[] data;
        private string filename;
        /// <summary>
        /// Neither constructor assigns this collection, so on a new object it stays null until it
        /// is assigned.
        /// </summary>
        private ICollection<CalibrationDocRecord> calibrationDocRecords;

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected Calibration() { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Calibration CreateCalibrationUnsafe() { return new Calibration(); }

        /// <summary>
        /// Stores the arguments without any check, so a null payload is accepted here;
        /// calibrationId stays 0 and filename stays null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Calibration(CalibrationTypes calibtype, DateTime datetimecreation, byte[] data) {
            calibType = calibtype;
            dateTimeCreation = datetimecreation;
            this.data = data;
        }

        /// <summary>
        /// Checks the payload before constructing. Create(t, now, null) throws
        /// ArgumentNullException naming "data", while Create(t, now, new byte[0]) succeeds because
        /// an empty array is not null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Calibration Create(CalibrationTypes calibtype, DateTime datetimecreation, byte[] data) {

            if (data == null) throw new ArgumentNullException(nameof(data));

            return new Calibration(calibtype, datetimecreation, data);
        }
        [Key]
        [Required]
        public int CalibrationId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            // As this is the primary key, no setter. Object needs to be created from specific constructor
            get
            {
                return calibrationId;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            // As this is the primary key, no setter. Object needs to be created from specific constructor
            protected set
            {
                calibrationId = value;
            }
        }

        [Required]
        public CalibrationTypes CalibType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return calibType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                calibType = value;
            }
        }
        [Required]
        public DateTime DateTimeCreation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return dateTimeCreation;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                dateTimeCreation = value;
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
        public string Filename
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return filename;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                filename = value;
            }
        }

        // Model representation:
        public virtual ICollection<CalibrationDocRecord> CalibrationDocRecords
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return calibrationDocRecords;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                calibrationDocRecords = value;
            }
        }
    }
}

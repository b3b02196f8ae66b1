/*
 * Links one Calibration to one DocRecord and carries both numeric ids alongside the two navigation
 * references. The public constructor stores whatever it is given, while Create first throws
 * ArgumentNullException when either reference is null. Neither path adds the new link to
 * Calibration.CalibrationDocRecords or DocRecord.CalibrationDocRecords. Nothing compares the ids
 * with the keys of the referenced objects, so callers must keep them consistent.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.CompilerServices;

namespace Ralralin.DB
{
    public class CalibrationDocRecord
    {
        private int calibrationIdValue;
        private int docRecordIdValue;
        private DocRecord docRecord;
        private Calibration calibration;

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected CalibrationDocRecord() { }

        /// <summary>
        /// Returns an object from the protected constructor, so both ids are 0 and both references
        /// are null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static CalibrationDocRecord CreateCalibrationDocRecordUnsafe() { return new CalibrationDocRecord(); }

        /// <summary>
        /// Ids and references are independent inputs: calibration_id 5 passed with a Calibration
        /// whose CalibrationId is 7 is stored exactly as given.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CalibrationDocRecord(int calibration_id, int docrecord_id, DocRecord docrecord, Calibration calibration) {
            calibrationIdValue = calibration_id;
            docRecordIdValue = docrecord_id;
            docRecord = docrecord;
            this.calibration = calibration;
        }

        /// <summary>
        /// When both references are null, the exception names docrecord, because that check runs
        /// first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static CalibrationDocRecord Create(int calibration_id, int docrecord_id, DocRecord docrecord, Calibration calibration) {
            if (docrecord == null) throw new ArgumentNullException(nameof(docrecord));
            if (calibration == null) throw new ArgumentNullException(nameof(calibration));

            return new CalibrationDocRecord(calibration_id, docrecord_id, docrecord, calibration);
        }

        /// <summary>
        /// Carries [Key] together with DocRecord_Id. Unlike the key of Calibration, both ids here
        /// have public setters.
        /// </summary>
        [Key]
        [Required]
        public int Calibration_Id
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return calibrationIdValue;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                calibrationIdValue = value;
            }
        }

        [Key]
        [Required]
        public int DocRecord_Id
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return docRecordIdValue;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                docRecordIdValue = value;
            }
        }

        // Model representation:
        public virtual DocRecord DocRecord
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return docRecord;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                docRecord = value;
            }
        }

        public virtual Calibration Calibration
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return calibration;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                calibration = value;
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Diagnostics;
using NLog;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Microsoft.EntityFrameworkCore;
using Ralralin.Utility_classes;

namespace Ralralin.DB
{
	/// <summary>
    /// Class that handles Import of data (import or import) between a SQLite database and a recipient database engine
    /// At his time Db2 BigInsight and PostgreSQL are developped as recipient database engines
    /// </summary>
    public class DBImport : DBExchange
    {
        /// <summary>
        /// These flags decide whether imported referents and patients are merged with existing ones
        /// or all created anew.
        /// </summary>
        private bool mustCreateMissingReferents = false; //BE CAREFUL!! wrong value -> redundant DBs !
        private bool mustCreateAllReferents = false; //BE CAREFUL!! wrong value -> redundant DBs !
        private bool mustCreateMissingPatients = false; //BE CAREFUL!! wrong value -> redundant DBs !
        private GetDbContextDlg getDstDbContextDlg;

        public DBImport()
        {}

        public GetDbContextDlg DstDbContextDlg
        {
            get
            {
                return getDstDbContextDlg;
            }
            set
            {
                getDstDbContextDlg = value; 
            }
        }

        public override EFcBioModel GetDestDbContext()
        {
            //Read data from openned readable database
            EFcBioModel dstEFcModel = getDstDbContextDlg();

            return dstEFcModel;
        }

        /// <summary>
        /// Method that informs the user that the import failed
        /// </summary>
        protected void DisplayImportFailed(Exception excep, string databaseName)
        {
            if (DisplayMessage != null)
                DisplayMessage(excep.Message + '\n' + MessageUtilities.GetString("DBImportationFailure") + '.' + ((databaseName != null && databaseName != "") ? '\n' + MessageUtilities.GetString("CheckDBName"):""), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Method that handles exporting data from sqlite database to the selected database engine with no source data context
        /// </summary>
        public void Import(GetDbContextDlg GetSrcDbContext, DBImportModes importMode,  List<int> ids, bool addToExistingReferents, bool addToExistingPatients, bool alwaysImportTests)
        {
            // Not adding to existing referents means every referent is created;
            // mustCreateAllReferents is always the opposite of mustCreateMissingReferents.
            mustCreateMissingReferents = addToExistingReferents;
            mustCreateMissingPatients = addToExistingPatients;
            mustCreateAllReferents = !mustCreateMissingReferents;
            // The mode's referents, patients or tests flag chooses what the ids name; without one the whole database is imported.
            ExportMode = importMode.HasFlag(DBImportModes.Referents) ? DBExportModes.Referents : importMode.HasFlag(DBImportModes.Patients) ? DBExportModes.Patients
                : importMode.HasFlag(DBImportModes.Tests) ? DBExportModes.Tests : DBExportModes.WholeDB;
            Ids = ids;
            Import(GetSrcDbContext);
        }

        /// <summary>
        /// Method that handles exporting data from sqlite database to the selected database engine with no source data context
        /// </summary>
        private void Import(GetDbContextDlg GetSrcDbContext)
        {
            //Read data from openned readable database
            EFcBioModel srcEFcModel = GetSrcDbContext();
            ApplyAfterGetSrcDbContext(srcEFcModel);

            // The import follows ExportMode, which the public Import sets from its importMode argument.
            ExportByMode(srcEFcModel);
        }

        private void ApplyAfterGetSrcDbContext(EFcBioModel srcEFcModel)
        {
        }

        protected override void Export(EFcBioModel srcEFcModel, EFcBioModel dbContext, List<int> referentIds, List<int> patientIds, List<int> testIds)
        {
            try
            {
                using (dbContext)
                    CopyData(srcEFcModel, dbContext, referentIds, patientIds, testIds, mustCreateAllReferents, !mustCreateMissingPatients);
            }
            catch (Exception excep)
            {
                // Failures are both logged and shown to the user, not thrown again.
                Log.Error(excep, "ReferentExport");
                DisplayExportFailed(excep);
            }
        }
    }
}

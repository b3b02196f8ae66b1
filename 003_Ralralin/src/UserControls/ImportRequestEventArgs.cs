/*
 * Carries one import request from the import control to its handler: the file type and file paths
 * are fixed at construction, while the two option flags and FileImported stay writable so the
 * raiser can set the options and the handler can report back the file it imported.
 */
using System;
using System.Collections.Generic;

namespace Ralralin.UserControls
{
    /// <summary>
    /// the request to import also contains the flag for a recalculation of gait events - defaults to TRUE
    /// </summary>
    public class ImportRequestEventArgs : EventArgs
    {
        private ImportFileTypes _ImportFileType;
        private IEnumerable<string> _FilesToImport;
        /// <summary>
        /// Both flags start true, so a raiser that leaves them unset asks for gait analysis and a
        /// test.
        /// </summary>
        private bool _DoGaitAnlysisOnImport = true;
        private bool _CreateTestOn1fileImport = true;
        /// <summary>
        /// Stays null unless a handler sets it.
        /// </summary>
        private string _FileImported = null;

        public ImportFileTypes ImportFileType
        { get => _ImportFileType;
            private set => _ImportFileType = value;
        }

        public IEnumerable<string> FilesToImport 
        {
            get => _FilesToImport;
            private set => _FilesToImport = value;
        }
        public bool DoGaitAnlysisOnImport 
        {
            get => _DoGaitAnlysisOnImport; 
            set => _DoGaitAnlysisOnImport = value; 
        }
        public bool CreateTestOn1fileImport
        {
            get => _CreateTestOn1fileImport;
            set => _CreateTestOn1fileImport = value;
        }
        public string FileImported
        {
            get => _FileImported;
            set => _FileImported = value;
        }

        public ImportRequestEventArgs(ImportFileTypes importFileType, IEnumerable<string> filesToImport)
        {
            _ImportFileType = importFileType;
            _FilesToImport = filesToImport;
        }
    }
}

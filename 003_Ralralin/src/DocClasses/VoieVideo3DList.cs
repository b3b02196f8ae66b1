using Ralralin.DocClasses.DataAccess;
using Ralralin.Utility_classes;
using VELDENOR;
using ObjLoader;
using IxlaLix;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Ralralin.DocClasses
{
    ///---------------------------------------------
    /// <summary>
    /// A list of  cameras (TCamera inheritates from the TVoieVideo3D class). TVoieVideo3D's multiples parameters are divides into several group according the context (Document defintion, Preferences, MocapData e.t.c). These groups are isnde the TVieVideo3D classe. 
    /// </summary>
    public partial class VoieVideo3DList : List<VoieVideo3D>
    {
        // __________ Fields __________
        #region FIELDS
        CDocument _Doc;

        private bool _Data2DIdentified;
        #endregion

        #region PROPERTIES
        //-------------------------------------------------
        public VoieVideo3DList(CDocument aDoc)
        {
            _Doc = aDoc;
        }
        //---------------------------------------------------------------------------
        /// <summary>
        /// Function which sets the document object in which this list is stored. 
        /// </summary>
        /// <param name="doc">The document object.</param>
        public void SetDocument(CDocument doc)
        {
            _Doc = doc;
        }

        //-------------------------------------------------
        public bool Data2DIdentified
        {
            get { return _Data2DIdentified; }
            set { _Data2DIdentified = value; }
        }
        //-------------------------------------------------
        public int Nbf
        {
            set
            {
                ForEach(v =>
                {
                    v.NbTrames = value;
                });
            }
        }
        //---------------------------------------------------------------------------
        public static VoieVideo3DList CreateVoiesVideo3D(CDocument doc, Document_Forms.AcquisitionForms.SagaCamList sagaCamList)
        {
            var voiesVideo3D = new VoieVideo3DList(doc);
            // Requires at least one scene in the document.
            voiesVideo3D.Nbf = doc.ScenesList[0].FrameCount;
            for (int i = 0; i < sagaCamList.Count; i++)
            {
                var sagaCam = sagaCamList[i];
                VoieVideo3D v = VoieVideo3D.CreateVideo3D(doc, false, sagaCam, (RotationTypes)doc.Preferences.RotationType);
                v.model.OpticalCenter = new VELDENOR.VectorD(new[] { sagaCam.PosX, sagaCam.PosY, sagaCam.PosZ });
                // Every camera created here starts with Is3DVision false.
                v.Is3DVision = false; // sera modifiée en  "true" post-création des caméras (VoieVideo3DList.CreateVoiesVideo3D appellant)
                voiesVideo3D.Add(v);
            }
            return voiesVideo3D;
        }
        #endregion

        //-------------------------------------------------
        #region  Distorsion model functions
        /// <summary>
        /// Function which sets the buffers and correction tables values accordingt the paarmeters of the distorsion
        /// </summary>
        public void SetDistorsionModels()
        {
            for (int i = 0; i < this.Count; i++)
            {
                this[i].AllocBuffersAndTables();
            }
        }
        //-------------------------------------------------
        /// <summary>
        /// Function which sets the buffers and correction tables values accordingt the paarmeters of the distorsion and indicates the distorsion corrected frames
        /// </summary>
        /// <param name="correct">enable or disable the frames correction</param>
        /// <returns></returns>
        public bool SetAndCorrectDistorsion(bool correct) 
    {
            bool retour = true;
            //---
            for (int i = 0; i < this.Count; i++)
            {
                var voie = this[i];
                // The loop stops at the first allocation failure. A correction failure does not
                // stop it, but the next camera's allocation overwrites the result, so the return
                // value reflects only the last step performed.
                retour = voie.AllocBuffersAndTables();
                if (retour == false) break;
                if (correct)
                {
                    retour = voie.CorrectDistorsion();
                    // Set whether or not the correction succeeded.
                    voie.modifiedByCorrection3D = true;
                }
            }
            return retour;
        }
        #endregion
        //-------------------------------------------------
        /// <summary>
        /// Function which clears all the cameras
        /// </summary>
        public void ClearData()
        {
            // Only the data are cleared, not the models, so the calibration is kept.
            ForEach(c => c.ClearDataNotModel()); // !! Plus de ClearData du model sinon la calib est perdue
            Clear();
        }
        //-------------------------------------------------
        /// <summary>
        /// Function which Loads the lists of video3D (.v3d) files
        /// The resulting objects are stored in the VoieVideoList directly.
        /// </summary>
        /// <param name="file">the file which must be loaded</param>
        /// <param name="nuvoie"></param>
        /// <param name="multiCameraFile"></param>
        public bool r_model(CSagaFile file, int nuvoie, ref bool multiCameraFile)
        {
            int inumber, iversion;
            //---------------------------------
            // read essential variables
            file.Read(out inumber);      // nb voies
            // Header: camera count, then version. Files older than 0xFB2 are rejected.
            file.Read(out iversion);       // version
            //---------------------------------
            if (iversion < 0xFB2)
            {
                OsUtils.InformationPopup("cannot open this file. Format is outdated");
                return false;
            }
            var result = true;
            //---------------------------------
            if (iversion >= 0x1003)
            {
                multiCameraFile = true;
                file.Read(out inumber);     // nb de voies actuel
            }
            else
            {
                inumber = 1;
                multiCameraFile = false;
            }

            //---------------------------------
            // Compatibilty with Older version of Documents created in MIP
            // Clear the list and add all the cameras  
            if (Count == 0)
            {
                // An empty list is filled only when the file declares more than 7 cameras;
                // otherwise loading is refused.
                if (inumber > 7)
                {
                    for (int i = 0; i < inumber; i++)
                    {
                        Add(VoieVideo3D.CreateVideo3D(_Doc, false));
                    }
                }
                else
                {
                    OsUtils.InformationPopup("cannot open this file. Main frame is empty.");
                    return false;
                }
            }

            //---------------------------------
            // voies multiples : nuvoies specifie la voie a mettre dans this
            // or (nuvoie == -1) load all model voie
            int first = nuvoie;
            int last = nuvoie;
            // -1 means all cameras. Because the loop runs to i <= last and i < inumber, passing a
            // camera index loads only that camera.
            if (first == -1)   // dans tous les cas, un fichier de mouvement se doit d'avoir des caméras.
            {
                first = 0;
                last = inumber;
            }
            else
            {
                if (first >= Count) return false;
            }
            //---
            if (multiCameraFile)
            {
                // Skips 15 bytes that precede the camera blocks in multi-camera files.
                file.Seek(15, SeekOrigin.Current);
            }
            //---
            for (int i = first; i <= last && i < inumber && result; i++)
            {
                // Indexes this list directly, so i must be lower than Count.
                result = this[i].r_modelData(file, iversion);
            }
            if (multiCameraFile)
            {
                // After the blocks, the stream is advanced to a run of 15 'Z' bytes. Reaching the
                // end of the file before finding it fails the load.
                var search = new byte[15]; for (int i = 0; i < 15; i++) search[i] = (byte)'Z';
                while (!Arrays.SearchTemplet(file, search))
                {
                    int c = file.Read();
                    if (c == -1) return false;
                }
            }
            //---
            return result;
        }
        //-------------------------------------------------
        /// <summary>
        /// Function WHICH Loads specifically the original camersa models in a saga document.
        /// </summary>
        /// <param name="reader">The reader opened on the document</param>
        /// <param name="version">The file version from the header</param>
        /// <returns></returns>
        public bool LoadOriginalCameraModels(BinaryReader reader, int version)
        {
            int nbCamMax = reader.ReadInt32();
            int nbCamsInFile = reader.ReadInt32();
            // Nothing is read past the two counts unless original internal parameters are
            // available.
            if (_Doc.GetDataProvider.Find(DataCategs.OrgInternalCameraParams))
            {
                for (int i = 0; i < nbCamsInFile; i++)
                {
                    var p = _Doc.GetDataProvider.InternalParams[i];
                    p.GetFrom(reader, version);
                }
                // External parameters are present from 0x10100 and the reference frame from
                // 0x10101. Each is read only if its data category exists.
                if (version >= 0x10100)
                {
                    if (_Doc.GetDataProvider.Find(DataCategs.ExternalCameraParams))
                    {
                        // Six values per camera.
                        var shortVect = new ShortVectorD(nbCamsInFile * 6);
                        shortVect.GetDataFrom(reader);
                        shortVect.ToCALH2_ModelList(_Doc.GetDataProvider.ExternalParams);
                    }
                }
                if(version>= 0x10101)
                {
                    if (_Doc.GetDataProvider.Find(DataCategs.WorldToCam0Ref))
                    {
                        _Doc.GetDataProvider.WorldToCam0Ref.GetFrom(reader);
                    }
                }
            }
            return true;
        }
        //-------------------------------------------------
        /// <summary>
        /// Function which builds a serie of bytes from the original cameras models
        /// </summary>
        /// <returns></returns>
        public byte[] CamModelOriginalToBinary()
        {
            using (var stream = new MemoryStream())   // sauve les paramètres des caméras (période "d'origine" des documents SAGA Ralralin)
            {
                using (BinaryWriter w = new BinaryWriter(stream))
                {
                    if (_Doc.GetDataProvider.Find(DataCategs.OrgInternalCameraParams))
                    {
                        int i;
                        // Layout: max camera count, original camera count, the internal parameters
                        // of each camera in the list, then the optional external parameters and
                        // reference frame. LoadOriginalCameraModels reads it back in the same
                        // order.
                        int Nc = CDocument.MaxCamDoc; // nombre max de caméras ; compatibilité 1er format d'export caméras
                        w.Write(Nc);
                        w.Write(_Doc.GetDataProvider.OrgNumCameras);
                        // Writes Count entries, while the reader loops over the stored original
                        // count; the two must be equal for the read to line up.
                        for (i = 0; i < Count; i++)
                        {
                            _Doc.GetDataProvider.InternalParams[i].PutTo(w);
                        }
                        if (_Doc.GetDataProvider.Find(DataCategs.ExternalCameraParams))
                        {
                            _Doc.GetDataProvider.ExternalParams.ConvertToShortVectorD(_Doc.GetDataProvider.OrgExtParams);
                            _Doc.GetDataProvider.OrgExtParams.PutDataTo(w);
                        }
                        if(_Doc.GetDataProvider.Find(DataCategs.WorldToCam0Ref))
                        {
                            _Doc.GetDataProvider.WorldToCam0Ref.PutTo(w);
                        }
                    }
                }
                return stream.ToArray();
            }
        }

        //-------------------------------------------------
        /// <summary>
        /// Function which loads the original voice3Ds list.
        /// </summary>
        /// <param name="file">The file to read</param>
        /// <param name="nuvoie">The voice lists in the file, where are stored the cameras measurments</param>
        /// <param name="multiCameraFile">A flag which indicates if we must load a specified camera or all the cameras</param>
        /// <returns></returns>
        public bool r_dat2d(CSagaFile file, int nuvoie, ref bool multiCameraFile)
        {
            //---------------------------------
            // read essential variables
            file.Read(out int inumber);      // nb voies
            // Same header and version rules as r_model.
            file.Read(out int iversion);       // version
            //---------------------------------
            if (iversion < 0xFB2)
            {
                OsUtils.InformationPopup("cannot open this file. Format is outdated");
                return false;
            }
            var result = true;
            //---------------------------------
            if (iversion >= 0x1003)
            {
                multiCameraFile = true;
                file.Read(out inumber);     // nb de voies actuel
            }
            else
            {
                inumber = 1;
                multiCameraFile = false;
            }
            //---------------------------------
            // voies multiples : nuvoies specifie la voie a mettre dans this
            int first = nuvoie;
            int last = nuvoie;
            if (first == -1)   // dans tous les cas, un fichier de mouvement se doit d'avoir des caméras.
            {
                first = 0;
                last = inumber;
            }
            else
            {
                if (first >= Count) return false;
            }
            //---
            if (multiCameraFile)
            {
                file.Seek(15, SeekOrigin.Current);
            }
            //---
            int cur = 0;
            // File cameras are stored into this list from index 0 onward whatever first is.
            // Cameras beyond Count are read past without being kept.
            for (int i = first; i <= last && i < inumber && result; i++)
            {
                if (cur < Count) result = this[cur].r_dat2dData(file, iversion);
                cur++;
            }
            if (multiCameraFile)
            {
                // Advances to the run of 15 'Z' bytes. Reaching the end of the file fails the
                // load.
                var search = new byte[15]; for (int i = 0; i < 15; i++) search[i] = (byte)'Z';
                while (!Arrays.SearchTemplet(file, search))
                {
                    var c = file.Read();
                    if (c == -1) return false;
                }
            }
            //---
            return result;
        }

        //-------------------------------------------------
        public bool r_dat2d(CSagaFile file)
        {
            // A leading value of 4 means the marker records carry no intensity. The flag is set
            // back to true only when the method reaches its end.
            if (file.ReadInt32() == 4) VoieVideo3D.readFeaturesWithIntensity = false; else VoieVideo3D.readFeaturesWithIntensity = true;
            for (int i = 0; i < Count; i++)
            {
                var v = this[i];
                // Number of marker records for this camera.
                int j = file.ReadInt32();
                {
                    v.Clear_MarkIdentif();
                    for (int k = 0; k < j; k++)
                    {
                        //-------- Classe Marqueur2D -----
                        bool newMark = false;
                        var d = new Marqueur2D(); d.Init(AppRes.WhichInstrument);

                        d.s_Identification = (int)file.ReadInt16();
                        d.s_IdentidwInfoType = (DataIdentificationTypes)file.ReadInt16();
                        // Record order: identification, info type, point, raw x, raw y, intensity,
                        // entropy, then a flag byte.
                        file.readPointData(d.a_point2D);
                        file.ReadInt16(out d.raw_point.x);
                        file.ReadInt16(out d.raw_point.y);
                        file.Read(out d.iIntensity);
                        file.Read(out d.fEntropy);
                        byte b = file.Reader.ReadByte();
                        // A nonzero flag means the record carries its own identifiers and must
                        // match an existing mark; if no match is found, the record is dropped.
                        if (b != 0)
                        {
                            d.lottery.Num1 = file.ReadInt32();
                            d.lottery.Num2 = file.ReadInt32();
                            c_forAcc forAcc = null;
                            switch (DCodeMarkers.createInstance(file.Version))
                            {
                                case DCodeMarkers.ORIGINAL:
                                    {
                                        forAcc = VoieVideo3D.marksList.Search(d);
                                        if(forAcc is null)
                                        {
                                            d.Dispose();
                                            d = null;
                                        }
                                        break;
                                    }
                                default:
                                    {
                                        forAcc = VoieVideo3D.marksList.Search_OverDL(d);
                                        if (forAcc is null)
                                        {
                                            d.Dispose();
                                            d = null;
                                        }
                                        break;
                                    }
                            }
                        }
                        else
                        {
                            // Without identifiers, an unmatched record becomes a new mark keyed by
                            // (camera index, record index).
                            d.lottery.Num1 = d.lottery.Num2 = 0;
                            switch (DCodeMarkers.createInstance(file.Version))
                            {
                                case DCodeMarkers.ORIGINAL:
                                    {
                                        var search = VoieVideo3D.marksList.Search(d);
                                        if (search == null)
                                        {
                                            newMark = true;
                                            d.lottery = new SPair(i, k);    // not new anymore, => rebuilded each time
                                        }
                                        else
                                        {
                                            // The existing mark is used instead of the one just
                                            // read.
                                            d.Dispose(); d = search; // pour acces vers cartographie 3d
                                        }
                                        break;
                                    }
                                default:
                                    newMark = true;
                                    d.lottery = new SPair(i, k);    // not new anymore, => rebuilded each time
                                    break;
                            }
                        }

                        // Dropped records are not attached to the camera.
                        if (d == null) continue;
                        v.Add_MarkIdentifs(d, false, false, false);
                        if (newMark)
                        {
                            if (AppRes.WhichInstrument == CAcq3DInterface.IID_Biokinect)
                                VoieVideo3D.marksList.Add(d);
                            else VoieVideo3D.marksList.Add_OverDL(d);
                        }
                        // Disposed once it has been added.
                        d.Dispose();                     // l'objet utilisé en param est détruit, comme sa copie
                                                         // (s'il était rattaché quelque part)
                    }
                }
            }
            VoieVideo3D.readFeaturesWithIntensity = true;
            return true;
        }

        //-------------------------------------------------
        /// <summary>
        /// Function which saves ( binary format) a part or the whole document
        /// </summary>
        /// <param name="file">the Saga document</param>
        /// <param name="firstIm">the first image of the voice to save</param>
        /// <param name="lastIm">the last image of the voice to save</param>
        private void Dat2d_3(CSagaFile file, int firstIm, int lastIm)
        {
            var nb = Count;
            for (int i = 0; i < nb; i++)
            {
                // Each camera block starts with 'B', blocCams and the value 3.
                file.Write('B');
                file.Write((int)blocCams);
                file.Write(3);
                this[i].s_dat2dData(file, firstIm, lastIm);
            }
        }
        //-------------------------------------------------
        /// <summary>
        /// Function which loads the Version3 format of the dat2d
        /// </summary>
        /// <param name="data">The array of bytes which contains the object</param>
        public bool LoadFrom(byte[] data)
        {
            using (var stream = new MemoryStream(data))
            {
                using (var reader = new BinaryReader(stream))
                {
                    // Reads using the r_dat2d layout.
                    var ms = new CSagaFile() { Reader = reader };
                    return r_dat2d(ms);
                }
            }
        }
        //-------------------------------------------------
        /// <summary>
        /// Function which Convert the VoieVid3DList to a dat2d binary file
        /// </summary>
        /// <param name="firstIm">the first image of the measures to convert. If -1 the whole measurments are converted</param>
        /// <param name="lastIm">the last image of the measures to convert. If -1 the whole measurments are converted</param>
        /// <returns></returns>
        public byte[] ToBinary(int firstIm = 0, int lastIm = -1)
        {
            // The default range is from image 0 to -1, which stands for the whole measurement.
            using (var stream = new MemoryStream())
            {
                using (var writer = new BinaryWriter(stream))
                {
                    var file = new CSagaFile() { Writer = writer };
                    Dat2d_3(file, firstIm, lastIm);
                }
                return stream.ToArray();
            }
        }
        //-------------------------------------------------
        /// <summary>
        /// Function wich saves the background image for camera background calibration
        /// </summary>
        /// <returns></returns>
        public bool SaveBackgroundImages()
        {
            bool b = true;
            foreach (VoieVideo3D vv in this)
            {
                // Stops at the first camera whose save fails.
                b &= vv.SaveBackgroundImages();
                if (b == false) return false;
            }
            return true;
        }
        //-------------------------------------------------
        /// <summary>
        /// Function wich loads the background image for camera background calibration
        /// </summary>
        /// <returns></returns>
        public bool LoadBackgroundImages()
        {
            foreach (var cam in this)
            {
                // Results are ignored; this always returns true.
                cam.LoadBackgroundImages();
            }
            return true;
        }
    }
}

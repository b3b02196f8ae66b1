/*
 * Holds one document attached to a test: a file, or a directory zipped into a temporary file,
 * either copied into storage or linked by its path. The Create* factories build instances,
 * ToBinary/WriteTo and CreateFrom/ReadFrom turn an instance into bytes and back, and the two sides
 * must keep the same field order. Where content lands on disk comes from GetUsePath and
 * GetSharedStoragePath, which combine the test's DBSetup subsystem with the document's
 * StorageMethod. Extract writes bytes there and unpacks zipped content, and Open and OpenForEdit
 * hand the result to the system shell. Test must be set before any path member or Extract is used,
 * because they all read Test.DBSetup.
 */
using System;
using System.Collections.Generic;
using Ralralin.Application_Forms;
using System.Drawing;
using Ralralin.DB;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;
using System.Linq;

namespace Ralralin.DocClasses
{
    public class AddedDocument: IDisposable
    {
        /// <summary>
        /// The owning test; its DBSetup supplies the storage settings, and its TestId names the
        /// subfolder used when GetUseFileName gets -1.
        /// </summary>
        Test test = null; //zatim empty
        public Test Test { 
            get => test;
            private set => test = value; 
        }
        /// <summary>
        /// Restored by ReadFrom and written by WriteTo as 16 raw bytes.
        /// </summary>
        Guid guid = Guid.Empty;
        public System.Guid Guid { 
            get => guid; 
            private set => guid = value; 
        }
        string name = "";
        public string Name { 
            get => name; 
            set => name = value; 
        }
        string sourcePath = "";
        public string SourcePath {
            get => sourcePath;
            set => sourcePath = value;
        }
        string sourceName = "";
        public string SourceName { 
            get => sourceName; 
            // An empty value is replaced by a fresh GUID string, so SourceName is never left
            // empty; a null value throws on Length.
            set {
                string newValue = value;
                if (newValue.Length == 0) {
                    newValue = System.Guid.NewGuid().ToString();
                }
                sourceName = newValue;
            }
        }
        /// <summary>
        /// Random name given to each new instance, used as the file name inside the test's folder;
        /// ReadFrom overwrites it with the stored name, so a restored document maps back to the
        /// same file.
        /// </summary>
        string useFileName = System.Guid.NewGuid().ToString();
        public string UseFileName {
            get {
                return useFileName;
            }
        }
        /// <summary>
        /// Builds "testId" + separator + useFileName, with -1 meaning Test.TestId; for example
        /// testId 12 and name "abc" give "12\abc" on Windows.
        /// </summary>
        public string GetUseFileName(int testId)
        {
            int useTestId = testId;
            if (useTestId == -1)
                useTestId = Test.TestId;
            return useTestId.ToString() + Path.DirectorySeparatorChar + useFileName;
        }
        /// <summary>
        /// Both properties use the current test's DBSetup and its TestId.
        /// </summary>
        public string UsePath {
            get {
                return GetUsePath(Test.DBSetup);
            }
        }
        public string SharedStoragePath
        {
            get
            {
                return GetSharedStoragePath(Test.DBSetup);
            }
        }
        /// <summary>
        /// BLOB or File subsystem: the File method gives StorageDir/testId/name, the Blob method a
        /// BLOB folder three levels above StorageDir, and None or an unknown method gives "".
        /// FileSystem subsystem: SourcePath for linked documents, otherwise "".
        /// </summary>
        public string GetUsePath(DBSetup dbSetup, int testId = -1)
        {
            switch (dbSetup.DocSubsystemEnabled)
            {
                case Subsystems.BLOB:
                case Subsystems.File:
                    switch (StorageMethod)
                    {
                        case DatabaseBlobsStorageMethods.None:
                        default: return "";
                        case DatabaseBlobsStorageMethods.Blob:
                            // Climbs three parents from StorageDir; for example StorageDir
                            // C:\a\b\c\d gives C:\a, then BLOB_STORAGE_DIR_NAME, then testId\name.
                            return Directory.GetParent(
                                Directory.GetParent(Directory.GetParent(dbSetup.StorageDir).FullName).FullName).FullName +
                                Path.DirectorySeparatorChar + Managers.PathManager.BLOB_STORAGE_DIR_NAME +
                                Path.DirectorySeparatorChar + GetUseFileName(testId);
                        case DatabaseBlobsStorageMethods.File:
                            return dbSetup.StorageDir + Path.DirectorySeparatorChar + GetUseFileName(testId); ;
                    }
                case Subsystems.FileSystem:
                    if (LinkDoc)
                        return SourcePath;
                    break;
            }
            return "";
        }
        /// <summary>
        /// Same cases as GetUsePath, except that the Blob method also gives "", so only the File
        /// method's location counts as shared storage.
        /// </summary>
        public string GetSharedStoragePath(DBSetup dbSetup, int testId = -1)
        {
            switch (dbSetup.DocSubsystemEnabled)
            {
                case Subsystems.BLOB:
                case Subsystems.File:
                    switch (StorageMethod)
                    {
                        case DatabaseBlobsStorageMethods.None:
                        case DatabaseBlobsStorageMethods.Blob:
                        default: return "";
                        case DatabaseBlobsStorageMethods.File:
                            return dbSetup.StorageDir + Path.DirectorySeparatorChar + GetUseFileName(testId);
                    }
                case Subsystems.FileSystem:
                    if (LinkDoc)
                        return SourcePath;
                    break;
            }
            return "";
        }

        string extension = "";
        string Extension {
            get => extension.ToLower();
            set => extension = value;
        }
        bool saved = false;
        public bool Saved {
            get => saved;
            private set => saved = value;
        }
        bool extracted = false;
        public bool Extracted {
            get => extracted;
            private set => extracted = value;
        }

        /// <summary>
        /// Linked documents are opened where they already are and not read into the help form;
        /// CreateFromFile and CreateFromDir clear this.
        /// </summary>
        bool linkDoc = true;
        public bool LinkDoc { 
            get => linkDoc; 
            set => linkDoc = value; 
        }
        /// <summary>
        /// Factories for files copy DBSetup.DocStorageMethod; SuppressStorage sets None, which
        /// makes Check return false and TryExtract return without writing.
        /// </summary>
        DatabaseBlobsStorageMethods storageMethod = DatabaseBlobsStorageMethods.File;
        public DatabaseBlobsStorageMethods StorageMethod { 
            get => storageMethod; 
            set => storageMethod = value; 
        }
        bool directoryDoc = false;
        public bool DirectoryDoc { 
            get => directoryDoc; 
            set => directoryDoc = value; 
        }
        public Bitmap KindImage {
            get { return Resource.doc_document; }
        }
        /// <summary>
        /// Set for directory documents, whose source is a temporary zip; Extract returns early
        /// without writing unless ignoreDelete is passed.
        /// </summary>
        bool deleteAfterUse = false;
        public bool DeleteAfterUse { 
            get => deleteAfterUse; 
            set => deleteAfterUse = value; 
        }
        /// <summary>
        /// When set, Extract treats the content as a zip, unpacks it into a directory at the use
        /// path, and Dispose deletes SourcePath.
        /// </summary>
        bool compressed = false;
        public bool Compressed {
            get => compressed;
            set => compressed = value;
        }

        /// <summary>
        /// Chooses the data layout in WriteTo and ReadFrom: a chunk count with length-prefixed
        /// chunks in DataList, or one length-prefixed block in FileData.
        /// </summary>
        bool splittedData = false;
        public bool SplittedData {
            get => splittedData;
            private set => splittedData = value;
        }
        /// <summary>
        /// Single-block content; ReadFrom sets it to null when the content is split.
        /// </summary>
        byte[] fileData = null;
        public byte[] FileData {
            get => fileData;
            private set {
                if (value == null)
                    fileData = null;
                else fileData = value;
            }
        }
        /// <summary>
        /// Chunks in order; Extract and TryExtract join them end to end.
        /// </summary>
        List<byte[]> dataList = new List<byte[]>();
        public List<byte[]> DataList {
            get => dataList;
            set => dataList = value;
        }
        /// <summary>
        /// Restored only by ReadFrom; TryExtract takes content from FileData when this is above
        /// zero and from the joined DataList when it is zero.
        /// </summary>
        int version = 0;
        public int Version {
            get => version;
            private set => version = value;
        }
        /// <summary>
        /// Window shown by OpenForEdit; it is reused while not disposed, and closing it with OK
        /// writes its bytes back through Extract.
        /// </summary>
        HelpForm helpForm = null;
        /// <summary>
        /// For compressed documents SourcePath is the directory Extract unpacked, and it is removed
        /// here.
        /// </summary>
        public void Dispose()
        {
            if (compressed)
                Managers.PathManager.DeleteFileOrDir(SourcePath);
        }
        /// <summary>
        /// Potlaceni zapisu dat do documentu
        /// nasledne by se melo zapsat vse na disk a jenom se udela link
        /// </summary>
        public void SuppressStorage()
        {
            // With None, GetUsePath and GetSharedStoragePath return "" in the BLOB and File
            // subsystems, and TryExtract returns before writing anything.
            storageMethod = DatabaseBlobsStorageMethods.None;
        }
        /// <summary>
        /// Vytvori document, ktery znazornuje soubor na disku, ktery se pri ukladani ulozi fyzicky na disk
        /// </summary>
        /// <param name="fileName">cesta k souboru</param>
        /// <param name="test">Test k jehož dokumentu patří</param>
        /// <returns>Document</returns>
        public static AddedDocument CreateFromFile(string fileName, Test test) {
            if (fileName == "")
                return null;
            if (!File.Exists(fileName))
                return null;
            AddedDocument ad = new AddedDocument();
            ad.SourcePath = fileName;
            ad.Test = test;
            ad.SourceName = new FileInfo(ad.SourcePath).Name;
            ad.Name = ad.SourceName;
            ad.StorageMethod = test.DBSetup.DocStorageMethod;
            ad.LinkDoc = false;
            // The result of Check is discarded, so an instance is returned even when the storage
            // method is None.
            ad.Check();
            return ad;
        }
        /// <summary>
        /// Same as CreateFromFile except that LinkDoc stays true, so the document refers to the
        /// file in place.
        /// </summary>
        public static AddedDocument CreateFromFileLink(string fileName, Test test)
        {
            if (fileName == "")
                return null;
            if (!File.Exists(fileName))
                return null;
            AddedDocument ad = new AddedDocument();
            ad.SourcePath = fileName;
            ad.Test = test;
            ad.SourceName = new FileInfo(ad.SourcePath).Name;
            ad.Name = ad.SourceName;
            ad.StorageMethod = test.DBSetup.DocStorageMethod;
            ad.LinkDoc = true;
            ad.Check();
            return ad;
        }
        /// <summary>
        /// A directory counts as in use when any top-level file other than a ".lock" file was
        /// written within the last 10 seconds; for example a file saved 3 s ago gives false, while
        /// a fresh directory.lock alone still gives true.
        /// </summary>
        public static bool IsDirectoryAllowed(string dirName)
        {
            if(string.IsNullOrWhiteSpace(dirName))
                return false;
            if(!Directory.Exists(dirName))
                return false;

            var dirInfo = new DirectoryInfo(dirName);
            if (dirInfo.GetFiles().Any(
                fn =>
                    DateTime.Now.Subtract(fn.LastWriteTime) < TimeSpan.FromSeconds(10)
                    && !Path.GetExtension(fn.Name).Equals(".lock")
                ))
            {
                // někdo právě zkoumá soubory v adr.
                return false;
            }
            return true;
        }

        /// <summary>
        /// Zips the directory into TempPath under a GUID name, builds a file document from that
        /// zip, then renames it after the directory and marks it as a directory document whose
        /// source is temporary.
        /// </summary>
        public static AddedDocument CreateFromDir(string dirName, Test test) {
            if (dirName == "")
                return null;
            if (!IsDirectoryAllowed(dirName))
                return null;
            // Picked before the try so the catch block can delete a partly written zip.
            string zipName = System.Guid.NewGuid().ToString();
            try
            {
                if (!Directory.Exists(dirName))
                    return null;
                // The lock file uses the ".lock" extension that IsDirectoryAllowed skips when it
                // looks for recent writes.
                File.Create(dirName + Path.DirectorySeparatorChar + "directory.lock").Close();
                // With includeBaseDirectory false, entries are stored relative to dirName, without
                // the folder itself.
                ZipFile.CreateFromDirectory(dirName, Managers.PathManager.TempPath + zipName, CompressionLevel.Optimal, false);
                File.Delete(dirName + Path.DirectorySeparatorChar + "directory.lock");
                // If CreateFromFile returns null, the next line throws, and the catch below
                // removes the lock and zip and the method returns null.
                AddedDocument ad = CreateFromFile(Managers.PathManager.TempPath + zipName, test);
                ad.SourceName = new DirectoryInfo(dirName).Name;
                ad.Name = ad.SourceName;
                ad.LinkDoc = false;
                // The source is the temporary zip, and this flag keeps Extract from writing it
                // unless ignoreDelete is passed.
                ad.DeleteAfterUse = true;
                ad.DirectoryDoc = true;
                return ad;
            } catch
            {
                if (dirName != "")
                {
                    // Each deletion has its own try, so a failure on the lock file does not stop
                    // removal of the temporary zip.
                    var f = dirName + Path.DirectorySeparatorChar + "directory.lock";
                    try {
                        if (File.Exists(f)) File.Delete(f);
                    } catch { }
                    f = Managers.PathManager.TempPath + zipName;
                    try
                    {
                        if (File.Exists(f)) File.Delete(f);
                    }
                    catch { }
                }
            }
            return null;
        }
        /// <summary>
        /// Links the directory by path only; there is no existence check, StorageMethod keeps its
        /// default, and Check is not called.
        /// </summary>
        public static AddedDocument CreateFromDirLink(string dirName, Test test)
        {
            if (dirName == "")
                return null;
            AddedDocument ad = new AddedDocument();
            ad.SourceName = new DirectoryInfo(dirName).Name;
            ad.Name = ad.SourceName;
            ad.SourcePath = dirName;
            ad.Test = test;
            ad.LinkDoc = true;
            ad.DirectoryDoc = true;
            return ad;
        }
        /// <summary>
        /// Prevede do binarni podoby pro BLOB
        /// </summary>
        /// <returns>Pole bitu</returns>
        public byte[] ToBinary() {
            System.Diagnostics.Debug.WriteLine(Guid + ": "+ Name);

            MemoryStream stream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(stream);            
            WriteTo(writer);
            writer.Close();
            stream.Close();
            return stream.ToArray();
        }
        /// <summary>
        /// Field order and types must match ReadFrom exactly; strings are length-prefixed by
        /// BinaryWriter. Split data with chunks of 3 and 5 bytes is written as 2, 3, the 3 bytes,
        /// 5, the 5 bytes.
        /// </summary>
        void WriteTo(BinaryWriter writer)
        {
            writer.Write(Saved);
            writer.Write(guid.ToByteArray());
            writer.Write(Name);
            writer.Write(SourcePath);
            writer.Write(SourceName);
            writer.Write(UseFileName);
            writer.Write(Extracted);
            writer.Write(LinkDoc);
            writer.Write((int)StorageMethod);
            writer.Write(DirectoryDoc);
            writer.Write(DeleteAfterUse);
            writer.Write(Compressed);
            writer.Write(SplittedData);
            writer.Write(Version);
            if (SplittedData)
            {
                writer.Write(DataList.Count);
                foreach (byte[] data in DataList)
                {
                    writer.Write(data.Length);
                    writer.Write(data);
                }
            } else { 
                // A null FileData is written as length 0, which ReadFrom reads back as an empty
                // array.
                writer.Write(FileData?.Length ?? 0);
                if (FileData != null)
                    writer.Write(FileData);
            }
        }
        /// <summary>
        /// The document as the data part a test's record stores it in.
        /// </summary>
        public List<DocData> DocDatas
        {
            get
            {
                DocData docData = DocData.CreateDocDataUnsafe();
                docData.DataType = DataTypes.AddedDocument;
                docData.Data = ToBinary();
                docData.DirFile = Name;
                return new List<DocData> { docData };
            }
        }
        /// <summary>
        /// Reads the stored fields, attaches the test so the path members work, then lets
        /// TryExtract put the content on disk when the stored state calls for it.
        /// </summary>
        public static AddedDocument CreateFrom(byte[] data, Test test) {
            AddedDocument ad = CreateFrom(data);
            ad.Test = test;
            if (ad.TryExtract(data))
                return ad;

            switch (test.DBSetup.DocSubsystemEnabled)
            {
                case Subsystems.BLOB:
                    switch (ad.StorageMethod)
                    {
                        case DatabaseBlobsStorageMethods.Blob:
                            ad.ResolveSourcePath();
                            break;
                        case DatabaseBlobsStorageMethods.File:
                            File.WriteAllBytes(ad.GetUsePath(test.DBSetup), ad.FileData);
                            break;
                    }
                    break;
                case Subsystems.File:
                    switch (ad.StorageMethod)
                    {
                        case DatabaseBlobsStorageMethods.File:
                            File.WriteAllBytes(ad.GetUsePath(test.DBSetup), ad.FileData);
                            break;
                    }
                    break;
            }
            return ad;
        }
        /// <summary>
        /// Returns true without writing when storage is None, for Version 0 split data, for Version
        /// above 0 without FileData, or for Version 0 unsplit data without DataList chunks;
        /// DeleteAfterUse stops it only when ignoredelete is false.
        /// </summary>
        bool TryExtract(byte[] data, bool ignoredelete = true) {
            if (!ignoredelete && DeleteAfterUse)
                return true;
            if (StorageMethod == DatabaseBlobsStorageMethods.None)
                return true;
            if (Version == 0 && SplittedData)
                return true;
            if (Version > 0 && FileData == null)
                return true;
            // The else pairs with the inner null check, so it runs for Version 0 unsplit data with
            // a non-null DataList.
            if (Version == 0 && !SplittedData)
                if (DataList == null)
                    return true;
                else
                {
                    if (DataList.Count == 0)
                        return true;
                    // Chunks are joined in order; for example {1,2} and {3} give {1,2,3}.
                    byte[] nd = new byte[0];
                    foreach (byte[] dl in DataList) {
                        byte[] temp = new byte[nd.Length + dl.Length];
                        nd.CopyTo(temp, 0);
                        dl.CopyTo(temp, nd.Length);
                        nd = temp;
                    }
                    data = nd;
                }
            // Extract is called with ignoreDelete false, so a DeleteAfterUse document is still not
            // written here.
            return Extract(Version > 0 ? FileData : data, false);
        }
        /// <summary>
        /// The result has no Test, so path members and Extract fail until a test is attached.
        /// </summary>
        public static AddedDocument CreateFrom(byte[] data) {
            AddedDocument ad = new AddedDocument();
            MemoryStream stream = new MemoryStream(data);
            BinaryReader reader = new BinaryReader(stream);
            try
            {
                ad.ReadFrom(reader);
            } catch (Exception)
            {
                // Any failure in the first read zeroes the caller's first byte in place, which
                // ReadFrom takes as Saved, and reads again from the start; a second failure
                // propagates.
                data[0] = 0;
                MemoryStream stm = new MemoryStream(data);
                BinaryReader rdr = new BinaryReader(stm);
                ad.ReadFrom(rdr);
            }
            return ad;
        }
        /// <summary>
        /// Mirrors WriteTo field by field; the stored file name must be a plain name because
        /// GetUseFileName joins it into storage paths, so separators, "." or ".." raise
        /// InvalidDataException.
        /// </summary>
        void ReadFrom(BinaryReader reader)
        {
            Saved = reader.ReadBoolean();
            Guid = new Guid(reader.ReadBytes(16));
            Name = reader.ReadString();
            SourcePath = reader.ReadString();
            SourceName = reader.ReadString();
            string storedFileName = reader.ReadString();
            if (!IsPlainFileName(storedFileName))
                throw new InvalidDataException("The stored document file name is not a plain file name.");
            useFileName = storedFileName;
            Extracted = reader.ReadBoolean();
            LinkDoc = reader.ReadBoolean();
            // Any int is accepted; values outside the enum fall to the default branches, which
            // give "".
            StorageMethod = (DatabaseBlobsStorageMethods)reader.ReadInt32();
            DirectoryDoc = reader.ReadBoolean();
            DeleteAfterUse = reader.ReadBoolean();
            Compressed = reader.ReadBoolean();
            SplittedData = reader.ReadBoolean();
            Version = reader.ReadInt32();
            if (SplittedData)
            {
                int cnt = reader.ReadInt32();
                for (int i = 0; i < cnt; i++)
                {
                    int cnt2 = reader.ReadInt32();
                    // BinaryReader.ReadBytes returns fewer bytes instead of throwing when the
                    // stream ends early.
                    DataList.Add(reader.ReadBytes(cnt2));

                }
                FileData = null;
            }
            else
            {
                int dateLen = reader.ReadInt32();
                FileData = reader.ReadBytes(dateLen);
            }
        }
        /// <summary>
        /// Split documents are not opened; otherwise the path is resolved, possibly writing the
        /// content first, and the file or directory is handed to the shell.
        /// </summary>
        public void Open() {
            if (SplittedData)
                return;
            ResolveSourcePath();
            if (SourcePath == "")
                return;
            if (File.Exists(SourcePath))
                System.Diagnostics.Process.Start(SourcePath);
            if (Directory.Exists(SourcePath))
                System.Diagnostics.Process.Start(SourcePath);
        }
        /// <summary>
        /// File subsystem: linked documents use the shared path, others reuse an existing file at
        /// the use path or extract it. BLOB always extracts again, and FileSystem takes the shared
        /// path; unknown subsystems give false.
        /// </summary>
        bool ResolveSourcePath()
        {
            switch (Test.DBSetup.DocSubsystemEnabled)
            {
                case Subsystems.File:
                    if (LinkDoc)
                    {
                        SourcePath = GetSharedStoragePath(Test.DBSetup);
                        return true;
                    }
                    SourcePath = GetUsePath(Test.DBSetup);
                    if (File.Exists(SourcePath))
                        return true;
                    return Extract(null, false);
                case Subsystems.BLOB:
                    SourcePath = GetUsePath(Test.DBSetup);
                    return Extract(null, false);
                case Subsystems.FileSystem:
                    SourcePath = GetSharedStoragePath(Test.DBSetup);
                    return true;
                default: return false;
            }
        }
        /// <summary>
        /// With newdata null, the content comes from FileData, or from DataList joined in order
        /// when it is non-empty. In FileSystem mode nothing is written. Compressed content is
        /// written as a zip, unpacked into a directory at the use path, and the zip is
        /// deleted.
        /// </summary>
        bool Extract(byte[] newdata, bool ignoreDelete)
        {
            if (!ignoreDelete)
                if (DeleteAfterUse)
                    return true;
            byte[] data = newdata;
            if (newdata == null)
            {
                data = FileData;
                if (DataList != null)
                {
                    if (DataList.Count > 0)
                    {
                        byte[] emp = { };

                        foreach (byte[] fdl in DataList)
                        {
                            byte[] temp = new byte[emp.Length + fdl.Length];
                            emp.CopyTo(temp, 0);
                            fdl.CopyTo(temp, emp.Length);
                            emp = temp;
                        }
                        // The joined bytes replace FileData only when at least one chunk has
                        // bytes.
                        if (emp.Length > 0)
                            data = emp;

                    }
                }
            }
            switch (Test.DBSetup.DocSubsystemEnabled)
            {
                case Subsystems.File:
                    // The parent folder, StorageDir plus the test id, must exist before the
                    // FileStream below creates the file.
                    CreateDirectoryFor(GetUsePath(Test.DBSetup));
                    SourcePath = GetUsePath(Test.DBSetup);
                    break;
                case Subsystems.BLOB:
                    CreateDirectoryFor(GetUsePath(Test.DBSetup));
                    SourcePath = GetUsePath(Test.DBSetup);
                    break;
                case Subsystems.FileSystem:
                    SourcePath = GetSharedStoragePath(Test.DBSetup);
                    return true;
            }
            // Zipped content goes to a temporary file so the target path can become a directory;
            // FileMode.Create overwrites an existing file.
            string writePath = Compressed ? Managers.PathManager.TempPath + System.Guid.NewGuid().ToString() : SourcePath;
            FileStream stream = new FileStream(writePath, FileMode.Create);
            System.Diagnostics.Debug.WriteLine(SourcePath);
            stream.Write(data, 0, data.Length);
            stream.Close();
            if (Compressed)
            {
                // The zip is written to a temporary file, and any earlier extraction at the target
                // path is removed before the directory is created again.
                Managers.PathManager.DeleteFileOrDir(SourcePath);
                SourcePath = GetUsePath(Test.DBSetup);
                if (!Directory.Exists(SourcePath))
                    Directory.CreateDirectory(SourcePath);
                ZipFile.ExtractToDirectory(writePath, SourcePath);
                DeleteTempFile(writePath);
            }
            // OpenForEdit refuses unsplit documents until Extracted is set here.
            Saved = true;
            Extracted = true;
            return true;
        }

        /// <summary>
        /// For example "abc" passes, while "", "..", and "a/b" fail, since the directory separator
        /// is among the invalid file-name characters.
        /// </summary>
        static bool IsPlainFileName(string fileName)
        {
            return !string.IsNullOrEmpty(fileName)
                && fileName != "."
                && fileName != ".."
                && fileName.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }

        /// <summary>
        /// Creates the parent folder of path; an empty path, which GetUsePath gives for None
        /// storage, makes the FileInfo constructor throw.
        /// </summary>
        void CreateDirectoryFor(string path)
        {
            if (!Directory.Exists(new FileInfo(path).DirectoryName))
                Directory.CreateDirectory(new FileInfo(path).DirectoryName);
        }
        bool DirectoryExistsFor(string path)
        {
            if (!Directory.Exists(new FileInfo(path).DirectoryName))
                return false;
            return true;
        }

        /// <summary>
        /// The length counts a leading dot if one is given: "docx" passes, ".docx" (5) fails; null
        /// throws.
        /// </summary>
        public static bool IsValidExtension(string extension) {
            if (extension.Length > 4) //max extension is 4 mark
                return false;
            return true;
        }
        /// <summary>
        /// ignoreDelete true lets the edited bytes be written even for DeleteAfterUse documents.
        /// </summary>
        void HelpForm_FormClosed(object va, FormClosedEventArgs e) {
            if (helpForm != null)
                if (helpForm.DialogResult == DialogResult.OK)
                    Extract(helpForm.byteData, true);
        }

        /// <summary>
        /// Works only on extracted or split documents: it fixes SourcePath, reuses or creates the
        /// help form, loads the bytes for unlinked or Blob content, opens the document through the
        /// shell, and shows a modeless info window.
        /// </summary>
        bool OpenForEdit(bool noTemp = false) {
            if (!Extracted && !SplittedData)
                return false;
                switch (Test.DBSetup.DocSubsystemEnabled)
                {
                    case Subsystems.FileSystem:
                        SourcePath = GetSharedStoragePath(Test.DBSetup);
                        break;
                    case Subsystems.File:
                        SourcePath = GetUsePath(Test.DBSetup);
                        break;
                }
            if (noTemp)
            {
                CreateDirectoryFor(GetUsePath(Test.DBSetup));
                string oldName = SourcePath;
                string dir = new FileInfo(oldName).DirectoryName;
                string fn = dir + Path.DirectorySeparatorChar + System.Guid.NewGuid().ToString();
                // The file is renamed to a fresh GUID in the same folder, and the rest of the
                // method uses the new name.
                File.Move(oldName, fn);
                SourcePath = fn;
            }
            if (helpForm == null)
                CreateHelpForm();
            else
            {
                // A disposed form is rebuilt for files, while directory documents are only
                // reopened in the shell.
                if (helpForm.IsDisposed)
                {
                    if (!DirectoryDoc)
                        CreateHelpForm();
                    else
                        return OpenDirectory();
                }
                else
                {
                    helpForm.Show();
                    return true;
                }
            }
            switch (Test.DBSetup.DocSubsystemEnabled)
            {
                case Subsystems.File:
                case Subsystems.FileSystem:
                    switch (LinkDoc)
                    {
                        // Only unlinked documents are read; linked ones are opened in place.
                        case false:
                            FileStream stream = new FileStream(SourcePath, FileMode.Open, FileAccess.Read);
                            stream.Read(helpForm.byteData, 0, (int)stream.Length);
                            stream.Close();
                            break;
                    }
                    break;
                case Subsystems.BLOB:
                    switch (StorageMethod)
                    {
                        case DatabaseBlobsStorageMethods.Blob:
                            // With Blob storage the bytes come from FileData rather than from
                            // disk.
                            helpForm.byteData = FileData;

                            break;
                        case DatabaseBlobsStorageMethods.File:
                            FileStream stream = new FileStream(SourcePath, FileMode.Open);
                            stream.Read(helpForm.byteData, 0, (int)stream.Length);
                            stream.Close();
                            break;
                    }
                    break;
            }
            string f;
            switch (DirectoryDoc)
            {
                case false:
                    var hfsPath = SourcePath;
                    System.Diagnostics.Process.Start(hfsPath);
                    f = hfsPath;
                    helpForm.Controls.Add(new Panel()
                    {
                        Name = "txt_info",
                        Text = "The document with the name: " + Name + "" +
                        " and with the original document name: " + SourceName + "" +
                        " was opened by an external program in the path: " + SourcePath + "" +
                        " Waiting for the change of the file.",
                        Dock = DockStyle.Bottom
                    });
                    helpForm.HelpText = "The document with the name: " + Name + "" +
                        " and with the original document name: " + SourceName + "" +
                        " was opened by an external program in the path: " + System.Environment.NewLine + SourcePath + "" + System.Environment.NewLine + "" +
                        " Waiting for the change of the file.";
                    break;
                default:
                    f = SourcePath;
                    System.Diagnostics.Process.Start(SourcePath);
                    // OtherInfo gets the path followed by a resource chosen by whether the source
                    // was a temporary zip.
                    f += (DeleteAfterUse ? Resource.doc_zip : Resource.doc_explorer);
                    helpForm.Controls.Add(new Panel()
                    {
                        Name = "txt_info",
                        Text = "The document with the name: " + Name + "" +
                            " and with the original document name: " + SourceName + "" +
                            " was opened by the system (explorer) in the path: " + SourcePath + "" +
                            " Waiting for the change of the file.",
                        Dock = DockStyle.Bottom
                    });
                    helpForm.HelpText = "The document with the name: " + Name + "" +
                            " and with the original document name: " + SourceName + "" +
                            " was opened by the system (explorer) in the path: " + System.Environment.NewLine + SourcePath + "" + System.Environment.NewLine + "" +
                            " Waiting for the change of the file.";
                    break;
            }
            helpForm.Text = Name + " - " + Test.DisplayName + " (" + SourceName + ")";
            // The closed handler is attached to each newly configured form, so closing with OK
            // writes its bytes back through Extract.
            helpForm.FormClosed += new FormClosedEventHandler(HelpForm_FormClosed);
            helpForm.CheckChanges = false;
            helpForm.Width = 500;
            helpForm.Height = 200;
            helpForm.KindImage = KindImage;
            helpForm.OtherInfo = f;
            helpForm.ModifyPushed = true;
            helpForm.Modeless = true;
            helpForm.Show();
            return true;
        }

        bool CreateHelpForm()
        {
            helpForm = new HelpForm();
            return true;
        }

        bool OpenDirectory()
        {
            System.Diagnostics.Process.Start(SourcePath);
            return true;
        }
                
        /// <summary>
        /// Only None gives false; unknown values fall to the default branch and count as valid.
        /// </summary>
        bool Check()
        {
            switch (StorageMethod)
            {
                default:
                case DatabaseBlobsStorageMethods.Blob: return true;
                case DatabaseBlobsStorageMethods.File: return true;
                case DatabaseBlobsStorageMethods.None: return false;
            }
        }

        /// <summary>
        /// Failures are swallowed, because a leftover temporary file must not stop the caller.
        /// </summary>
        void DeleteTempFile(string path)
        {
            try
            {
                if (File.Exists(path)) File.Delete(path);
            }
            catch { }
        }
    }
}

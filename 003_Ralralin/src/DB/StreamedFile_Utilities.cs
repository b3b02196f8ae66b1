using System.IO;
using System.Linq;

namespace Ralralin.DB
{
    /// <summary>
    /// Writes the blobs of a document record out as files, or as file rows of the database.
    /// </summary>
    public static class StreamedFile_Utilities
    {
        /// <summary>Writes the blob to the file, creating its folder.</summary>
        public static void StoreBlobToStreamedFile(EFcBioModel dbContext, byte[] blob, string filePath, int docRecordId)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(filePath)));
            File.WriteAllBytes(filePath, blob);
        }

        /// <summary>
        /// Adds a file row for each part of the record whose file bytes are kept in its row.
        /// </summary>
        public static void StoreAllBlobsOf(EFcBioModel dbContext, DocRecord docRecord)
        {
            foreach (DocData data in docRecord.DocDataSet?.Where(d => d.FileStorage != null && d.FileStorageMethod.IsEntityStored()) ?? Enumerable.Empty<DocData>())
            {
                dbContext.AnotherBinFile.Add(new AnotherBinFile
                {
                    DocRecordId = docRecord.DocRecordId,
                    TestId = docRecord.TestId,
                    FileName = data.DirFile,
                    StreamedFileStorageMethod = data.FileStorageMethod,
                    StreamedFileStorage = data.FileStorage,
                    ByteCount = data.FileStorage.Length,
                    FileDescription = data.DocFormat
                });
            }
        }
    }
}

using System.IO;
using SharpCompress.Archives;
using SharpCompress.Common;

namespace GeneralLib.FileUtil
{
    /// <summary>
    /// Unpacks the installer's archives (.7z, .zip, ...) through SharpCompress.
    /// </summary>
    public class CompressUtil
    {
        /// <summary>
        /// Extracts every file of the archive into destDir, keeping the archive's folders and overwriting files.
        /// </summary>
        public static void ExtractZip(string archivePath, string destDir)
        {
            Directory.CreateDirectory(destDir);
            using (IArchive archive = ArchiveFactory.Open(archivePath))
            {
                foreach (IArchiveEntry entry in archive.Entries)
                {
                    if (!entry.IsDirectory)
                    {
                        entry.WriteToDirectory(destDir, new ExtractionOptions { ExtractFullPath = true, Overwrite = true });
                    }
                }
            }
        }
    }
}

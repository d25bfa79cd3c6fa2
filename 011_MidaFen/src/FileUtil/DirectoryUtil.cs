/*
 * Copies a directory tree, and collects files matching several wildcard patterns. CopyDirectory
 * copies a folder's files, then recurses into each subfolder when asked. GetFiles runs one search
 * per pattern and joins the results.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Security.Permissions;
using System.Security;
using System.Xml.Serialization;

namespace GeneralLib.FileUtil
{
    public class DirectoryUtil
    {
        public static void CopyDirectory(string sourceDirName, string destDirName, bool copySubDirs)
        {
            DirectoryInfo dir = new DirectoryInfo(sourceDirName);
            if (!dir.Exists)
            {
                throw new DirectoryNotFoundException(string.Concat("Source directory does not exist or could not be found: ", sourceDirName));
            }
            // Subfolders are listed before the destination is created, so a new destination nested
            // inside the source is not itself copied.
            DirectoryInfo[] dirs = dir.GetDirectories();
            if (!Directory.Exists(destDirName))
            {
                Directory.CreateDirectory(destDirName);
            }
            FileInfo[] files = dir.GetFiles();
            FileInfo[] array = files;
            for (int i = 0; i < array.Length; i++)
            {
                FileInfo file = array[i];
                string temppath = Path.Combine(destDirName, file.Name);
                // Overwrite is off, so an existing file at the target path makes CopyTo throw and
                // stops the copy partway.
                file.CopyTo(temppath, false);
            }
            if (!copySubDirs)
            {
                return;
            }
            DirectoryInfo[] array2 = dirs;
            foreach (DirectoryInfo subdir in array2)
            {
                string temppath2 = Path.Combine(destDirName, subdir.Name);
                CopyDirectory(subdir.FullName, temppath2, copySubDirs);
            }
        }

        /// <summary>
        /// Filters are split on '|', so "*.txt|*.csv" gives two searches whose results are joined
        /// in filter order. A file matching both patterns appears twice.
        /// </summary>
        public static string[] GetFiles(string sourceFolder, string filters, SearchOption searchOption)
        {
            return (from f in filters.Split('|')
                    from ff in Directory.GetFiles(sourceFolder, f, searchOption)
                    select ff).ToArray();
        }
    }
}

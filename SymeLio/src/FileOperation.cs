using System;
using Android.App;
using Android.Content;
using System.IO;

namespace SymeLio
{
    public class FileOperation
    {
        public static string BackupPath = Android.OS.Environment.ExternalStorageDirectory.AbsolutePath + "/symelio/backup/";
        public static string viewedDramaFileName = "viewed_drama.txt";

        public static string SaveViewedDrama(string content, string path = "")
        {
            if (path != "")
            {
                // A non-empty path permanently replaces the shared BackupPath with path plus
                // "backup", so every later read and existence check uses the new folder.
                BackupPath = System.IO.Path.Combine(path, "backup");
            }
            // To ensure there is no runntime failure, on first time setup create the directory or if the described directory is removed.
            try { if (!Directory.Exists(BackupPath)) { Directory.CreateDirectory(BackupPath); } }
            catch (Exception e) { return "E"; }
            // The result is "S" on success and "E" when creating the folder or writing fails.
            return StoreFile(content);
        }

        /// <summary>
        /// The stored text has no newlines, because WriteLine adds one when saving. An empty result
        /// means no backup file exists.
        /// </summary>
        public static string GetBackupViewedDrama()
        {
            // First get the stored data from the corresponding file
            if (IsViewedDramaBackupExist()) { return ReadFile(Path.Combine(BackupPath, viewedDramaFileName)).Replace("\n", ""); }
            return "";
        }
        public static bool IsViewedDramaBackupExist()
        {
            return File.Exists(Path.Combine(BackupPath, viewedDramaFileName));
        }

        public static string GetViewedDramaLastBackupTime()
        {
            // If no backup file exists, GetLastWriteTime returns a fixed placeholder time rather
            // than throwing, so check IsViewedDramaBackupExist first.
            return GetFileLastUpdatedTime(Path.Combine(BackupPath, viewedDramaFileName)).ToString("MM/dd/yyyy HH:mm");
        }
        // Only handle the common file store operations.
        public static string StoreFile(string content)
        {

            string fullPath = Path.Combine(BackupPath, viewedDramaFileName);

            // Save the content and return 
            try { using (StreamWriter sw = new StreamWriter(fullPath, false)) { sw.WriteLine(content); } }
            catch (Exception e) { return "E"; }

            return "S";
        }

        /// <summary>
        /// This throws if the file is missing; callers check that it exists first.
        /// </summary>
        public static string ReadFile(string fileName)
        {
            // Read file as described in these steps:
            // https://docs.microsoft.com/en-us/xamarin/code-sharing/file-system/
            string fileContent = "";
            using (StreamReader sr = new StreamReader(fileName)) { fileContent = sr.ReadToEnd(); }

            return fileContent;
        }

        public static DateTime GetFileLastUpdatedTime(string file)
        {
            return File.GetLastWriteTime(file);
        }
    }
}

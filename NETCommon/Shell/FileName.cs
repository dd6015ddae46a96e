using System;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace NETCommon.Shell
{
    /// <summary>
    /// File and folder helpers. The Safe* members never throw: they report failure by their
    /// result (false), so callers can go on with the next step.
    /// </summary>
    public static class FileName
    {
        /// <summary>Characters Windows does not allow in a file name.</summary>
        static readonly char[] notAllowedInName = new char[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|' };

        /// <summary>Characters Windows does not allow in a path (separators and ':' are kept).</summary>
        static readonly char[] notAllowedInPath = new char[] { '*', '?', '"', '<', '>', '|' };

        static string Normalize(string path)
        {
            string full = Path.GetFullPath(path.Trim());
            return full.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
        }

        /// <summary>True when both paths name the same file or folder (case and trailing separator ignored).</summary>
        public static bool IsPathEqual(string path1, string path2)
        {
            if (string.IsNullOrEmpty(path1) || string.IsNullOrEmpty(path2))
                return string.IsNullOrEmpty(path1) && string.IsNullOrEmpty(path2);
            try
            {
                return string.Equals(Normalize(path1), Normalize(path2), StringComparison.OrdinalIgnoreCase);
            }
            catch
            {
                return string.Equals(path1.Trim(), path2.Trim(), StringComparison.OrdinalIgnoreCase);
            }
        }

        /// <summary>Creates the folder with all its parents; true when it exists afterwards.</summary>
        public static bool SafeCreateFolder(string folder)
        {
            try
            {
                if (string.IsNullOrEmpty(folder))
                    return false;
                if (!Directory.Exists(folder))
                    Directory.CreateDirectory(folder);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static bool SafeFileExists(string filePath)
        {
            try
            {
                return !string.IsNullOrEmpty(filePath) && File.Exists(filePath);
            }
            catch
            {
                return false;
            }
        }

        public static bool SafeFolderExists(string folder)
        {
            try
            {
                return !string.IsNullOrEmpty(folder) && Directory.Exists(folder);
            }
            catch
            {
                return false;
            }
        }

        static void CreateParent(string filePath)
        {
            string dir = Path.GetDirectoryName(filePath);
            if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
                Directory.CreateDirectory(dir);
        }

        /// <summary>Copies without overwriting an existing destination.</summary>
        public static bool SafeCopyFile(string source, string destination)
        {
            return SafeCopyFile(source, destination, false);
        }

        /// <summary>Copies the file, creating the destination folder when needed.</summary>
        public static bool SafeCopyFile(string source, string destination, bool overwrite)
        {
            try
            {
                CreateParent(destination);
                File.Copy(source, destination, overwrite);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Moves the file, creating the destination folder when needed; an existing destination
        /// file is replaced (callers that must keep it ask GetUniquePath first).
        /// </summary>
        public static bool SafeMoveFile(string source, string destination)
        {
            try
            {
                CreateParent(destination);
                if (File.Exists(destination) && File.Exists(source) && !IsPathEqual(source, destination))
                {
                    File.SetAttributes(destination, FileAttributes.Normal);
                    File.Delete(destination);
                }
                File.Move(source, destination);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>Renames the file to the new full path.</summary>
        public static bool SafeRenameFile(string filePath, string newFilePath)
        {
            return SafeMoveFile(filePath, newFilePath);
        }

        /// <summary>Deletes the file (read-only too); true when it is gone afterwards.</summary>
        public static bool SafeDeleteFile(string filePath)
        {
            try
            {
                if (string.IsNullOrEmpty(filePath))
                    return false;
                if (File.Exists(filePath))
                {
                    File.SetAttributes(filePath, FileAttributes.Normal);
                    File.Delete(filePath);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>Deletes every file given; true when all are gone.</summary>
        public static bool SafeDeleteFiles(string[] files)
        {
            bool ok = true;
            if (files == null)
                return true;
            foreach (string f in files)
            {
                if (!SafeDeleteFile(f))
                    ok = false;
            }
            return ok;
        }

        /// <summary>Deletes the folder; without recursive only an empty folder goes.</summary>
        public static bool SafeDeleteFolder(string folder, bool recursive)
        {
            try
            {
                if (string.IsNullOrEmpty(folder))
                    return false;
                if (Directory.Exists(folder))
                    Directory.Delete(folder, recursive);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>Deletes the folder's files and subfolders and keeps the folder itself.</summary>
        public static bool SafeClearFolder(string folder)
        {
            bool ok = true;
            try
            {
                if (!Directory.Exists(folder))
                    return false;
                foreach (string f in Directory.GetFiles(folder))
                {
                    if (!SafeDeleteFile(f))
                        ok = false;
                }
                foreach (string d in Directory.GetDirectories(folder))
                {
                    if (!SafeDeleteFolder(d, true))
                        ok = false;
                }
            }
            catch
            {
                return false;
            }
            return ok;
        }

        /// <summary>Opens the file with the program the system associates with it.</summary>
        public static bool SafeLaunchFile(string filePath)
        {
            try
            {
                ProcessStartInfo psi = new ProcessStartInfo(filePath);
                psi.UseShellExecute = true;
                Process.Start(psi);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>The file's name placed into another folder, e.g. ("C:\a\x.pdf", "D:\b") gives "D:\b\x.pdf".</summary>
        public static string ChangeFolderOfFile(string filePath, string newFolder)
        {
            return Path.Combine(newFolder, Path.GetFileName(filePath));
        }

        /// <summary>
        /// Moves the file's path from one root folder to another, keeping its path relative to
        /// the old root: ("C:\in\sub\x.pdf", "C:\in", "D:\arch") gives "D:\arch\sub\x.pdf". A file
        /// outside the old root keeps only its name.
        /// </summary>
        public static string ChangeFolderOfFile(string filePath, string oldFolder, string newFolder)
        {
            string fileFolder = Path.GetDirectoryName(filePath) ?? "";
            if (!string.IsNullOrEmpty(oldFolder))
            {
                string root = oldFolder.TrimEnd('\\', '/');
                if (IsPathEqual(fileFolder, root))
                    return ChangeFolderOfFile(filePath, newFolder);
                if (fileFolder.Length > root.Length
                    && fileFolder.StartsWith(root, StringComparison.OrdinalIgnoreCase)
                    && (fileFolder[root.Length] == '\\' || fileFolder[root.Length] == '/'))
                {
                    string relative = fileFolder.Substring(root.Length + 1);
                    return Path.Combine(Path.Combine(newFolder, relative), Path.GetFileName(filePath));
                }
            }
            return ChangeFolderOfFile(filePath, newFolder);
        }

        /// <summary>
        /// A path that names no existing file or folder: the path itself when free, else
        /// "name (1).ext", "name (2).ext", ... up to maxTries; past that a unique suffix is used.
        /// </summary>
        public static string GetUniquePath(string path, int maxTries)
        {
            if (!File.Exists(path) && !Directory.Exists(path))
                return path;
            string folder = Path.GetDirectoryName(path) ?? "";
            string name = Path.GetFileNameWithoutExtension(path);
            string ext = Path.GetExtension(path);
            for (int i = 1; i <= maxTries; i++)
            {
                string candidate = Path.Combine(folder, string.Format("{0} ({1}){2}", name, i, ext));
                if (!File.Exists(candidate) && !Directory.Exists(candidate))
                    return candidate;
            }
            return Path.Combine(folder, string.Format("{0} ({1}){2}", name, Guid.NewGuid().ToString("N"), ext));
        }

        public static string GetUniquePath(string path)
        {
            return GetUniquePath(path, 1000);
        }

        /// <summary>
        /// A new file path with the given extension in the system temp folder; the file itself is
        /// not created.
        /// </summary>
        public static string GetTempFile(string extension)
        {
            string ext = (extension ?? "").TrimStart('.');
            string name = "tmp" + Guid.NewGuid().ToString("N");
            if (ext.Length > 0)
                name += "." + ext;
            return Path.Combine(Path.GetTempPath(), name);
        }

        /// <summary>
        /// Replaces characters that Windows does not allow with the replacement. With fileName
        /// the text is one file name (separators and ':' are replaced too); without it the text is
        /// a path and keeps its separators. Control characters are always replaced.
        /// </summary>
        public static string ReplaceNotAllowed(string text, string replacement, bool fileName)
        {
            if (string.IsNullOrEmpty(text))
                return text;
            char[] notAllowed = fileName ? notAllowedInName : notAllowedInPath;
            StringBuilder sb = new StringBuilder(text.Length);
            foreach (char c in text)
            {
                if (c < 32 || Array.IndexOf(notAllowed, c) >= 0)
                    sb.Append(replacement);
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }
    }
}

// Stand-in for ZipStorer, the small zip class the code uses as System.IO.Compression.ZipStorer
// (022 MivoVik: Create, EncodeUTF8, AddFile; 024 PDFmdx: Open, ReadCentralDir, ExtractFile).
// Only those members, written over System.IO.Compression.ZipArchive. Comments (archive and entry)
// are accepted but not written: .NET Framework's ZipArchive has no place for them.
using System.Collections.Generic;
using System.Text;

namespace System.IO.Compression
{
    public class ZipStorer : IDisposable
    {
        /// <summary>Compression method of an added file.</summary>
        public enum Compression : ushort
        {
            Store = 0,
            Deflate = 8
        }

        /// <summary>One file of the archive, as ReadCentralDir lists it.</summary>
        public class ZipFileEntry
        {
            public Compression Method;
            public string FilenameInZip;
            public long FileSize;
            public long CompressedSize;
            public DateTime ModifyTime;
            public string Comment;
            internal ZipArchiveEntry Entry;

            public override string ToString()
            {
                return FilenameInZip;
            }
        }

        /// <summary>File names written as UTF-8 (else the default code page); set before the first AddFile.</summary>
        public bool EncodeUTF8 = false;

        private Stream zipStream;
        private ZipArchive archive;
        private FileAccess access;

        private ZipStorer()
        {
        }

        /// <summary>Starts a new archive written into the stream; the stream is closed with the archive.</summary>
        public static ZipStorer Create(Stream stream, string comment)
        {
            ZipStorer zip = new ZipStorer();
            zip.zipStream = stream;
            zip.access = FileAccess.Write;
            return zip;
        }

        /// <summary>Opens an existing archive file.</summary>
        public static ZipStorer Open(string filename, FileAccess access)
        {
            ZipStorer zip = new ZipStorer();
            zip.access = access;
            zip.zipStream = new FileStream(filename, FileMode.Open, access == FileAccess.Read ? FileAccess.Read : FileAccess.ReadWrite,
                access == FileAccess.Read ? FileShare.Read : FileShare.None);
            zip.archive = new ZipArchive(zip.zipStream, access == FileAccess.Read ? ZipArchiveMode.Read : ZipArchiveMode.Update, true);
            return zip;
        }

        private ZipArchive Writer()
        {
            if (access == FileAccess.Read)
                throw new InvalidOperationException("Writing is not allowed");
            if (archive == null)
                archive = new ZipArchive(zipStream, ZipArchiveMode.Create, true, EncodeUTF8 ? Encoding.UTF8 : null);
            return archive;
        }

        /// <summary>Adds the file at pathname under the name filenameInZip.</summary>
        public void AddFile(Compression method, string pathname, string filenameInZip, string comment)
        {
            ZipArchiveEntry entry = Writer().CreateEntry(filenameInZip.Replace('\\', '/'),
                method == Compression.Store ? CompressionLevel.NoCompression : CompressionLevel.Optimal);
            entry.LastWriteTime = File.GetLastWriteTime(pathname);
            using (Stream source = File.OpenRead(pathname))
            using (Stream target = entry.Open())
            {
                source.CopyTo(target);
            }
        }

        /// <summary>Lists the files of an opened archive.</summary>
        public List<ZipFileEntry> ReadCentralDir()
        {
            if (archive == null)
                throw new InvalidOperationException("Central directory currently does not exist");
            List<ZipFileEntry> result = new List<ZipFileEntry>();
            foreach (ZipArchiveEntry e in archive.Entries)
            {
                ZipFileEntry zfe = new ZipFileEntry();
                zfe.Entry = e;
                zfe.FilenameInZip = e.FullName;
                zfe.FileSize = e.Length;
                zfe.CompressedSize = e.CompressedLength;
                zfe.ModifyTime = e.LastWriteTime.DateTime;
                zfe.Method = e.Length == e.CompressedLength ? Compression.Store : Compression.Deflate;
                zfe.Comment = "";
                result.Add(zfe);
            }
            return result;
        }

        /// <summary>Writes the entry's content to the file (its folder is created); false for a folder entry.</summary>
        public bool ExtractFile(ZipFileEntry zfe, string filename)
        {
            string folder = Path.GetDirectoryName(filename);
            if (!string.IsNullOrEmpty(folder))
                Directory.CreateDirectory(folder);
            if (zfe.FilenameInZip.EndsWith("/"))
                return false;
            using (Stream source = zfe.Entry.Open())
            using (Stream target = new FileStream(filename, FileMode.Create, FileAccess.Write))
            {
                source.CopyTo(target);
            }
            File.SetLastWriteTime(filename, zfe.ModifyTime);
            return true;
        }

        /// <summary>Finishes the archive and closes its stream.</summary>
        public void Close()
        {
            if (access != FileAccess.Read && archive == null && zipStream != null)
                Writer();
            if (archive != null)
            {
                archive.Dispose();
                archive = null;
            }
            if (zipStream != null)
            {
                zipStream.Close();
                zipStream = null;
            }
        }

        public void Dispose()
        {
            Close();
        }
    }
}

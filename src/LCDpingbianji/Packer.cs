using System;
using System.IO;
using System.IO.Compression;

namespace LCDpingbianji
{
    /// <summary>
    /// Reads and writes a project .dat: a zip of the folder that Save builds (configured.xml,
    /// yulan.png, the background file, one folder per button and per clock). The entries hold
    /// the paths below that folder, without the folder's own name, with '/' between the parts, so
    /// the same file is written on Windows and under Mono.
    /// </summary>
    public static class Packer
    {
        /// <summary>
        /// Writes the contents of folderFullPath to datPath, replacing any file already there.
        /// Every folder gets its own entry, so empty folders come back on Unpack too.
        /// </summary>
        public static void Pack(string datPath, string folderFullPath)
        {
            using (FileStream fs = new FileStream(datPath, FileMode.Create))
            using (ZipArchive zip = new ZipArchive(fs, ZipArchiveMode.Create))
            {
                foreach (string dir in Directory.GetDirectories(folderFullPath, "*", SearchOption.AllDirectories))
                {
                    zip.CreateEntry(entryname(folderFullPath, dir) + "/");
                }
                foreach (string file in Directory.GetFiles(folderFullPath, "*", SearchOption.AllDirectories))
                {
                    zip.CreateEntryFromFile(file, entryname(folderFullPath, file));
                }
            }
        }

        /// <summary>
        /// Extracts datPath into the folder named folderNameBesideTheDat in the .dat's own folder,
        /// e.g. "a" for "C:\p\a.dat" gives "C:\p\a". The caller has just created that folder
        /// empty.
        /// </summary>
        public static void Unpack(string datPath, string folderNameBesideTheDat)
        {
            ZipFile.ExtractToDirectory(datPath, Path.Combine(Path.GetDirectoryName(datPath), folderNameBesideTheDat));
        }

        /// <summary>
        /// The preview yulan.png from inside datPath, in a stream positioned at its start, or null
        /// when the file is not a project: not a zip, or a zip without yulan.png.
        /// </summary>
        public static MemoryStream Unpackyulan(string datPath)
        {
            try
            {
                using (ZipArchive zip = ZipFile.OpenRead(datPath))
                {
                    ZipArchiveEntry entry = zip.GetEntry("yulan.png");
                    if (entry == null) return null;
                    MemoryStream ms = new MemoryStream();
                    using (Stream s = entry.Open())
                    {
                        s.CopyTo(ms);
                    }
                    ms.Position = 0;
                    return ms;
                }
            }
            catch (InvalidDataException)
            {
                return null;
            }
        }

        /// <summary>
        /// The path of file below folder, with '/' between its parts. Directory listings give the
        /// folder back as it was passed, followed by '\' on Windows or '/' under Mono.
        /// </summary>
        private static string entryname(string folder, string path)
        {
            return path.Substring(folder.Length).TrimStart('\\', '/').Replace('\\', '/');
        }
    }
}

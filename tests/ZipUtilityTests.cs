using System.Collections.Generic;
using System.IO;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using web.User;
using Xunit;

namespace Tests
{
    public class ZipUtilityTests
    {
        // User/manageSignUpTable packs a sign-up table's uploaded files with ZipUtility
        [Fact]
        public void ZipFilePacksTheFolderAndItsSubfolders()
        {
            string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            string files = Path.Combine(root, "files");
            // Keeps a trailing separator because the archive path below is built as backup + name.
            string backup = Path.Combine(root, "Backup") + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(Path.Combine(files, "sub"));
            Directory.CreateDirectory(backup);
            // Non-ASCII text checks that the bytes survive the round trip as UTF-8.
            File.WriteAllText(Path.Combine(files, "a.txt"), "报名表 a");
            File.WriteAllText(Path.Combine(files, "sub", "b.txt"), "b");
            // The working directory is shared by every test in the process, so it is put back even
            // if ZipFile throws.
            string cwd = Directory.GetCurrentDirectory();
            string name;
            try
            {
                name = new ZipUtility(files, "pack", backup).ZipFile();
            }
            finally
            {
                Directory.SetCurrentDirectory(cwd);
            }

            Assert.Equal("pack.zip", name);
            Dictionary<string, string> read = new Dictionary<string, string>();
            using (ZipInputStream s = new ZipInputStream(File.OpenRead(backup + name)))
            {
                ZipEntry e;
                while ((e = s.GetNextEntry()) != null)
                {
                    MemoryStream m = new MemoryStream();
                    byte[] buffer = new byte[2048];
                    int n;
                    while ((n = s.Read(buffer, 0, buffer.Length)) > 0)
                        m.Write(buffer, 0, n);
                    // Entries are keyed by bare file name, so sub/b.txt counts whatever folder
                    // prefix the entry carries.
                    read[Path.GetFileName(e.Name)] = Encoding.UTF8.GetString(m.ToArray());
                }
            }
            Assert.Equal(2, read.Count);
            Assert.Equal("报名表 a", read["a.txt"]);
            Assert.Equal("b", read["b.txt"]);
            Directory.Delete(root, true);
        }
    }
}

/*
 * Checks archives and two persisted configurations against real files in fresh temporary folders.
 * One test packs a ROM archive from written files, then reopens it and extracts entries. Another
 * checks that a missing file or a non-archive file is refused with a RomException. Two tests save
 * a configuration and resume it into a new instance, then compare fields and the hash from
 * GetHash.
 */
using System;
using System.IO;
using System.Linq;
using Melmedex.Rom.Interop.Api;
using Melmedex.Rom.Interop.Configuration;
using Melmedex.Rom.Interop.Exceptions;
using Melmedex.Rom.Interop.Project;
using Xunit;

namespace Melmedex.Rom.Interop.Tests
{
    public class ArchiveTests
    {
        private static string NewFolder()
        {
            // A GUID name gives each call its own folder, so tests never share files.
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        private static string WriteFile(string folder, string name)
        {
            string file = Path.Combine(folder, name);
            // The newline and NUL character make the byte-for-byte comparisons also cover non-text
            // content.
            File.WriteAllText(file, "content of " + name + "\n\0 binary too");
            return file;
        }

        [Fact]
        public void ArchiveIsPackedAndUnpacked()
        {
            string folder = NewFolder();
            string path = Path.Combine(folder, "beam.romarchive");
            // The array positions matter: files[i] below is the file written for names[i].
            string[] names = { "beam.romproject", "beam.rommesh", "a.solver", "b.dat", "licence.lic", "view.png", "Rom.Api.dll", "libRom.Api.so" };
            string[] files = names.Select(n => WriteFile(folder, n)).ToArray();
            using (var archive = new Archive())
            {
                archive.Open(path);
                archive.AddRomFiles(files[0], files[1]);
                archive.AddSolverFile(files[2]);
                archive.AddSolverFile(files[3]);
                archive.AddLicenseFile(files[4]);
                archive.AddDefaultView(files[5]);
                archive.AddRomApiFiles(files[6], files[7]);
                // The archive is closed before the using block ends, so the file exists on disk
                // before it is reopened.
                archive.Close();
            }
            Assert.True(File.Exists(path));

            using var opened = new Archive();
            opened.Open(path);
            // FileExtension keeps the leading dot.
            Assert.Equal(("beam.romproject", ".romproject"), (opened.ProjectFile.FileName, opened.ProjectFile.FileExtension));
            Assert.Equal(new[] { "beam.rommesh", "licence.lic", "view.png" }, new[] { opened.MeshFile, opened.LicenseFile, opened.DefaultView }.Select(e => e.FileName));
            // Solver files come back in the order they were added.
            Assert.Equal(new[] { "a.solver", "b.dat" }, opened.SolverFiles.Select(e => e.FileName));

            string target = NewFolder();
            string extracted = opened.MeshFile.Extract(target);
            Assert.Equal(Path.Combine(target, "beam.rommesh"), extracted);
            Assert.Equal(File.ReadAllBytes(files[1]), File.ReadAllBytes(extracted));
            // With a second name, the entry is written under that name in the target folder.
            string renamed = opened.SolverFiles[1].Extract(target, "renamed.dat");
            Assert.Equal(File.ReadAllBytes(files[3]), File.ReadAllBytes(renamed));
            // Extract with no folder writes into a temporary directory; the test expects Close to
            // delete it.
            string temporary = Path.GetDirectoryName(opened.LicenseFile.Extract());
            Assert.True(Directory.Exists(temporary));
            opened.Close();
            Assert.False(Directory.Exists(temporary));
        }

        [Fact]
        public void ArchiveRefusesMissingFilesAndForeignFiles()
        {
            string folder = NewFolder();
            using var archive = new Archive();
            archive.Open(Path.Combine(folder, "new.romarchive"));
            // After the refused add, the archive still has no license, no default view and no
            // solver files.
            Assert.Throws<RomException>(() => archive.AddLicenseFile(Path.Combine(folder, "missing.lic")));
            Assert.Null(archive.LicenseFile);
            Assert.Null(archive.DefaultView);
            Assert.Empty(archive.SolverFiles);

            using var foreign = new Archive();
            // Opening a plain text file fails with a message naming it as not a ROM archive.
            Assert.Contains("not a ROM archive", Assert.Throws<RomException>(() => foreign.Open(WriteFile(folder, "plain.txt"))).Message);
        }

        [Fact]
        public void ProjectBuildConfigurationIsSavedAndResumed()
        {
            string project = SampleProject.Write();
            string file = Path.Combine(Path.GetDirectoryName(project), "build.cfg");
            using var loaded = (Project.Project)ProjectFactory.LoadProject(project);
            // The build configuration holds the project path and the loaded project's
            // configuration; a nested RomBldCfg is expected to exist.
            using var cfg = new ProjectBldCfg { ProjectFilePath = project, ProjectCfg = loaded.Configuration };
            Assert.NotNull(cfg.RomBldCfg);
            cfg.Save(file);

            using var resumed = new ProjectBldCfg();
            resumed.Resume(file);
            Assert.Equal(project, resumed.ProjectFilePath);
            // Equal hashes show that the resumed object matches the saved one.
            Assert.Equal(cfg.GetHash(), resumed.GetHash());
            using var empty = new ProjectBldCfg();
            // Swapping in the project configuration of a fresh, empty build configuration must
            // change the hash, so the hash depends on that nested configuration.
            resumed.ProjectCfg = empty.ProjectCfg;
            Assert.NotEqual(cfg.GetHash(), resumed.GetHash());
        }

        [Fact]
        public void GenericResultsEvaluationConfigurationIsSavedAndResumed()
        {
            string file = Path.Combine(NewFolder(), "gof.cfg");
            // Only the three paths are set; they need not exist, because only the configuration is
            // saved.
            using var cfg = new GofEvaluationCfg { ProjectFilePath = "a.romproject", SnapshotCacheFilePath = "b.cache", GofFilePath = "c.gof" };
            cfg.Save(file);

            using var resumed = new GofEvaluationCfg();
            resumed.Resume(file);
            Assert.Equal(("a.romproject", "b.cache", "c.gof"), (resumed.ProjectFilePath, resumed.SnapshotCacheFilePath, resumed.GofFilePath));
            Assert.Equal(cfg.GetHash(), resumed.GetHash());
        }
    }
}

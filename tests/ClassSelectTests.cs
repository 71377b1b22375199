/*
 * Tests of how lesson data is stored and merged. ClassSelectManagerTests points XDG_CONFIG_HOME at
 * a TempFolder path before it creates the manager, so the manager's files land there. Afterwards
 * it restores the variable and deletes the shared data folder, but only if the test created it.
 * Sample builds a one-class LessonData with one fixed student and the given subjects, and
 * AssertSample checks that shape after a save, load, export or import. LessonDataTests checks the
 * XML reader's error results and how Add, AddDoNotOverwriteSameClassName, Clone and Update copy
 * classes and subjects.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using QualaTo.xSyncClassroom.Host.ClassSelect;
using QualaTo.xSyncClassroom.Host.ClassSelect.Data;
using QualaTo.xSyncClassroom.Host.ClassSelect.DataIO;
using Xunit;

namespace Tests
{
    public class ClassSelectManagerTests : IDisposable
    {
        private readonly TempFolder config = new TempFolder();
        /// <summary>
        /// Field initializers run before the constructor body changes the variable, so this holds
        /// the test run's own value for Dispose to put back.
        /// </summary>
        private readonly string previousConfig = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        private readonly ClassSelectManager manager;
        private readonly bool commonDirExisted;

        public ClassSelectManagerTests()
        {
            // Set before the manager is created; SaveThenLoad_ReturnsTheData checks that the
            // manager's data file path then starts with the TempFolder path.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config.Path);
            manager = new ClassSelectManager();
            // The shared data folder is tracked apart from the TempFolder, and Dispose deletes it
            // only when it did not exist before this test.
            commonDirExisted = Directory.Exists(manager.CommonDataDirPath);
        }

        public void Dispose()
        {
            if (!commonDirExisted && Directory.Exists(manager.CommonDataDirPath))
            {
                Directory.Delete(manager.CommonDataDirPath, true);
            }
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", previousConfig);
            config.Dispose();
        }

        /// <summary>
        /// Internal so that LessonDataTests can reuse it; every sample has one class with the same
        /// single student, plus one subject per argument, in the order given.
        /// </summary>
        internal static LessonData Sample(string className, params string[] subjects)
        {
            var data = new LessonData();
            var lessonClass = new LessonClassData { Name = className };
            lessonClass.Students.Add(new LessonStudentData { Name = "山田太郎", Kana = "やまだたろう", Sex = 1 });
            data.Classes.Add(lessonClass);
            foreach (string subject in subjects)
            {
                data.Subjects.Add(new LessonSubjectData { Name = subject });
            }
            return data;
        }

        private static void AssertSample(LessonData data, string className, params string[] subjects)
        {
            LessonClassData lessonClass = Assert.Single(data.Classes);
            Assert.Equal(className, lessonClass.Name);
            LessonStudentData student = Assert.Single(lessonClass.Students);
            // Comparing tuples checks all three student fields in one assertion and shows all of
            // them on failure.
            Assert.Equal(("山田太郎", "やまだたろう", 1), (student.Name, student.Kana, student.Sex));
            // Subjects must come back in the order given, not just as the same set.
            Assert.Equal(subjects, data.Subjects.Select(s => s.Name));
        }

        [Fact]
        public void SaveThenLoad_ReturnsTheData()
        {
            Assert.StartsWith(config.Path, manager.DataFilePath);
            Assert.Equal(ClassSelectResult.Success, manager.Save(Sample("1年1組", "国語", "算数")));

            LessonData loaded;
            Assert.Equal(ClassSelectResult.Success, manager.Load(out loaded));
            AssertSample(loaded, "1年1組", "国語", "算数");
        }

        [Fact]
        public void Load_WithoutAFile_IsFileNotFoundAndEmpty()
        {
            LessonData loaded;
            Assert.Equal(ClassSelectResult.FileNotFound, manager.Load(out loaded));
            Assert.Empty(loaded.Classes);
            Assert.Empty(loaded.Subjects);
        }

        [Fact]
        public void LoadCommon_MergesEverySharedFileAndSkipsBrokenOnes()
        {
            Assert.Equal(ClassSelectResult.Success, manager.CreateCommonDataDirectory());
            LessonData loaded;
            // An existing but empty shared folder gives FileNotFound, the same result as a missing
            // data file.
            Assert.Equal(ClassSelectResult.FileNotFound, manager.Load(true, out loaded));

            string dir = manager.CommonDataDirPath;
            manager.Export(Sample("1組", "国語"), Path.Combine(dir, "a.xcci"));
            manager.Export(Sample("1組", "国語", "理科"), Path.Combine(dir, "b.xml"));
            // Unclosed XML; the merge below still returns Success, so a broken shared file is
            // skipped rather than failing the whole load.
            File.WriteAllText(Path.Combine(dir, "broken.xml"), "<LessonData><Classes>");

            Assert.Equal(ClassSelectResult.Success, manager.Load(true, out loaded));
            // Files ending in .xcci and .xml are both read, and both same-named classes are kept,
            // each tagged with its source file; sorting by file name makes the check independent
            // of enumeration order.
            Assert.Equal(new[] { ("1組", "a.xcci"), ("1組", "b.xml") },
                loaded.Classes.Select(c => (c.Name, c.CommonFileName)).OrderBy(c => c.CommonFileName));
            // Subjects merge without repeats: 国語 is in both files but appears once, next to 理科
            // from b.xml.
            Assert.Equal(new[] { "国語", "理科" }, loaded.Subjects.Select(s => s.Name).OrderBy(s => s));
        }

        [Fact]
        public void ExportThenImport_RoundTrips()
        {
            string path = config.File("export.xcci");
            Assert.Equal(ClassSelectResult.Success, manager.Export(Sample("2年3組", "音楽"), path));

            LessonData imported;
            Assert.Equal(ClassSelectResult.Success, manager.Import(out imported, path));
            AssertSample(imported, "2年3組", "音楽");
        }
    }

    public class LessonDataTests
    {
        [Fact]
        public void XmlIO_BrokenXmlIsXmlError_AndNullIsError()
        {
            using (var dir = new TempFolder())
            {
                File.WriteAllText(dir.File("broken.xml"), "<LessonData><Classes>");
                var io = new LessonDataXmlIO { ClassDataFilePath = dir.File("broken.xml") };

                LessonData data;
                // A parse error gives XmlError and still hands back an empty LessonData rather
                // than null.
                Assert.Equal(ClassSelectResult.XmlError, io.Read(out data));
                Assert.Empty(data.Classes);
                // Writing null is reported as Error instead of throwing.
                Assert.Equal(ClassSelectResult.Error, io.Write(null));
            }
        }

        [Fact]
        public void Add_ReplacesSameNamedClass_AddDoNotOverwriteKeepsBoth_SubjectsNeverRepeat()
        {
            var replaced = ClassSelectManagerTests.Sample("1組", "国語");
            var added = ClassSelectManagerTests.Sample("1組", "国語", "算数");
            // Clearing the students marks the incoming class, so the next assertion can tell which
            // of the two same-named classes survived Add.
            added.Classes[0].Students.Clear();
            replaced.Add(added);
            // Add replaced the existing 1組 with the incoming, studentless one; the subjects gain
            // only 算数, as 国語 is already present.
            Assert.Empty(Assert.Single(replaced.Classes).Students);
            Assert.Equal(new[] { "国語", "算数" }, replaced.Subjects.Select(s => s.Name));

            var kept = ClassSelectManagerTests.Sample("1組", "国語");
            // Unlike Add, this keeps both 1組 classes side by side, while the subjects still merge
            // without repeats.
            kept.AddDoNotOverwriteSameClassName(added);
            Assert.Equal(2, kept.Classes.Count);
            Assert.Equal(new[] { "国語", "算数" }, kept.Subjects.Select(s => s.Name));
        }

        [Fact]
        public void CloneAndUpdate_ShareNoObjects()
        {
            var original = ClassSelectManagerTests.Sample("1組", "国語");
            LessonData clone = original.Clone();
            var updated = new LessonData();
            // Update runs on an empty LessonData, so every class, student and subject in it comes
            // from original.
            updated.Update(original);

            foreach (LessonData copy in new[] { clone, updated })
            {
                // Each level is compared by reference, so copying only the lists or only the items
                // would fail; the name check shows the values themselves were still copied.
                Assert.NotSame(original.Classes, copy.Classes);
                Assert.NotSame(original.Classes[0], copy.Classes[0]);
                Assert.NotSame(original.Classes[0].Students[0], copy.Classes[0].Students[0]);
                Assert.NotSame(original.Subjects[0], copy.Subjects[0]);
                Assert.Equal("1組", copy.Classes[0].Name);
            }
        }
    }
}

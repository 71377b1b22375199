/*
 * Tests for the shared language, settings, storage and trace helpers. LanguageTests sets static
 * switches and default-model factories on Language in its constructor, so each test starts with
 * Japanese on, English off and one-key default models. Dispose turns both switches off again.
 * Because this state is static, the assembly attribute that turns off parallel test runs keeps
 * tests from seeing each other's switches. SettingsAndStorageTests checks an XML round trip, file
 * name checks, the size and folder helpers, and the caller prefix that the trace helper writes.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using QualaTo.xSyncClassroom.Common.Utility;
using Xunit;

namespace Tests
{
    public class LanguageTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new class instance for every test, so each test gets its own folder,
        /// which Dispose removes.
        /// </summary>
        private readonly TempFolder dir = new TempFolder();

        public LanguageTests()
        {
            // The tests below expect Language to read these static switches and factories, so they
            // are set fresh for every test. Version "1" is the current version that the Update
            // test measures an older "0" file against.
            Language.UseJapanese = true;
            Language.UseEnglish = false;
            Language.FuncGetDefualtJP = () => Model("1", "日本語", "str_A", "あ");
            Language.FuncGetDefualtEN = () => Model("1", "English", "str_A", "A");
        }

        public void Dispose()
        {
            dir.Dispose();
            // Both switches are reset so that a later test using Language does not inherit
            // Japanese being enabled.
            Language.UseJapanese = Language.UseEnglish = false;
        }

        /// <summary>
        /// Builds a model with one resource set named "Common" that holds a single key/value item;
        /// the version string is what Update compares.
        /// </summary>
        private static LanguageModel Model(string version, string name, string key, string value)
        {
            var model = new LanguageModel { FileVersion = version, LanguageName = name };
            var set = new LanguageModelSet("Common");
            set.Resource.Add(new LanguageModelItem(key, value));
            model.Resources.Add(set);
            return model;
        }

        [Fact]
        public void InitializeDirectory_WritesOnlyEnabledLanguages()
        {
            // With English off, only ja-jp.xml is expected. en-us.xml should appear once
            // UseEnglish is turned on and a second call is made on the same folder.
            Assert.True(new Language().InitializeDirectory(dir.Path, false, false));

            Assert.True(File.Exists(dir.File("ja-jp.xml")));
            Assert.False(File.Exists(dir.File("en-us.xml")));

            Language.UseEnglish = true;
            new Language().InitializeDirectory(dir.Path, false, false);
            Assert.True(File.Exists(dir.File("en-us.xml")));
        }

        [Fact]
        public void LoadDirectory_PutsDefaultFirstAndSetsTempFileName()
        {
            var language = new Language();
            // The non-default file's name sorts before ja-jp.xml, so the expected order
            // (ja-jp.xml, then aa-other.xml) shows that the default file is placed first, not
            // sorted by name.
            language.Save(dir.File("aa-other.xml"), Model("1", "Other", "str_A", "o"));
            language.InitializeDirectory(dir.Path, false, false);

            var models = language.LoadDirectory(dir.Path, "*.xml");

            // TempFileName is expected to hold only the bare file name, not the full path under
            // dir.Path.
            Assert.Equal(new[] { "ja-jp.xml", "aa-other.xml" }, models.Select(m => m.TempFileName));
            Assert.Equal("日本語", models[0].LanguageName);
        }

        [Fact]
        public void Update_ReplacesOnlyAnOutdatedDefaultFile()
        {
            var language = new Language();
            string path = dir.File("ja-jp.xml");
            // An older version "0" file is written at the default path. Update is expected to
            // replace it with the version "1" default and write that to disk, which the reload
            // below checks.
            language.Save(path, Model("0", "古い", "str_A", "古"));

            LanguageModel updated = language.Update(path, language.Load(path));
            Assert.Equal("1", updated.FileVersion);
            Assert.Equal("日本語", language.Load(path).LanguageName);

            // A file already at version "1" is kept: Update hands back the same instance even
            // after its name was changed in memory, so a changed name alone does not cause a
            // rewrite.
            LanguageModel current = language.Load(path);
            current.LanguageName = "手直し";
            Assert.Same(current, language.Update(path, current));
        }

        [Fact]
        public void GetString_LastValueOfARepeatedKeyWins_AndMissingKeyIsNull()
        {
            LanguageModel model = Model("1", "日本語", "str_A", "first");
            var second = new LanguageModelSet("Second");
            second.Resource.Add(new LanguageModelItem("str_A", "last"));
            model.Resources.Add(second);

            // Lookups find nothing until InitializeDictionary runs, so GetString must follow that
            // call. str_A is in both sets, and the later set's value "last" is expected.
            Assert.Null(model.GetString("str_A"));
            model.InitializeDictionary();

            Assert.Equal("last", model.GetString("str_A"));
            Assert.Null(model.GetString("str_Missing"));
        }

        [Fact]
        public void IsJapanese_FollowsTheCurrentLanguage()
        {
            // IsJapanese is expected to be true for ja-jp.xml and for "JA-JP extra", so neither
            // case nor trailing text should matter; it is expected to be false for en-us.xml.
            LanguageHelper.ChangeLanguage("ja-jp.xml");
            Assert.True(LanguageHelper.IsJapanese);
            LanguageHelper.ChangeLanguage("JA-JP extra");
            Assert.True(LanguageHelper.IsJapanese);
            LanguageHelper.ChangeLanguage("en-us.xml");
            Assert.False(LanguageHelper.IsJapanese);
        }
    }

    public class SettingsAndStorageTests
    {
        [Fact]
        public void SettingsBase_SaveThenLoad_GivesTheModelBackInUtf8()
        {
            using (var dir = new TempFolder())
            {
                // The saved file must declare utf-8 in its XML declaration, and the Japanese name
                // must come back unchanged after loading.
                var settings = new SettingsBase<LanguageModel>();
                string path = dir.File("s.xml");
                settings.Save(path, new LanguageModel { FileVersion = "3", LanguageName = "日本語" });

                Assert.Contains("encoding=\"utf-8\"", File.ReadAllText(path));
                LanguageModel loaded = settings.Load(path);
                Assert.Equal("3", loaded.FileVersion);
                Assert.Equal("日本語", loaded.LanguageName);
            }
        }

        [Fact]
        public void FileNames_InvalidCharactersAreFoundAndReplaced()
        {
            // '/' is invalid in file names on both Windows and Unix, so these expectations hold on
            // either platform.
            Assert.True(StorageHelper.IsInvalidFileName("a/b"));
            Assert.False(StorageHelper.IsInvalidFileName("ab"));
            Assert.Equal("a_b", StorageHelper.ValidFileName("a/b"));
        }

        [Fact]
        public void GetFileSize_OfAMissingFileIsMinusOne()
        {
            // A random GUID name under the temp folder gives a path that does not exist; -1 is
            // expected rather than an exception.
            Assert.Equal(-1, StorageHelper.GetFileSize(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())));
        }

        [Fact]
        public void CreateDirectoryWithAccessCheck_CreatesOrTestsTheFolder()
        {
            using (var dir = new TempFolder())
            {
                string missing = dir.File("new");
                // A missing folder is created. For an existing folder, the only entry afterwards
                // is the one subfolder made here, so the access check leaves no file behind.
                Assert.True(StorageHelper.CreateDirectoryWithAccessCheck(missing));
                Assert.True(Directory.Exists(missing));

                Assert.True(StorageHelper.CreateDirectoryWithAccessCheck(dir.Path));
                Assert.Equal(new[] { missing }, Directory.GetFileSystemEntries(dir.Path));
            }
        }

        [Fact]
        public void TraceWriteLine_WritesCallerAndText()
        {
            var writer = new StringWriter();
            var listener = new TextWriterTraceListener(writer);
            // The listener is added to the global Trace.Listeners and removed in finally, so a
            // failing call does not leave it attached for other tests. Flush pushes buffered text
            // into the StringWriter before it is read.
            Trace.Listeners.Add(listener);
            try
            {
                XSyncDebugHelper.TraceWriteLine("value={0}", 42);
                listener.Flush();
            }
            finally
            {
                Trace.Listeners.Remove(listener);
            }

            // The caller's class and method names each follow a comma before the message, and
            // "value=42" shows that the format arguments were applied.
            Assert.Contains(",SettingsAndStorageTests ,TraceWriteLine_WritesCallerAndText : value=42", writer.ToString());
        }
    }
}

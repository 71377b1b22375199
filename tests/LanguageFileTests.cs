/*
 * Checks that the shipped Japanese language file holds a non-empty value for every string key the
 * application's sources request. The key list comes from scanning source and view files under the
 * solution root with regular expressions. The model is loaded from the Languages folder of the
 * test output, and its dictionary is built before any lookup.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using QualaTo.xSyncClassroom.Common.Utility;
using Xunit;

namespace Tests
{
    public class LanguageFileTests
    {
        /// <summary>
        /// Every string key that the sources ask for: FindStringResource("key"), the _Title and _Msg
        /// pairs of ShowDialogUseStringResource("key", ...) and {DynamicResource key} in the views.
        /// </summary>
        private static IEnumerable<string> KeysAskedForBySources()
        {
            // Walks up from the test output folder to the folder that holds the solution file. If
            // no parent holds it, GetDirectoryName returns null at the root and Path.Combine then
            // throws, failing the test.
            string root = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "xSyncClassroom.slnx")))
            {
                root = Path.GetDirectoryName(root);
            }

            var keys = new List<string>();
            // Files under obj folders and the tests folder are skipped, so generated code and the
            // patterns in this file are not counted as requests.
            foreach (string file in Directory.EnumerateFiles(root, "*.*", SearchOption.AllDirectories)
                .Where(f => (f.EndsWith(".cs") || f.EndsWith(".xaml")) && !f.Contains(Path.DirectorySeparatorChar + "obj" + Path.DirectorySeparatorChar)
                    && !f.StartsWith(Path.Combine(root, "tests"))))
            {
                string text = File.ReadAllText(file);
                keys.AddRange(Regex.Matches(text, @"FindStringResource\(\s*""(\w+)""").Select(m => m.Groups[1].Value));
                keys.AddRange(Regex.Matches(text, @"DynamicResource\s+(str_\w+)").Select(m => m.Groups[1].Value));
                // A dialog key names a pair, so both key_Title and key_Msg must exist. The
                // optional 2 also matches the ShowDialogUseStringResource2 form.
                foreach (Match m in Regex.Matches(text, @"ShowDialogUseStringResource2?\(\s*""(\w+)"""))
                {
                    keys.Add(m.Groups[1].Value + "_Title");
                    keys.Add(m.Groups[1].Value + "_Msg");
                }
            }
            // Distinct keeps each key once, so a key requested in many places is checked only
            // once.
            return keys.Distinct();
        }

        [Fact]
        public void ShippedJapaneseFile_HoldsEveryKeyTheSourcesAskFor()
        {
            LanguageModel model = new Language().Load(Path.Combine(AppContext.BaseDirectory, "Languages", LanguageHelper.DEFAULT_JP_FILENAME));
            model.InitializeDictionary();

            List<string> keys = KeysAskedForBySources().ToList();
            // Requiring more than 50 keys guards against a scan that finds nothing, which would
            // let the missing-key check pass with no real work.
            Assert.True(keys.Count > 50, "keys found: " + keys.Count);
            List<string> missing = keys.Where(key => string.IsNullOrEmpty(model.GetString(key))).ToList();
            Assert.Empty(missing);
            Assert.Equal("ja-jp.xml", model.TempFileName);
            // One known value is compared word for word, including its {0} placeholder, so the
            // file must be read with the right encoding, not just be non-empty.
            Assert.Equal("{0}文字以内で入力してください", model.GetString("str_TabletLearning_ClassSelect_Dialog_MaxLength_PlaceHolder"));
        }
    }
}

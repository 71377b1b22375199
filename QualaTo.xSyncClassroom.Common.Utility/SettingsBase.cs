/*
 * Generic XML settings store for a model type T. Save serializes a model to a file, Load and
 * LoadDirectory read models back, and InitializeDirectory creates the folder and writes a default
 * file. Subclasses supply the default file name and the default model through GetDefautFilename
 * and GetDefualt, and receive each loaded object through LoadedProc. One XmlSerializer is created
 * lazily per instance and reused by all reads and writes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace QualaTo.xSyncClassroom.Common.Utility
{
    public class SettingsBase<T>
    {
        private XmlSerializer serializer;

        protected virtual string GetDefautFilename()
        {
            return null;
        }

        /// <summary>
        /// Reports UTF-8 as its encoding, so XmlWriter writes encoding="utf-8" in the declaration
        /// instead of the UTF-16 that a plain StringWriter reports.
        /// </summary>
        public sealed class StringWriterUTF8 : StringWriter
        {
            public override Encoding Encoding
            {
                get { return Encoding.UTF8; }
            }
        }

        public virtual T GetDefualt()
        {
            return default(T);
        }

        public virtual bool CheckUpdate(T model)
        {
            return true;
        }

        public virtual void Update(T model)
        {
        }

        public virtual bool InitializeDirectory(string dirPath, bool initDefault, bool isEveryone)
        {
            try
            {
                if (!Directory.Exists(dirPath))
                {
                    // With isEveryone the folder gets a full-control rule for Everyone through
                    // StorageHelper; otherwise it inherits its parent's permissions.
                    if (isEveryone)
                    {
                        // すべてのアクセス許可で作成する
                        StorageHelper.CreateDirectory(dirPath);
                    }
                    else
                    {
                        Directory.CreateDirectory(dirPath);
                    }
                }
            }
            catch (Exception)
            {
                // Only a failure to create the directory returns false here; an existing folder
                // skips creation entirely.
                return false;
            }

            // GetDefautFilename must return a non-null name, because Path.Combine throws on null
            // and this line is outside any try.
            string defFilePath = Path.Combine(dirPath, GetDefautFilename());
            // With initDefault true, an existing default file is overwritten with a fresh default
            // model; otherwise the file is written only when it is missing.
            if (initDefault || !File.Exists(defFilePath))
            {
                T model = GetDefualt();

                try
                {
                    // すべてのアクセスで許可を付与してあるので、ここで許可を付与しない。
                    Save(defFilePath, model);
                }
                catch (Exception)
                {
                    return false;
                }
            }

            return true;
        }

        protected XmlSerializer GetSerializer()
        {
            // Created on first use and kept for the lifetime of the instance.
            if (serializer == null)
            {
                serializer = new XmlSerializer(typeof(T));
            }

            return serializer;
        }

        public void Save(string filePath, T model)
        {
            using (var stream = new StringWriterUTF8())
            {
                // 明示的にXMLEncodingを指定
                var settings = new XmlWriterSettings();
                settings.Encoding = Encoding.UTF8;
                settings.Indent = true;

                // XMLWriterでないと明示的にXMLEncodingが指定できない
                using (var xmlWriter = XmlWriter.Create(stream, settings))
                {
                    // The XML is built fully in memory first, so a serialization failure throws
                    // before the target file is opened, and an existing file is left as it was.
                    GetSerializer().Serialize(xmlWriter, model);
                }

                // FileMode.Create truncates an existing file; StreamWriter writes UTF-8, matching
                // the declaration.
                using (var fs = new FileStream(filePath, FileMode.Create))
                {
                    using (var sw = new StreamWriter(fs))
                    {
                        sw.Write(stream.GetStringBuilder().ToString());
                    }
                }
            }
        }

        public T Load(string filePath)
        {
            T retObj = default(T);
            using (var fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                retObj = (T)GetSerializer().Deserialize(fs);
            }

            // LoadedProc sees the object after deserialization; a missing file or malformed XML
            // throws before it runs.
            LoadedProc(retObj, filePath);
            return retObj;
        }

        public List<T> LoadDirectory(string dirPath, string searchPattern)
        {
            List<T> lstSetting = new List<T>();
            if (!Directory.Exists(dirPath))
            {
                return lstSetting;
            }

            string[] files = Directory.GetFiles(dirPath, searchPattern);
            foreach (var file in files)
            {
                // Files that vanish between listing and opening are skipped; a file that fails to
                // deserialize throws and aborts the whole load.
                if (File.Exists(file))
                {
                    using (var fs = new FileStream(file, FileMode.Open, FileAccess.Read))
                    {
                        T obj = (T)GetSerializer().Deserialize(fs);
                        if (obj != null)
                        {
                            // A case-insensitive match against the default file name puts that
                            // model first, so index 0 holds the default whenever it loaded.
                            if (string.Compare(Path.GetFileName(file), GetDefautFilename(), true) == 0)
                            {
                                // デフォルトの場合は先頭に登録する
                                lstSetting.Insert(0, obj);
                            }
                            else
                            {
                                lstSetting.Add(obj);
                            }
                        }

                        // Called even when Deserialize returned null, though such a result is not
                        // added to the list.
                        LoadedProc(obj, file);
                    }
                }
            }

            return lstSetting;
        }

        protected virtual void LoadedProc(T obj, string filePath)
        {
        }
    }
}

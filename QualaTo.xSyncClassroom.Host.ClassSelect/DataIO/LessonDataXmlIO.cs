/*
 * Reads and writes the lesson tree as one XML file at ClassDataFilePath, turning each failure into
 * a ClassSelectResult code instead of an exception. Read deserializes into a temporary object and
 * copies it into a fresh LessonData; Write serializes the given object. Both go through the
 * generic virtual XmlRead and XmlWrite, which subclasses may override. ClassDataFilePath has to be
 * set before either call, and failures are logged as two warnings when a logger is set.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using QualaTo.xSyncClassroom.Common.Utility;
using QualaTo.xSyncClassroom.Host.ClassSelect.Data;
using QualaTo.xSyncClassroom.Host.ClassSelect.Utility.Log;

namespace QualaTo.xSyncClassroom.Host.ClassSelect.DataIO
{
    /// <summary>
    /// クラスと教科のデータをXMLファイルで入出力するクラス
    /// </summary>
    public class LessonDataXmlIO : LessonDataIOBase
    {
        #region Property

        /// <summary>
        /// One path serves both reading and writing. A null path makes Read report FileNotFound,
        /// because File.Exists returns false for null.
        /// </summary>
        public string ClassDataFilePath { get; set; }

        #endregion

        #region public method
        /// <summary>
        /// クラスと授業のデータファイルから読み込みを行う
        /// </summary>
        /// <param name="data">読み込み先のデータ</param>
        /// <returns>成否の結果</returns>
        public override ClassSelectResult Read(out LessonData data)
        {
            // data is assigned before any check, so callers get an empty LessonData, never null,
            // when the result is not Success.
            data = new LessonData();

            LessonData readData = null;
            var result = XmlRead(ClassDataFilePath, out readData);
            if (result != ClassSelectResult.Success)
            {
                return result;
            }
            // Update clones every class and subject, so the returned object shares nothing with
            // the deserialized one.
            data.Update(readData);
            return ClassSelectResult.Success;
        }

        /// <summary>
        /// クラスと授業のデータファイルに書き込みを行う
        /// </summary>
        /// <param name="data">書き込み先のデータ</param>
        /// <returns>成否の結果</returns>
        public override ClassSelectResult Write(LessonData data)
        {
            // A null model is refused here without touching the file.
            if (data == null)
            {
                return ClassSelectResult.Error;
            }

            return XmlWrite(ClassDataFilePath, data);
        }
        #endregion

        #region protected method
        /// <summary>
        /// XMLファイルから読み込みを行う
        /// </summary>
        /// <typeparam name="T">XMLの形式</typeparam>
        /// <param name="filePath">ファイルパス</param>
        /// <param name="xmlData">読込んだ結果</param>
        /// <returns>成否の結果</returns>
        protected virtual ClassSelectResult XmlRead<T>(string filePath, out T xmlData) where T : class
        {
            xmlData = default(T);

            // A missing file is reported here without logging. The FileNotFoundException catch
            // below still covers a file removed between this check and the open.
            if (!File.Exists(filePath))
            {
                return ClassSelectResult.FileNotFound;
            }

            try
            {
                // The file is opened read-only, and the stream is closed even when deserialization
                // throws.
                using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                {
                    xmlData = (T)XmlSerializerHelper.GetXmlSerializer<T>().Deserialize(fs);
                }
            }
            catch (FileNotFoundException e)
            {
                // FileNotFoundException derives from IOException, so this catch must stay above
                // the IOException one, or FileNotFound is never returned from here.
                Logger.Instance?.Warning($"CLASSSELECT ,{nameof(LessonDataXmlIO)}.{nameof(XmlRead)}(), Exception, file={filePath}");
                Logger.Instance?.Warning($"CLASSSELECT, {nameof(LessonDataXmlIO)}.{nameof(XmlRead)}(), Exception, Exception={e}");
                return ClassSelectResult.FileNotFound;
            }
            catch (IOException e)
            {
                // The ?. skips logging when SetLogger has not been called, so a missing logger
                // never turns an error code into an exception.
                Logger.Instance?.Warning($"CLASSSELECT ,{nameof(LessonDataXmlIO)}.{nameof(XmlRead)}(), Exception, file={filePath}");
                Logger.Instance?.Warning($"CLASSSELECT, {nameof(LessonDataXmlIO)}.{nameof(XmlRead)}(), Exception, Exception={e}");
                return ClassSelectResult.IOError;
            }
            // XmlSerializer wraps an XmlException in an InvalidOperationException.
            catch (Exception e) when (e is XmlException || e.InnerException is XmlException)
            {
                Logger.Instance?.Warning($"CLASSSELECT ,{nameof(LessonDataXmlIO)}.{nameof(XmlRead)}(), Exception, file={filePath}");
                Logger.Instance?.Warning($"CLASSSELECT, {nameof(LessonDataXmlIO)}.{nameof(XmlRead)}(), Exception, Exception={e}");
                return ClassSelectResult.XmlError;
            }
            catch (Exception e)
            {
                Logger.Instance?.Warning($"CLASSSELECT ,{nameof(LessonDataXmlIO)}.{nameof(XmlRead)}(), Exception, file={filePath}");
                Logger.Instance?.Warning($"CLASSSELECT, {nameof(LessonDataXmlIO)}.{nameof(XmlRead)}(), Exception, Exception={e}");
                return ClassSelectResult.Error;
            }

            // Reached only when deserialization completed, with xmlData holding its result.
            return ClassSelectResult.Success;
        }

        /// <summary>
        /// XMLファイルに書き込みを行う
        /// </summary>
        /// <typeparam name="T">XMLの形式</typeparam>
        /// <param name="filePath">ファイルパス</param>
        /// <param name="model">書き込むデータコレクション</param>
        /// <returns>成否の結果</returns>
        protected virtual ClassSelectResult XmlWrite<T>(string filePath, T model)
        {
            try
            {
                // ディレクトリがなければ生成
                if (!Directory.Exists(Path.GetDirectoryName(filePath)))
                {
                    // GetDirectoryName strips the file name, so the parent folder, together with
                    // any missing ancestors, is created before the file is opened.
                    Directory.CreateDirectory(Path.GetDirectoryName(filePath));
                }

                // The XML is built completely in memory first. FileMode.Create truncates the file
                // only after serialization has succeeded, so a serialization error leaves the old
                // file intact.
                using (StringWriterUTF8 sw = new StringWriterUTF8())
                {
                    var xws = new XmlWriterSettings();
                    xws.Encoding = Encoding.UTF8;
                    xws.Indent = true;
                    using (XmlWriter xw = XmlWriter.Create(sw, xws))
                    {
                        XmlSerializerHelper.GetXmlSerializer<T>().Serialize(xw, model);
                    }
                    using (FileStream fs = new FileStream(filePath, FileMode.Create))
                    {
                        using (StreamWriter writer = new StreamWriter(fs))
                        {
                            // A StreamWriter with no encoding argument writes UTF-8 without a
                            // byte-order mark, which matches the declaration produced above.
                            writer.Write(sw.GetStringBuilder().ToString());
                        }
                    }
                }
            }
            catch (IOException e)
            {
                Logger.Instance?.Warning($"CLASSSELECT ,{nameof(LessonDataXmlIO)}.{nameof(XmlWrite)}(), Exception, file={filePath}");
                Logger.Instance?.Warning($"CLASSSELECT, {nameof(LessonDataXmlIO)}.{nameof(XmlWrite)}(), Exception, Exception={e}");
                return ClassSelectResult.IOError;
            }
            catch (XmlException e)
            {
                // An XmlException from the writer maps to XmlError. A serializer failure wrapped
                // in InvalidOperationException is not matched here and falls through to Error,
                // unlike in XmlRead.
                Logger.Instance?.Warning($"CLASSSELECT ,{nameof(LessonDataXmlIO)}.{nameof(XmlWrite)}(), Exception, file={filePath}");
                Logger.Instance?.Warning($"CLASSSELECT, {nameof(LessonDataXmlIO)}.{nameof(XmlWrite)}(), Exception, Exception={e}");
                return ClassSelectResult.XmlError;
            }
            catch (Exception e)
            {
                Logger.Instance?.Warning($"CLASSSELECT ,{nameof(LessonDataXmlIO)}.{nameof(XmlWrite)}(), Exception, file={filePath}");
                Logger.Instance?.Warning($"CLASSSELECT, {nameof(LessonDataXmlIO)}.{nameof(XmlWrite)}(), Exception, Exception={e}");
                return ClassSelectResult.Error;
            }
            return ClassSelectResult.Success;
        }

        /// <summary>
        /// 文字コードを指定できるStringWriter
        /// </summary>
        protected sealed class StringWriterUTF8 : StringWriter
        {
            /// <summary>
            /// When XmlWriter writes to a TextWriter, it takes the declared encoding from this
            /// property rather than from the settings. A plain StringWriter reports UTF-16, so this
            /// override makes the declaration say UTF-8.
            /// </summary>
            public override Encoding Encoding
            {
                get { return Encoding.UTF8; }
            }
        }
        #endregion
    }
}

/*
 * Tests reading a student roster from Excel workbooks in both the .xlsx and the .xls formats, and
 * the mapping of gender words to numbers. WriteRoster uses NPOI to write a sheet into a temporary
 * folder: a title in the first row, an empty second row, headings in the third row and two
 * students below. The analyze tests pass that path to AnalyzeExcelFile, which fills a list passed
 * by ref and returns a result code.
 */
using System.Collections.Generic;
using System.IO;
using CLSClassInfo;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using QualaTo.xSyncClassroom.Host.ClassSelect.Utility.ExcelImport;
using Xunit;

namespace Tests
{
    public class ExcelImportTests
    {
        /// <summary>
        /// Row 0 holds a title and row 1 stays empty, so the headings are expected to be found in
        /// row 2 rather than in the first row. Setting withNameHeading to false swaps the second
        /// heading for another word, which gives a sheet that should be refused.
        /// </summary>
        private static string WriteRoster(TempFolder dir, IWorkbook book, string fileName, bool withNameHeading)
        {
            ISheet sheet = book.CreateSheet("名簿");
            sheet.CreateRow(0).CreateCell(0).SetCellValue("3年2組 名簿");
            IRow header = sheet.CreateRow(2);
            header.CreateCell(0).SetCellValue("番号");
            header.CreateCell(1).SetCellValue(withNameHeading ? "氏名" : "メモ");
            header.CreateCell(2).SetCellValue("ふりがな");
            header.CreateCell(3).SetCellValue("性別");

            IRow first = sheet.CreateRow(3);
            first.CreateCell(0).SetCellValue(1);
            first.CreateCell(1).SetCellValue("山田太郎");
            first.CreateCell(2).SetCellValue("やまだたろう");
            first.CreateCell(3).SetCellValue("男");
            IRow second = sheet.CreateRow(4);
            // The second student has no number cell and a numeric value in the name column. The
            // expected result has an empty name, so a numeric name cell should be dropped, not
            // turned into text.
            second.CreateCell(1).SetCellValue(12345);
            second.CreateCell(2).SetCellValue("すずきはなこ");
            second.CreateCell(3).SetCellValue("女");

            string path = dir.File(fileName);
            using (var stream = File.Create(path))
            {
                book.Write(stream);
            }
            return path;
        }

        [Theory]
        [InlineData("roster.xlsx")]
        [InlineData("roster.xls")]
        public void AnalyzeExcelFile_ReadsTheRowsBelowTheNameHeading(string fileName)
        {
            using (var dir = new TempFolder())
            {
                // The extension picks the NPOI workbook class: XSSF writes the .xlsx format and
                // HSSF the older .xls format, so the same roster is read in both.
                IWorkbook book = fileName.EndsWith(".xlsx") ? new XSSFWorkbook() : (IWorkbook)new HSSFWorkbook();
                string path = WriteRoster(dir, book, fileName, true);
                var info = new List<StudentInfo>();

                Assert.Equal(AnalyzeProcResult.Success, CLSClassInfoUtility.AnalyzeExcelFile(path, ref info));
                // The expected list is built from new StudentInfo objects in sheet order, so the
                // test relies on StudentInfo comparing by value. The title row and the number
                // column do not appear in it.
                Assert.Equal(new[]
                {
                    new StudentInfo("山田太郎", "やまだたろう", "男"),
                    new StudentInfo("", "すずきはなこ", "女"),
                }, info);
            }
        }

        [Fact]
        public void AnalyzeExcelFile_RefusesARosterWithoutNameHeadingOrFile()
        {
            using (var dir = new TempFolder())
            {
                string path = WriteRoster(dir, new XSSFWorkbook(), "memo.xlsx", false);
                var info = new List<StudentInfo>();

                // Both failures leave the ref list empty, whether the headings are wrong or the
                // file does not exist.
                Assert.Equal(AnalyzeProcResult.Failed_NotStudentRosterFile, CLSClassInfoUtility.AnalyzeExcelFile(path, ref info));
                Assert.Equal(AnalyzeProcResult.Failed_FileNotFound, CLSClassInfoUtility.AnalyzeExcelFile(dir.File("none.xlsx"), ref info));
                Assert.Empty(info);
            }
        }

        /// <summary>
        /// Male words are expected to give 1 and female words 2, in kanji, katakana of both widths,
        /// full-width and upper-case Latin, and single letters. Unknown text and null give 0.
        /// </summary>
        [Theory]
        [InlineData("男", 1)]
        [InlineData("オトコ", 1)]
        [InlineData("ｍａｌｅ", 1)]
        [InlineData("m", 1)]
        [InlineData("女性", 2)]
        [InlineData("ｵﾝﾅ", 2)]
        [InlineData("FEMALE", 2)]
        [InlineData("F", 2)]
        [InlineData("不明", 0)]
        [InlineData(null, 0)]
        public void JudgmentGender_ReadsMaleAndFemaleWords(string gender, int expected)
        {
            Assert.Equal(expected, JudgmentGender.JudgmentGenderProc(gender));
        }
    }
}

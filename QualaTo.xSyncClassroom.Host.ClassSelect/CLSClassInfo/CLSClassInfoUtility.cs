/*
 * Reads a class roster from the first sheet of a spreadsheet file with NPOI and turns its rows
 * into StudentInfo values. AnalyzeExcelFile first finds a header row by looking for a name
 * heading. It then maps the name, phonetic and gender headings in that row to column indexes and
 * reads every later row through those columns. The outcome is reported as an AnalyzeProcResult,
 * and the caller's list is replaced only when at least one row was read.
 */
using System;
using System.Collections.Generic;

namespace CLSClassInfo
{
    public static class CLSClassInfoUtility
    {
        /// <summary>
        /// Heading texts are matched exactly against string cells, so extra spaces, different case
        /// or added characters stop a heading from being recognised.
        /// </summary>
        static string numberHeadlineStr1 = "No.";
        static string numberHeadlineStr2 = "出席番号";
        static string numberHeadlineStr3 = "番号";
        static string numberHeadlineStr4 = "番";

        static string nameHeadlineStrJP1 = "名前";
        static string nameHeadlineStrJP2 = "氏名";
        static string nameHeadlineStrEN = "Name";

        static string phoneticHeadlineStrHiraKana = "ふりがな";
        static string phoneticHeadlineStrKataKana = "フリガナ";

        static string genderHeadlineStrJP = "性別";
        static string genderHeadlineStrEN = "Gender";
        
        /// <summary>
        /// Returns Success even when no student rows exist, and in that case info keeps whatever
        /// list the caller passed in. A missing file, a missing header row, I/O errors and other
        /// exceptions each map to their own failure value.
        /// </summary>
        public static AnalyzeProcResult AnalyzeExcelFile(string filePath, ref List<StudentInfo> info)
        {
            AnalyzeProcResult res = AnalyzeProcResult.Success;

            // Column and row positions use -1 as a "not found" marker, and each is checked before
            // use.
            int headerRowIndex = -1;
            int nameCellIndex = -1;
            int phoneticCellIndex = -1;
            int genderCellIndex = -1;

            try
            {
                if (System.IO.File.Exists(filePath))
                {
                    // The workbook is closed when this block ends, so the file is not left open.
                    using NPOI.SS.UserModel.IWorkbook book = NPOI.SS.UserModel.WorkbookFactory.Create(filePath);
                    // Only the first worksheet is read, and any other sheets are ignored.
                    NPOI.SS.UserModel.ISheet sheet = book.GetSheetAt(0);
                    NPOI.SS.UserModel.IRow row = null;

                    // The scan stops before LastRowNum, so the final row is never taken as the
                    // header row. The break only leaves the cell loop, so a later row with a name
                    // heading overwrites headerRowIndex and the last such row is the one used.
                    for (int i = sheet.FirstRowNum; i < sheet.LastRowNum; i++)
                    {
                        row = sheet.GetRow(i);
                        if (row != null)
                        {
                            for (int j = 0; j < row.Cells.Count; j++)
                            {
                                // Only string cells are compared, so a heading stored as a number
                                // or formula is not seen.
                                if( row.Cells[j].CellType == NPOI.SS.UserModel.CellType.String )
                                {
                                    if (row.Cells[j].StringCellValue == nameHeadlineStrJP1 ||
                                        row.Cells[j].StringCellValue == nameHeadlineStrJP2 ||
                                        row.Cells[j].StringCellValue == nameHeadlineStrEN)
                                    {
                                        headerRowIndex = row.RowNum;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    if (headerRowIndex != -1)
                    {
                        row = sheet.GetRow(headerRowIndex);
                        if (row != null)
                        {
                            // Row.Cells holds only the cells that exist, so the column comes from
                            // cell.ColumnIndex rather than from the position in the list. If a
                            // heading appears twice, the later column wins.
                            foreach(NPOI.SS.UserModel.ICell cell in row.Cells)
                            {
                                if (cell != null && cell.CellType == NPOI.SS.UserModel.CellType.String)
                                {
                                    if (cell.StringCellValue == numberHeadlineStr1 || cell.StringCellValue == numberHeadlineStr2 || 
                                        cell.StringCellValue == numberHeadlineStr3 || cell.StringCellValue == numberHeadlineStr4)
                                    {
                                        int numberCellIndex = cell.ColumnIndex;
                                    }
                                    else if (cell.StringCellValue == nameHeadlineStrJP1 || cell.StringCellValue == nameHeadlineStrJP2 ||
                                        cell.StringCellValue == nameHeadlineStrEN)
                                    {
                                        nameCellIndex = cell.ColumnIndex;
                                    }
                                    else if (cell.StringCellValue == phoneticHeadlineStrHiraKana || cell.StringCellValue == phoneticHeadlineStrKataKana)
                                    {
                                        phoneticCellIndex = cell.ColumnIndex;
                                    }
                                    else if (cell.StringCellValue == genderHeadlineStrJP || cell.StringCellValue == genderHeadlineStrEN)
                                    {
                                        genderCellIndex = cell.ColumnIndex;
                                    }
                                }
                            }
                        }

                        if (nameCellIndex != -1)
                        {
                            List<StudentInfo> studentList = new List<StudentInfo>();
                            // Data rows run from the row after the header through LastRowNum
                            // inclusive. For example, a header at row 2 with LastRowNum 30 reads
                            // rows 3 to 30. Rows that NPOI returns as null are skipped.
                            for (int i = headerRowIndex + 1; i < sheet.LastRowNum + 1; i++)
                            {
                                row = sheet.GetRow(i);
                                if (row != null)
                                {
                                    // Each field defaults to an empty string, so a row whose name
                                    // cell is empty or not text is still added as a student with
                                    // an empty name.
                                    string nameStr = string.Empty;
                                    string phoneStr = string.Empty;
                                    string genderStr = string.Empty;

                                    NPOI.SS.UserModel.ICell cell = row.GetCell(nameCellIndex);
                                    if(cell != null && cell.CellType == NPOI.SS.UserModel.CellType.String)
                                    {
                                        nameStr = cell.StringCellValue;
                                    }

                                    // Phonetic and gender columns are optional, and when their
                                    // heading is absent those fields stay empty.
                                    if(phoneticCellIndex != -1)
                                    {
                                        cell = row.GetCell(phoneticCellIndex);
                                        if (cell != null && cell.CellType == NPOI.SS.UserModel.CellType.String)
                                        {
                                            phoneStr = cell.StringCellValue;
                                        }
                                    }
                                    if (genderCellIndex != -1)
                                    {
                                        cell = row.GetCell(genderCellIndex);
                                        if (cell != null && cell.CellType == NPOI.SS.UserModel.CellType.String)
                                        {
                                            genderStr = cell.StringCellValue;
                                        }
                                    }
                                    studentList.Add(new StudentInfo(nameStr, phoneStr, genderStr));
                                }
                            }
                            // An empty result leaves the caller's list untouched while res stays
                            // Success.
                            if(studentList.Count != 0)
                            {
                                info = studentList;
                            }
                        }
                        else
                        {
                            res = AnalyzeProcResult.Failed_NotStudentRosterFile;
                        }
                    }
                    else
                    {
                        res = AnalyzeProcResult.Failed_NotStudentRosterFile;
                    }
                }
                else
                {
                    res = AnalyzeProcResult.Failed_FileNotFound;
                }
            }
            catch (System.IO.IOException)
            {
                // I/O failures while opening or reading the file get their own result, and every
                // other exception falls to Failed_Unknown below.
                res = AnalyzeProcResult.Failed_CanNotOpenFile;
            }
            catch (Exception)
            {
                res = AnalyzeProcResult.Failed_Unknown;
            }
            return res;
        }
    }
}

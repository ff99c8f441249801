/*
 * Reads an .xlsx workbook from bytes and turns every data row of every sheet into an entity
 * through a caller-supplied row callback. ProcessExcelFile walks the sheets in order, and
 * ProcessWorksheet skips each sheet's first enumerated row as a header. For every other row it
 * calls the callback with that row's own number, keeps non-null results, and drops any row whose
 * callback throws. The cell helpers are meant for use inside the callback. The required reader
 * appends the column name to a shared StringBuilder when a value is blank, and the optional reader
 * returns an empty string instead.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace Zalvotia.Ics.SafetyActivities.DataExporting.Excel
{
    public abstract class NpoiExcelImporterBase<TEntity>
    {
        protected List<TEntity> ProcessExcelFile(byte[] fileBytes, Func<ISheet, int, TEntity> processExcelRow)
        {
            var entities = new List<TEntity>();

            //Use MemoryStream but not FileStream since FileStream locks the files which will cause UnauthorizedAccessException on deleting the File which will also cause UserFriendlyException.
            using (var memoryStream = new MemoryStream(fileBytes))
            {
                var workbook = new XSSFWorkbook(memoryStream);
                for (int i = 0; i < workbook.NumberOfSheets; i++)
                {
                    var entitiesInWorksheet = ProcessWorksheet(workbook.GetSheetAt(i), processExcelRow);
                    entities.AddRange(entitiesInWorksheet);
                }

                return entities;
            }


        }

        protected List<TEntity> ProcessWorksheet(ISheet worksheet, Func<ISheet, int, TEntity> processExcelRow)
        {
            var values = new List<TEntity>();
            var rowEnumerator = worksheet.GetRowEnumerator();
            rowEnumerator.Reset();
            int row = 0;
            while (rowEnumerator.MoveNext())
            {
                // The header is the first row the enumerator yields, whatever its RowNum, so a
                // sheet starting at row 2 loses row 2 rather than row 0.
                if (row == 0)
                {
                    row++;
                    continue;
                }

                try
                {
                    // The callback gets the row's own number, so rows the enumerator skips (wholly
                    // empty ones) shift no later row.
                    var value = processExcelRow(worksheet, ((IRow)rowEnumerator.Current).RowNum);
                    if (value != null)
                    {
                        values.Add(value);
                    }


                }
                catch (Exception)
                {

                }

            }

            return values;
        }

        protected string GetRequiredValueFromRowOrNull(ISheet worksheet, int row, int column, string columnName,
            StringBuilder exceptionMessage, CellType? cellType = null)
        {
            // The row must exist here; only a missing cell is tolerated, through the
            // null-conditionals below.
            var cellValue = worksheet.GetRow(row).GetCell(column);
            if (cellType != null)
            {
                // Forcing a type such as String lets a numeric cell be read through
                // StringCellValue, which throws for numeric cells otherwise.
                cellValue?.SetCellType(cellType.Value);
            }

            var value = cellValue?.StringCellValue;
            if (value != null && !string.IsNullOrWhiteSpace(value))
            {
                return value;
            }

            // Names are appended with no separator, so after a row is read, a non-empty builder
            // means at least one required column was blank.
            exceptionMessage.Append(columnName);
            return null;
        }

        /// <summary>
        /// A missing, blank or whitespace-only cell yields string.Empty and never null, so callers
        /// need no null check.
        /// </summary>
        protected string GetOptionalValueFromRowOrNull(ISheet worksheet, int row, int column,
            StringBuilder exceptionMessage, CellType? cellType = null)
        {
            var cell = worksheet.GetRow(row).GetCell(column);
            if (cell == null)
                return string.Empty;

            if (cellType != null)
            {
                cell.SetCellType(cellType.Value);
            }

            var value = cell.StringCellValue;
            if (value != null && !string.IsNullOrWhiteSpace(value))
            {
                return value;
            }

            return string.Empty;
        }

        protected bool IsRowEmpty(ISheet worksheet, int row)
        {
            // Only the first cell the row actually holds is checked, not necessarily column A. A
            // missing row counts as empty, and so does a row whose first held cell is blank even
            // if later cells have values.
            var cell = worksheet.GetRow(row)?.Cells.FirstOrDefault();
            return cell == null || string.IsNullOrWhiteSpace(cell.ToString());
        }
    }
}

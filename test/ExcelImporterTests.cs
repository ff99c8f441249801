/*
 * Builds small workbooks in memory with NPOI and passes their bytes to two importers derived from
 * NpoiExcelImporterBase, then checks what comes back. One importer joins a required name with an
 * optional note; the other only reports whether each row is empty. Together the tests pin down the
 * expected import rules: the header row of every sheet is skipped, absent rows are passed over, a
 * row whose reader throws is dropped, and each blank required cell adds its column title to the
 * message.
 */
using System.Text;
using NPOI.XSSF.UserModel;
using Zalvotia.Ics.SafetyActivities.DataExporting.Excel;

namespace Zalvotia.Ics.SafetyActivities.Tests;

public class ExcelImporterTests
{
    /// <summary>Reads a required name and an optional note from each row; a row named "bad" throws.</summary>
    private class NameImporter : NpoiExcelImporterBase<string>
    {
        public StringBuilder Message { get; } = new();

        public List<string> Import(byte[] bytes) => ProcessExcelFile(bytes, (sheet, row) =>
        {
            var name = GetRequiredValueFromRowOrNull(sheet, row, 0, "名称", Message);
            return name == "bad" ? throw new InvalidOperationException() : name + "|" + GetOptionalValueFromRowOrNull(sheet, row, 1, Message);
        });
    }

    /// <summary>Tells for each row whether it is empty.</summary>
    private class EmptyRowImporter : NpoiExcelImporterBase<bool>
    {
        public List<bool> Import(byte[] bytes) => ProcessExcelFile(bytes, IsRowEmpty);
    }

    /// <summary>A null row or cell is left out of the sheet; a number is stored as a numeric cell.</summary>
    private static byte[] Workbook(params object?[]?[][] sheets)
    {
        var workbook = new XSSFWorkbook();
        foreach (var rows in sheets)
        {
            var sheet = workbook.CreateSheet();
            for (var i = 0; i < rows.Length; i++)
            {
                // A null entry creates no row, which leaves a gap in the row numbers, so the
                // importer sees an absent row between two present ones.
                if (rows[i] is not { } cells)
                {
                    continue;
                }

                var row = sheet.CreateRow(i);
                for (var j = 0; j < cells.Length; j++)
                {
                    // Any other value, null included, creates no cell, so a row can have cells
                    // missing at any column.
                    if (cells[j] is double number)
                    {
                        row.CreateCell(j).SetCellValue(number);
                    }
                    else if (cells[j] is string text)
                    {
                        row.CreateCell(j).SetCellValue(text);
                    }
                }
            }
        }

        using var stream = new MemoryStream();
        workbook.Write(stream);
        return stream.ToArray();
    }

    [Fact]
    public void Rows_of_every_sheet_are_read_below_each_header()
    {
        var bytes = Workbook([["名称", "备注"], ["张伟", "班长"], null, ["赵敏", "组长"]], [["名称", "备注"], ["李娜", "安全员"]]);
        Assert.Equal(["张伟|班长", "赵敏|组长", "李娜|安全员"], new NameImporter().Import(bytes));
    }

    [Fact]
    public void Blank_cells_and_failing_rows_follow_the_import_rules()
    {
        var importer = new NameImporter();
        var rows = importer.Import(Workbook([["名称", "备注"], [" ", "x"], ["bad", "y"], [null, "z"], ["王强"]]));
        // Trace of the rows: " " counts as blank, so it gives "|x"; "bad" throws and is dropped; a
        // missing cell gives "|z"; and "王强" with no note gives "王强|".
        Assert.Equal(["|x", "|z", "王强|"], rows);
        // The two blank required cells, " " and the missing one, each add 名称 once, while the
        // throwing row adds nothing.
        Assert.Equal("名称名称", importer.Message.ToString());
        // The header ["名称"] is not passed on, so three rows give two answers: the whitespace-only
        // cell counts as empty and the numeric cell does not.
        Assert.Equal([true, false], new EmptyRowImporter().Import(Workbook([["名称"], [" "], [3.0]])));
    }
}

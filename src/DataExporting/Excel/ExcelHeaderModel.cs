/*
 * Describes one column header for an Excel export: the header text and an optional column width.
 */
namespace Zalvotia.Ics.SafetyActivities.DataExporting.Excel
{
    public class ExcelHeaderModel
    {
        /// <summary>
        /// 需要展示的文本内容
        /// </summary>
        public string HeaderText { get; set; }
        /// <summary>
        /// Excel每一列的宽度
        /// </summary>
        public int? HeaderWidth { get; set; }
    }
}

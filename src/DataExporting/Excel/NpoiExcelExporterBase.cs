using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Volo.Abp.BlobStoring;
using Volo.Abp.DependencyInjection;
using Zalvotia.Ics.SafetyActivities.FileManage;

namespace Zalvotia.Ics.SafetyActivities.DataExporting.Excel
{
    /// <summary>
    /// Builds an .xlsx workbook and saves it into the temporary file container.
    /// </summary>
    public abstract class NpoiExcelExporterBase : ITransientDependency
    {
        private readonly IBlobContainer<TempFileSystemBlobContainer> _tempBlobContainer;

        protected NpoiExcelExporterBase(IBlobContainer<TempFileSystemBlobContainer> tempBlobContainer)
        {
            _tempBlobContainer = tempBlobContainer;
        }

        protected async Task<FileInfoModel> CreateExcelPackage(string fileName, Action<XSSFWorkbook> creator)
        {
            var workbook = new XSSFWorkbook();
            creator(workbook);
            using (var stream = new MemoryStream())
            {
                workbook.Write(stream, true);
                await _tempBlobContainer.SaveAsync(fileName, stream.ToArray());
            }

            return new FileInfoModel
            {
                FileName = fileName,
                FileUrl = TempFileSystemBlobContainer.RequestPath + "/" + Uri.EscapeDataString(fileName)
            };
        }

        /// <summary>
        /// Writes the headers into the first row, setting the width of each column that has one.
        /// </summary>
        protected void AddHeader(ISheet sheet, List<ExcelHeaderModel> headers)
        {
            var row = sheet.CreateRow(0);
            for (var i = 0; i < headers.Count; i++)
            {
                row.CreateCell(i).SetCellValue(headers[i].HeaderText);
                if (headers[i].HeaderWidth.HasValue)
                {
                    sheet.SetColumnWidth(i, headers[i].HeaderWidth.Value);
                }
            }
        }

        /// <summary>
        /// Writes one row per item from the row index startRowIndex on, one cell per selector.
        /// </summary>
        protected void AddObjects<T>(ISheet sheet, int startRowIndex, IList<T> items, params Func<T, object>[] propertySelectors)
        {
            for (var i = 0; i < items.Count; i++)
            {
                var row = sheet.CreateRow(startRowIndex + i);
                for (var j = 0; j < propertySelectors.Length; j++)
                {
                    row.CreateCell(j).SetCellValue(propertySelectors[j](items[i])?.ToString());
                }
            }
        }
    }
}

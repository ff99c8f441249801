/*
 * Builds an Excel workbook from a list of technical briefing DTOs and returns it as a file model
 * via the NPOI exporter base. The workbook has one sheet with four headed columns, and each DTO is
 * written as one row.
 */
using Zalvotia.Ics.SafetyActivities.DataExporting.Excel;
using Zalvotia.Ics.SafetyActivities.TchDiscs.Dtos;
using Zalvotia.Ics.SafetyActivities.FileManage;
using NPOI.SS.UserModel;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Volo.Abp.BlobStoring;

namespace Zalvotia.Ics.SafetyActivities.TchDiscs.Exporting;
public class TchDiscExcelExporter : NpoiExcelExporterBase, ITchDiscExcelExporter
{
    private readonly IBlobContainer<TempFileSystemBlobContainer> _tempBlobContainer;

    public TchDiscExcelExporter(IBlobContainer<TempFileSystemBlobContainer> tempBlobContainer) : base(tempBlobContainer)
    {
        _tempBlobContainer = tempBlobContainer;

    }
    public async Task<FileInfoModel> ExportToFile(List<TchDiscDto> tchDiscs)
    {
        // The file name ends in the local time as a 14-digit yyyyMMddHHmmss stamp, so exports made
        // in different seconds get different names.
        return await CreateExcelPackage(
       $"技术交底-{DateTime.Now.ToString("yyyyMMddHHmmss")}.xlsx",
         excelPackage =>
         {
             var sheet = excelPackage.CreateSheet("TchDisc");
             var headerList = new List<ExcelHeaderModel>();
             // NPOI column widths are in 1/256 of a character, so 5120 gives 20 characters and
             // 7680 gives 30.
             headerList.Add(new ExcelHeaderModel { HeaderText = "时间", HeaderWidth = 5120 });
             headerList.Add(new ExcelHeaderModel { HeaderText = "交底名称", HeaderWidth = 5120 });
             headerList.Add(new ExcelHeaderModel { HeaderText = "培训地点", HeaderWidth = 5120 });
             headerList.Add(new ExcelHeaderModel { HeaderText = "主讲人", HeaderWidth = 7680 });

             AddHeader(sheet, headerList);

             // The four selectors follow the header order, so each fills the column under its
             // header, and Time keeps only the date, dropping the time of day.
             AddObjects(sheet, 2, tchDiscs,
                 _ => _.Time.ToString("yyyy-MM-dd"), _ => _.Name, _ => _.Address, _ => _.Discer);

         });
    }
}

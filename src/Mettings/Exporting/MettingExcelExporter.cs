/*
 * Exports a list of meeting DTOs to an Excel workbook and returns a FileInfoModel for it. The base
 * class's CreateExcelPackage receives the temporary blob container and runs a callback that fills
 * one sheet with a header row, then one row per meeting.
 */
using Zalvotia.Ics.SafetyActivities.DataExporting.Excel;
using Zalvotia.Ics.SafetyActivities.FileManage;
using Zalvotia.Ics.SafetyActivities.Mettings.Dtos;
using Volo.Abp.BlobStoring;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zalvotia.Ics.SafetyActivities.Mettings.Exporting;

public class MettingExcelExporter : NpoiExcelExporterBase, IMettingExcelExporter
{
    private readonly IBlobContainer<TempFileSystemBlobContainer> _tempBlobContainer;
    public MettingExcelExporter(IBlobContainer<TempFileSystemBlobContainer> tempBlobContainer) : base(tempBlobContainer)
    {
        _tempBlobContainer = tempBlobContainer;
    }

    /// <summary>
    /// The result comes from the base class's CreateExcelPackage; this method only supplies the
    /// file name and the sheet-filling callback.
    /// </summary>
    public async Task<FileInfoModel> ExportToFile(List<MettingDto> mettings)
    {
        // The file name ends with the local time down to the second, in yyyyMMddHHmmss form.
        return await CreateExcelPackage(
            "安全会议-" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".xlsx",
            excelPackage =>
            {
                var sheet = excelPackage.CreateSheet("Metting");
                var headers = new List<ExcelHeaderModel>
                {
                    new ExcelHeaderModel { HeaderText = "时间", HeaderWidth = 5120 },
                    new ExcelHeaderModel { HeaderText = "会议名称", HeaderWidth = 5120 },
                    new ExcelHeaderModel { HeaderText = "会议地点", HeaderWidth = 5120 },
                    new ExcelHeaderModel { HeaderText = "组织部门", HeaderWidth = 5120 },
                    new ExcelHeaderModel { HeaderText = "主持人", HeaderWidth = 7680 },
                    
                };
                AddHeader(sheet,headers);
                // The five selectors map to the five headers by position, so adding or reordering
                // a column means changing both lists together. Time is written as date only.
                AddObjects(
                    sheet,2, mettings,
                    _ => _.Time.ToString("yyyy-MM-dd"),
                    _ => _.Name,
                    _ => _.Address,
                    _ => _.Department,
                    _ => _.Hosts
                );
            });
    }
}

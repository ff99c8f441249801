/*
 * Builds the education-training Excel export: one sheet named EduTraining with five fixed headers
 * and one row per EduTrainingDto. The sheet is built inside the callback given to
 * CreateExcelPackage, which returns the resulting FileInfoModel. The temporary blob container is
 * passed to the base class.
 */
using Zalvotia.Ics.SafetyActivities.DataExporting.Excel;
using Zalvotia.Ics.SafetyActivities.EduTrainings.Dtos;
using Zalvotia.Ics.SafetyActivities.FileManage;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Volo.Abp.BlobStoring;

namespace Zalvotia.Ics.SafetyActivities.EduTrainings.Exporting
{
    public class EduTrainingExcelExporter : NpoiExcelExporterBase, IEduTrainingExcelExporter
    {
        private readonly IBlobContainer<TempFileSystemBlobContainer> _tempBlobContainer;
        public EduTrainingExcelExporter(IBlobContainer<TempFileSystemBlobContainer> tempBlobContainer) : base(tempBlobContainer)
        {
            _tempBlobContainer = tempBlobContainer;
        }
        public async Task<FileInfoModel> ExportToFile(List<EduTrainingDto> eduTrainings)
        {
            // The file name uses local time to the second, so exports made in the same second get
            // the same name.
            return await CreateExcelPackage(
                "教育培训-" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".xlsx",
                excelPackage =>
                {
                    var sheet = excelPackage.CreateSheet("EduTraining");

                    var headers = new List<ExcelHeaderModel>();
                    // Four columns share one width, and the presenter column gets 1.5 times that
                    // width.
                    headers.Add(new ExcelHeaderModel { HeaderText = "时间", HeaderWidth = 5120 });
                    headers.Add(new ExcelHeaderModel { HeaderText = "培训名称", HeaderWidth = 5120 });
                    headers.Add(new ExcelHeaderModel { HeaderText = "培训地点", HeaderWidth = 5120 });
                    headers.Add(new ExcelHeaderModel { HeaderText = "组织部门", HeaderWidth = 5120 });
                    headers.Add(new ExcelHeaderModel { HeaderText = "主讲人", HeaderWidth = 7680 });
                    AddHeader(sheet, headers);
                    // Each selector fills the column of the header at the same position, so adding
                    // a column needs a header and a selector in matching order. Time is written as
                    // a date only, dropping its time of day.
                    AddObjects(
                        sheet,
                        2,
                        eduTrainings,
                        _ => _.Time.ToString("yyyy-MM-dd"),
                        _ => _.Name,
                        _ => _.Address,
                        _ => _.Department,
                        _ => _.Hosts
                    );

                });
        }
    }
}

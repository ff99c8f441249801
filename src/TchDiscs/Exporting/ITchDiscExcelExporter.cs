/*
 * Contract for exporting TchDiscDto items into a file, delivered asynchronously as a
 * FileInfoModel.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Zalvotia.Ics.SafetyActivities.TchDiscs.Dtos;
using Zalvotia.Ics.SafetyActivities.FileManage;

namespace Zalvotia.Ics.SafetyActivities.TchDiscs.Exporting;

public interface ITchDiscExcelExporter
{
    Task<FileInfoModel> ExportToFile(List<TchDiscDto> tchDiscs);
}

/*
 * Contract for exporting MettingDto items into a file, returned asynchronously as a FileInfoModel.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Zalvotia.Ics.SafetyActivities.FileManage;
using Zalvotia.Ics.SafetyActivities.Mettings.Dtos;

namespace Zalvotia.Ics.SafetyActivities.Mettings.Exporting;

public interface IMettingExcelExporter
{
    Task<FileInfoModel> ExportToFile(List<MettingDto> mettings);
}

/*
 * Contract for exporting a list of EduTrainingDto items into a file, returned asynchronously as a
 * FileInfoModel.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Zalvotia.Ics.SafetyActivities.EduTrainings.Dtos;
using Zalvotia.Ics.SafetyActivities.FileManage;

namespace Zalvotia.Ics.SafetyActivities.EduTrainings.Exporting;

public interface IEduTrainingExcelExporter
{
    Task<FileInfoModel> ExportToFile(List<EduTrainingDto> eduTrainings);
}

/*
 * Builds a SettingProfileDto from the WebCgi.JudgeProfileSetting response and hands the
 * constructor's callback to the base class. GetResult copies the birth year, month and day and the
 * job detail as strings. It then has GetJobList turn the job_list object into JobListDto entries
 * and records the flagged job as SelectJob. Parsing also has a session side effect: the flagged
 * job is written to SessionManager.CommentSend.Job.
 */
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// プロフィール設定データアクセスオブジェクト
/// </summary>
public class SettingProfileDao : AbstractVFHttpConnectDicDao<SettingProfileDto>
{
    private int SelectJobIndex;

    public SettingProfileDao(System.Action<SettingProfileDto> callback) : base(callback)
    {
    }

    protected override IVFCgi Cgi
    {
        get { return WebCgi.JudgeProfileSetting; }
    }

    protected override SettingProfileDto GetResult(VFJsonDictionary result)
    {
        // A missing or empty response yields null rather than a DTO with blank fields.
        if (result == null || result.Count == 0) return null;

        SettingProfileDto dto = new SettingProfileDto();
        dto.BirthYear = result.GetString(JsonKey.birth_year, string.Empty);
        dto.BirthMonth = result.GetString(JsonKey.birth_month, string.Empty);
        dto.BirthDay = result.GetString(JsonKey.birth_day, string.Empty);
        dto.JobDetail = result.GetString(JsonKey.job_detail, string.Empty);
        dto.JobList = GetJobList(result.GetJsonDic(JsonKey.job_list));
        if (dto.JobList != null)
        {
            // If several jobs carry the selected flag, the last one in list order becomes
            // SelectJob.
            foreach (JobListDto job in dto.JobList)
            {
                if (job.IsSelect) dto.SelectJob = job;
            }
        }
        return dto;
    }

    private IList<JobListDto> GetJobList(VFJsonDictionary record)
    {
        if (record == null) return null;

        IList<JobListDto> list = new List<JobListDto>();
        // Entries are added in SortedKeys order, and the key strings themselves are not stored on
        // the DTOs.
        foreach (string key in record.SortedKeys)
        {
            VFJsonDictionary json = record.GetJsonDic(key);
            JobListDto dto = new JobListDto();
            dto.JobId = json.GetInt(JsonKey.job_id, 0);
            dto.JobName = json.GetString(JsonKey.job_name, string.Empty);
            dto.IsSelect = json.GetBool(JsonKey.selected_flag, false);
            // This runs during parsing, so the session job changes as soon as a response is read;
            // with several flagged jobs the last in sorted order wins, matching SelectJob.
            if (dto.IsSelect) SessionManager.CommentSend.Job = dto;
            list.Add(dto);
        }

        return list;
    }

    private enum JsonKey
    {
        birth_year,
        birth_month,
        birth_day,
        job_detail,
        job_list,
        sort_number,
        job_id,
        job_name,
        selected_flag,
    }
}

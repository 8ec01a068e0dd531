using System;
using System.Collections.Generic;

/// <summary>
/// プロフィール設定情報格納DTO
/// </summary>
public class SettingProfileDto
{

	/// <summary>職種リスト情報</summary>
	public IList<JobListDto> JobList { get; set; }

	/// <summary>選択職業情報</summary>
	public JobListDto SelectJob { get; set; }

    /// <summary>会社名</summary>
    public String JobDetail { get; set; }

    /// <summary>年齢</summary>
    public Int32 Age { get; set; }

    /// <summary>生年月日(年)</summary>
    public String BirthYear { get; set; }

    /// <summary>生年月日(月)</summary>
    public String BirthMonth { get; set; }

    /// <summary>生年月日(日)</summary>
    public String BirthDay { get; set; }
}

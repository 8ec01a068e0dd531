/*
 * Each Create call passes the background file name, level count and close callback to a newly made
 * build helper.
 */
using UnityEngine;

public class OtokoZukanLvUpPopup : IMyPagePopup
{
	public string BackgroundFileName { get; set; }
	public int AfterLvCount { get; set; }

	public void Create( System.Action afterClosePopup )
	{
		OtokoZukanLvUpBuildHelper helper = new OtokoZukanLvUpBuildHelper();

		helper.Create( BackgroundFileName, AfterLvCount, afterClosePopup );
	}
}

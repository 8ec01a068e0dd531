using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// One texture per choice, A to D, matching the order of the forecast choice indices.
/// </summary>
public class JudgeStatusForecastDto {
	
	/// <summary>
	///	予想A.
	/// </summary>
	public IVFTexture ApproachA { get; set; }

	/// <summary>
	///	予想B.
	/// </summary>
	public IVFTexture ApproachB { get; set; }
	
	/// <summary>
	///	予想C.
	/// </summary>
	public IVFTexture ApproachC { get; set; }
	
	/// <summary>
	///	予想D.
	/// </summary>
	public IVFTexture ApproachD { get; set; }
}

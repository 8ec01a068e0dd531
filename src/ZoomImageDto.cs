using System;
using LANNEZO.Core;

/// <summary>
/// A dto class to use instead of arguments.
/// </summary>
public class ZoomImageDto
{
	/// <summary>
	/// StartPosition.
	/// </summary>
	public VFPosition StartPosition { get; set; }

    /// <summary>
    /// Image.
    /// </summary>
    public IVFTexture Image { get; set; }

    /// <summary>
    /// Callback.
    /// </summary>
    public Action Callback { get; set; }

    /// <summary>
    /// A message to display at the bar.
    /// </summary>
    public string Title { get; set; }
}

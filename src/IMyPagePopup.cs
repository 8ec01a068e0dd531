using System;

/// <summary>
/// A popup that My Page shows in order; Create opens it and calls afterClosePopup when it closes.
/// </summary>
public interface IMyPagePopup
{
	void Create(Action afterClosePopup);
}

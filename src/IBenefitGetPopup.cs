using System;

/// <summary>
/// A benefit popup that the campaign benefit scene shows in order; Create opens it and calls
/// afterClosePopup when it closes.
/// </summary>
public interface IBenefitGetPopup
{
	void Create(Action afterClosePopup);
}

using System;

/// <summary>
/// One effect of a search; Create shows it and calls callback when it ends. IsMaskDestroy tells
/// whether the search mask goes away for this effect.
/// </summary>
public interface ISearchEffect
{
	bool IsMaskDestroy { get; }

	void Create(Action callback);
}

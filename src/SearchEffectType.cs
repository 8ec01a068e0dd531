/// <summary>
/// Search effect kind; the value is the effect_type column of m_effect.
/// </summary>
public enum SearchEffectType
{
	Notice = 1,
	Feeling = 2,
	GetEvidence = 3,
	Comment = 4,
}

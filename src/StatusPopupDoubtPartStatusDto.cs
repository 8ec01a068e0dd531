/*
 * Carries four flags saying which endings of one episode are cleared.
 */
using UnityEngine;

public class StatusPopupDoubtPartStatusDto
{
    public StatusPopupDoubtPartStatusDto()
    {
    }

    public bool IsTrueEndClear { get; set; }
    public bool IsSecretEndClear { get; set; }
    public bool IsLoveEndClear { get; set; }
    public bool IsDameoEndClear { get; set; }
}

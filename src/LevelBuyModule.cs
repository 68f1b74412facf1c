/*
 * BaseModule subclass passing null to its base, with empty start and dispose overrides.
 */
using PrireLin.Managers.Helper;
using UnityEngine;

public class LevelBuyModule : BaseModule
{
    #region Constructors
    public LevelBuyModule() : base(null) { }
    #endregion

    #region Methods
    protected override void _Start() { }

    protected override void _Dispose() { }
    #endregion
}

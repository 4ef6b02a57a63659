/// <summary>
/// None is 0 and so the default of an unset field.
/// </summary>
public enum ADCVideoZoneType
{
    /// <summary>
    /// None 
    /// </summary>
    None = 0,
    /// <summary>
    /// An interstitial ad.
    /// </summary>
    Interstitial = 1,
    /// <summary>
    /// A video that provides in game rewards.
    /// </summary>
    V4VC = 2
}

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// NotReady is 0, so a default value reads as not ready.
    /// </summary>
    public enum AdapterState
    {
        /// <summary> The adapter is not ready.</summary>
        NotReady = 0,

        /// <summary> The adapter is ready.</summary>
        Ready = 1,
    }
}

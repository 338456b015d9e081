using GooglePlayGames.Native.PInvoke;

namespace GooglePlayGames
{
    using System;
    using GooglePlayGames.BasicApi;
    using GooglePlayGames.OurUtils;

    /// <summary>
    /// This interface provides the mockability to simulate the native invocation.
    /// </summary>
    internal interface IClientImpl
    {
        TokenClient CreateTokenClient(bool reset);

        /// <summary>
        /// The IntPtr arguments are raw native client pointers. GetPlayerStats returns a status
        /// code and the stats through its callback.
        /// </summary>
        void SetGravityForPopups(IntPtr apiClient, Gravity gravity);
        PlatformConfiguration CreatePlatformConfiguration(PlayGamesClientConfiguration clientConfig);
        void GetPlayerStats(IntPtr apiClientPtr, Action<CommonStatusCodes, PlayerStats> callback);
    }
}

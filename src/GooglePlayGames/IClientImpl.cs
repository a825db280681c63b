/*
 * Declares internal contracts for platform-specific client code. One factory builds the platform
 * configuration and a token client for a given player, and one call queries player stats
 * asynchronously through a native API client pointer.
 */
namespace GooglePlayGames
{
    using System;
    using GooglePlayGames.BasicApi;
    using GooglePlayGames.BasicApi.Events;
    using GooglePlayGames.BasicApi.Multiplayer;
    using GooglePlayGames.BasicApi.Nearby;
    using GooglePlayGames.Native;
    using GooglePlayGames.Native.PInvoke;

    /// <summary>
    /// The reported progress for an id is a double, and the outcome is passed to the supplied bool
    /// callback.
    /// </summary>
    internal delegate void ReportProgress(
        string id, double progress, Action<bool> callback);

    internal interface IClientImpl
    {
        PlatformConfiguration CreatePlatformConfiguration();

        TokenClient CreateTokenClient(string playerId, bool reset);

        void GetPlayerStats(
            IntPtr apiClientPtr,
            Action<CommonStatusCodes, PlayerStats> callback);
    }

    internal interface TokenClient
    {
        string GetEmail();

        /// <summary>
        /// This is the callback-based counterpart of the blocking GetEmail above; it also passes a
        /// status code with the email.
        /// </summary>
        void GetEmail(Action<CommonStatusCodes, string> callback);

        string GetAccessToken();

        void GetIdToken(string serverClientId, Action<string> idTokenCallback);

        void SetRationale(string rationale);
    }
}

/*
 * Sign-in token contract: setters choose what to request (auth code, email, id token, scopes,
 * account name, web client id, hidden popups), NeedsToRun tells whether fetching is needed,
 * FetchTokens reports an int, and getters return the results.
 */
namespace GooglePlayGames
{
    using System;

    internal interface TokenClient
    {
        string GetEmail();
        string GetAuthCode();
        string GetIdToken();
        void Signout();
        void SetRequestAuthCode(bool flag, bool forceRefresh);
        void SetRequestEmail(bool flag);
        void SetRequestIdToken(bool flag);
        void SetWebClientId(string webClientId);
        void SetAccountName(string accountName);
        void AddOauthScopes(string[] scopes);
        void SetHidePopups(bool flag);
        bool NeedsToRun();
        void FetchTokens(Action<int> callback);
    }
}

/*
 * Exposes whether an operation succeeded and its numeric status code.
 */
using GooglePlayGames.BasicApi;

namespace Com.Google.Android.Gms.Common.Api
{
    public interface Status
    {
        bool isSuccess();
        int getStatusCode();
    }
}

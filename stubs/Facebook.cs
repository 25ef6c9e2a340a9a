// Stand-in for the Facebook SDK (Facebook.Unity), a sign-in service: nothing reaches Facebook. Init
// initializes, a login signs a stand-in user in with the asked permissions, and a share is printed
// and reported done with no post id.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Facebook.Unity
{
    public interface ILoginResult { }

    public interface IShareResult
    {
        bool Cancelled { get; }
        string Error { get; }
        string PostId { get; }
    }

    class Result : ILoginResult, IShareResult
    {
        public bool Cancelled => false;
        public string Error => null;
        public string PostId => null;
    }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken;
        public string UserId;
        public List<string> Permissions;
    }

    public static class FB
    {
        public static bool IsInitialized, IsLoggedIn;

        public static void Init(Action onInitComplete, Action<bool> onHideUnity)
        {
            IsInitialized = true;
            onInitComplete();
        }

        public static void ActivateApp() { }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, Action<ILoginResult> callback)
        {
            AccessToken.CurrentAccessToken = new AccessToken { UserId = "stand-in user", Permissions = permissions.ToList() };
            IsLoggedIn = true;
            callback(new Result());
        }

        public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL, Action<IShareResult> callback)
        {
            Console.WriteLine("share " + contentURL);
            callback(new Result());
        }
    }
}

#if UNITY_5_3 || UNITY_5_3_OR_NEWER
using UnityEngine.SceneManagement;
#endif

namespace Twitter
{
    public delegate void RequestTokenCallback(bool success, RequestTokenResponse response);

    public delegate void AccessTokenCallback(bool success, AccessTokenResponse response);

    public delegate void PostTweetCallback(bool success);
}

// Stands in for the plugins the game was built with (Google Play Games and Twitter): only the
// types that the game's plugin files name, with no members, since none is called.
namespace GooglePlayGames.BasicApi
{
    public interface OnStateLoadedListener { }
}

namespace Twitter
{
    public class RequestTokenResponse { }

    public class AccessTokenResponse { }
}

// Stand-in for the Google Play Games plug-in: the app state client interface that
// src/GooglePlayGames implements for unsupported platforms. Nothing here talks to a server.
namespace GooglePlayGames.BasicApi
{
  public interface AppStateClient {
    void LoadState(int slot, GooglePlayGames.OurUtils.OnStateLoadedListener listener);
    void UpdateState(int slot, byte[] data, GooglePlayGames.OurUtils.OnStateLoadedListener listener);
  }
}

namespace GooglePlayGames.OurUtils
{
  /// <summary>Told when app state has loaded; the game calls none of its members.</summary>
  public interface OnStateLoadedListener {
  }
}

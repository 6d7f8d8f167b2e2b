using GooglePlayGames.Native;

namespace GooglePlayGames.BasicApi.SavedGame
{
	/// <summary>
	/// Determines whether a snapshot can be read from cache vs.
	/// requiring a connection to the snapshot service.
	/// </summary>
	public enum DataSource
	{
		/// <summary>
		/// A cached snapshot may be used without connecting to the service.
		/// </summary>
		ReadCacheOrNetwork,

		/// <summary>
		/// Always goes to the snapshot service.
		/// </summary>
		ReadNetworkOnly,
	}
}

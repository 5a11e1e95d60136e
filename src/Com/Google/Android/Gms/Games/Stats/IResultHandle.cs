namespace Com.Google.Android.Gms.Games.Stats
{
	/// <summary>
	/// A handle to a result that has no typed wrapper, such as the player stats.
	/// </summary>
	public interface IResultHandle
	{
	}
}

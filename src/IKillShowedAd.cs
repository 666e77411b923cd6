/// <summary>
/// Contract for dismissing an ad that is currently showing.
/// </summary>
public interface IKillShowedAd
{
	void KillShowedAd();
}

/// <summary>
/// Video contract that reports whether every placement is cached.
/// </summary>
public interface IManyPlacementsVideo
{
	bool AreAllPlacementCached();
}

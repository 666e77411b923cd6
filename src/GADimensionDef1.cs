/// <summary>
/// Analytics dimension values: music on or off, plus two AB test labels.
/// </summary>
public enum GADimensionDef1
{
	MusicSettings_On = 0,
	MusicSettings_Off = 1,
	AB_level_test_100818 = 2,
	AB_level_test_100817 = 3
}

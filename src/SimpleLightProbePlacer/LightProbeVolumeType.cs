/*
 * Declares two volume types, Fixed (0) and Float (1).
 */
namespace SimpleLightProbePlacer
{
	public enum LightProbeVolumeType
	{
		Fixed,
		Float
	}
}

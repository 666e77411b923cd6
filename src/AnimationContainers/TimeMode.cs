/*
 * Two namespaces declare identical RealTime and GameTime enums with matching values.
 */
namespace AnimationContainers
{
    public enum TimeMode
    {
        RealTime = 0,
        GameTime = 1
    }
}

namespace AnimationContainersPMGUI
{
    public enum TimeMode
    {
        RealTime = 0,
        GameTime = 1
    }
}

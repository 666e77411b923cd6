/*
 * Seven string constants, each valued as its own name, are set apart by blank lines into FPS,
 * memory counter, tester GUI and banner animation groups.
 */
namespace BRANODEX.Utils
{
    public class PMRemoteParameters
    {
        public const string PM_SHOW_FPS = "PM_SHOW_FPS";
        public const string PM_FPS_FRQ = "PM_FPS_FRQ";
        public const string PM_FPS_POS = "PM_FPS_POS";

        public const string PM_MEM_COUNTER_SHOW = "PM_MEM_COUNTER_SHOW";
        public const string PM_MEM_COUNTER_POS = "PM_MEM_COUNTER_POS";

        public const string PM_TESTER_GUI_ON = "PM_TESTER_GUI_ON";

        public const string PM_MG_FIRST_BANNER_ANIM = "PM_MG_FIRST_BANNER_ANIM";
    }
}

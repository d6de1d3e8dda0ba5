/*
 * Enumerates ten file kinds as named values, implicitly numbered zero through nine.
 */
namespace WelleRia
{
    public enum FileType
    {
        MPEG_1,
        MPEG_2,
        VideoCD,
        SVCD,
        DVD,
        MPEG_AVI,
        WMV9_GENERIC,
        WMV9_PMC,
        PSP,
        iPod
    }
}

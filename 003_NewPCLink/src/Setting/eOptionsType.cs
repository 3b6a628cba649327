/*
 * Names the settings option pages, numbered implicitly from 0 (TargetRange) to 5 (TeleHealth).
 */
namespace NewPCLink.Setting
{    public enum OptionsTypeEnum
    {
        TargetRange,
        Display,
        Bolus,
        Manual,
        About,
        TeleHealth
    }
}

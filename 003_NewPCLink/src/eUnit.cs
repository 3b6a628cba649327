/*
 * Gives internal byte unit enums the same numbers as WeightUnitEnum and HeightUnitEnum.
 */
namespace NewPCLink
{   
    internal enum eUnitWeight : byte
    {
        kg = 0,
        pound = 1
    }

    internal enum eUnitHeight : byte
    {
        cm = 0,
        inch = 1
    }
}

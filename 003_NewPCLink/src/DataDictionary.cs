/*
 * Holds enums for connection ways, meter types, the last-import flag, support status and gender.
 * The byte-backed gender values start with Male at 0. The import flag and support status give
 * explicit numbers, with Unread at 2 beyond plain yes/no.
 */
namespace NewPCLink
{
    internal enum ConWay_Status
    {
        BLE,
        HID,
        RS232

    }   
    
    public enum eMeterType
    {
        MP = 0,
        BP = 1,
        _2in1 = 2,
        Irt = 3
    }
    
    public enum eLastImport
    {
        Last_Import = 1,
        Not_Last_Import = 0
    }

    internal enum Support_Status
    {
        No_Support = 0,
        Support = 1,
        Unread = 2
    }

    internal enum eGender : byte
    {
        Male = 0,
        Female = 1,
        Unspecified = 2
    }          
}

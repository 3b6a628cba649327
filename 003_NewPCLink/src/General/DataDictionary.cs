/*
 * Defines byte-backed weight and height unit enums with 0 as the metric unit. Also defines a
 * struct of five string fields for patient and meter identity, which all default to null.
 */
using System.Windows.Forms;

namespace NewPCLink.General
{
    public enum WeightUnitEnum : byte
    {
        kg = 0,
        pound = 1
    }

    public enum HeightUnitEnum : byte
    {
        cm = 0,
        inch = 1
    }

    public struct PatientStructure
    {
        public string pid;
        public string acct;
        public string ppwd;
        public string meterType;
        public string meterSN;
    }

}

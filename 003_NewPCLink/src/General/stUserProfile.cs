/*
 * Plain data holder for one user's profile, with public fields and no behavior. Numbers not set
 * stay zero, strings start empty, and Birthday starts at the day the object is created.
 */
using System;
using NewMSChart.Define;
using NewPCLink.General;

namespace NewPCLink
{
    /// <summary>
    /// One user profile (table UserProfile): targets in mg/dL, their converted copies (_1, _2), bolus and units.
    /// </summary>
    public class stUserProfile
    {
        public int UserNo;
        public string UserID = string.Empty;
        public DateTime Birthday = DateTime.Today;
        internal eGender Gender = eGender.Unspecified;
        /// <summary>
        /// Null means no value was set; the other numeric fields have no such state and default to
        /// zero.
        /// </summary>
        public float? Height, Weight;
        public HeightUnitEnum HeightUnit;
        public WeightUnitEnum WeightUnit;
        public bool IsClearRecord, IsPowerOff;
        public int TG_BGGen_Lo, TG_BGGen_Hi, TG_BGAC_Lo, TG_BGAC_Hi, TG_BGPC_Lo, TG_BGPC_Hi;
        public int TG_BGExercise_Lo, TG_BGExercise_Hi, TG_BGFast_Lo, TG_BGFast_Hi, TG_BGBedTime_Lo, TG_BGBedTime_Hi;
        public int TG_CHOL_Lo, TG_CHOL_Hi;
        public decimal TG_KT_Lo, TG_KT_Hi, TG_UA_Lo, TG_UA_Hi, TG_Lac_Lo, TG_Lac_Hi, TG_TG_Lo, TG_TG_Hi;
        public decimal TG_BGGen_Lo_1, TG_BGGen_Hi_1, TG_BGAC_Lo_1, TG_BGAC_Hi_1, TG_BGPC_Lo_1, TG_BGPC_Hi_1;
        public decimal TG_BGExercise_Lo_1, TG_BGExercise_Hi_1, TG_BGFast_Lo_1, TG_BGFast_Hi_1, TG_BGBedTime_Lo_1, TG_BGBedTime_Hi_1;
        public decimal TG_CHOL_Lo_1, TG_CHOL_Hi_1, TG_TG_Lo_1, TG_TG_Hi_1;
        /// <summary>
        /// The _2 uric acid bounds are int, unlike the decimal _1 copies of the other targets.
        /// </summary>
        public int TG_UA_Lo_2, TG_UA_Hi_2;
        public float B_MaxDose, B_DIA, B_ISF, B_ICR;
        public int B_BGTarget;
        public UnitEnum BGUnit, KTUnit, CHOLUnit, UAUnit, LACUnit, HbUnit, HCTUnit, TGUnit;
        public string BP_Unit = "", IRT_Unit = "", WS_Unit = "", Notes = "", sIconFormat = "";
        public int userIcon;
    }
}

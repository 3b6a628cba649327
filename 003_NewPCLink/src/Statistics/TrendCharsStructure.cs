// Diary overlays shown on the trend charts.
namespace NewPCLink.Statistics
{
    public struct TrendCharsStructure
    {
        public bool bCarbs, bExercise, bMedicine, bInjection;
    }
}

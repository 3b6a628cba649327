// BG tag filter flags (one per meal tag).
namespace NewPCLink.Statistics
{
    public class BGFilterTagClass
    {
        public bool bGen, bAC, bPC, bExercise, bBedTime, bFasting;
    }
}

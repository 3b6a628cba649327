// Shows the stored custom range; picking the range is a later issue (placeholder members throw).
namespace NewPCLink.Statistics
{
    public class uc_QueryDateCustom : uc_QueryDate
    {
        internal delegate void Reply_Event();
        internal event Reply_Event Reply;
    }
}

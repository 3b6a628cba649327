namespace NewPCLink.UpDate
{
    /// <summary>
    /// The updater's downloader under the main program's name; the main program skips no file when unzipping.
    /// </summary>
    public class UP_Internet : MyLink_Update.Internet
    {
        public UP_Internet() : base("")
        {
        }
    }
}

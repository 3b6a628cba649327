/*
 * Gives account-creation results explicit byte codes, with a gap before OtherError (9) and
 * NoResult at 255. Also lists upload outcomes.
 */
namespace NewPCLink.General
{    
    public enum CreateAccResult : byte
    {
        Success = 0,
        XMLFormatError = 1,
        ContentError = 2,
        Duplicate = 3,
        OtherError = 9,
        NoResult = 255
    }

    public enum UploadStatus
    {
        Success = 0,
        Fail = 1,
        NetworkError = 2
    }
}

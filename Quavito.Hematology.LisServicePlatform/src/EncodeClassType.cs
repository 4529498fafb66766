/*
 * Numbers the kinds of encoded data sections, from Service at 0 through ScanningCommentAttributes
 * at 9.
 */
namespace Quavito.Hematology.LisServicePlatform
{
    public enum EncodeClassType : int
    {
        Service = 0,

        Attributes = 1,

        Params = 2,

        Hist = 3,

        Scatter = 4,

        Alerts = 5,

        Chroma = 6,

        HemaGraph = 7,
        
        ScanningParams = 8,

        ScanningCommentAttributes = 9
    }
}

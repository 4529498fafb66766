/*
 * Holds the jpeg extension and the ImDt folder name for image files.
 */
namespace Quavito.Hematology.LisServicePlatform
{
    public class HemaImgWord
    {
        public const string ImgFileExtesion = "jpeg";

        public const string ImgFolderName = "ImDt";

        public HemaImgWord()
        {
        }
    }
}

/*
 * Lets a task either print or preview through a given PrintFun.
 */
using PrintPlatform.PrintFun;

namespace LabXpertDmuClient
{
    public interface IPrintTask
    {
        void Print(PrintFun printFun);
        void Preview(PrintFun printFun);
    }
}

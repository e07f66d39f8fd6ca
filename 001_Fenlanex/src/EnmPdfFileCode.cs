/*
 * Three members without explicit values, so they take 0, 1 and 2 in declaration order.
 */
namespace FenlaNex
{
    public enum EnmPdfFileCode
    {
        PDFViewer,
        FragmentUserManual,
        DeInstall,
    }
}

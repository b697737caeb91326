/*
 * Extends the name contract with a read-only temporary name and file URL.
 */
namespace SalesApp
{
    public interface IPreviewDocument : IHasNameField
    {
        string TempName { get; }
        string FileUrl { get; }
    }
}

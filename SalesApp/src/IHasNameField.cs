/*
 * Contract for any object that exposes a readable and writable name.
 */
namespace SalesApp
{
    public interface IHasNameField
    {
        string Name { get; set; }
    }
}

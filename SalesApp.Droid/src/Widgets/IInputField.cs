using SalesApp.Modules.ProductCatalogue;

namespace SalesApp.Droid.Widgets
{
    /// <summary>
    /// One form input bound to a field of a document request. Save writes the input's value into
    /// the request's meta under Field.Id.
    /// </summary>
    public interface IInputField
    {
        InfoField Field { get; set; }
        DocumentRequest Request { get; set; }
        void Save();
    }
}

namespace SalesApp.Droid.Adapters.CategoryAdapter
{
    /// <summary>
    /// A product row of the home list. The image is an http URL or an android.resource URI.
    /// </summary>
    public class CategoryChildModel
    {
        public CategoryChildModel(string imageUrl, string name)
        {
            ImageUrl = imageUrl;
            Name = name;
        }

        public string ImageUrl { get; private set; }

        public string Name { get; private set; }

        public bool Selected { get; set; }
    }
}

namespace SalesApp.Droid.Adapters.CategoryAdapter
{
    /// <summary>
    /// A category row of the home list: its name and how many products it holds.
    /// </summary>
    public class CategoryHeaderModel
    {
        public CategoryHeaderModel(string name, int productCount)
        {
            Name = name;
            ProductCount = productCount;
        }

        public string Name { get; private set; }

        public int ProductCount { get; private set; }
    }
}

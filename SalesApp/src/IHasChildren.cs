/*
 * Contract for an object with an id and a kind that lists its children as strings.
 */
using System.Collections.Generic;

namespace SalesApp
{
    public interface IHasChildren<T>
    {
        string Id { get; set; }
        string Kind { get; set; }
        List<string> JsonChildren { get; }
    }
}

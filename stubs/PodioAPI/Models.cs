// Stand-in for the Podio .NET client's models: the objects that its services hand out.
using System.Collections.Generic;

namespace PodioAPI.Models
{
    public class Item
    {
        public int ItemId { get; set; }

        public string Title { get; set; }

        /// <summary>
        /// The item's field values by field name.
        /// </summary>
        public Dictionary<string, string> Fields { get; set; }
    }

    public class FilteredItems
    {
        public List<Item> Items { get; set; }
    }

    public class Application
    {
        public int AppId { get; set; }

        public string Name { get; set; }
    }

    public class Space
    {
        public int SpaceId { get; set; }

        public string Name { get; set; }
    }

    public class Organization
    {
        public string Name { get; set; }

        public List<Space> Spaces { get; set; }
    }
}

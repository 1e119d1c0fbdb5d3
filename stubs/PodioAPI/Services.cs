// Stand-in for the Podio .NET client's services: each call works on the JSON file named by
// PODIO_DATA, as the signed-in user of its connection.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using PodioAPI.Models;

namespace PodioAPI
{
    public class ItemService
    {
        private readonly Podio podio;

        internal ItemService(Podio podio)
        {
            this.podio = podio;
        }

        public Item GetItem(int itemId)
        {
            return podio.Item(podio.Load(), itemId).ToObject<Item>();
        }

        /// <summary>
        /// Stores the item's title and the field values that it carries; other fields stay.
        /// </summary>
        public void UpdateItem(Item item)
        {
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }
            var data = podio.Load();
            var stored = podio.Item(data, item.ItemId);
            stored["title"] = item.Title;
            if (stored["fields"] == null)
            {
                stored["fields"] = new JObject();
            }
            foreach (var field in item.Fields ?? new Dictionary<string, string>())
            {
                stored["fields"][field.Key] = field.Value;
            }
            podio.Save(data);
        }

        /// <summary>
        /// The app's items from <paramref name="offset" />, at most <paramref name="limit" />.
        /// </summary>
        public FilteredItems FilterItems(int appId, int limit, int offset)
        {
            var data = podio.Load();
            podio.App(data, appId);
            return new FilteredItems
            {
                Items = data["items"].Where(i => (int)i["appId"] == appId).Skip(offset).Take(limit)
                    .Select(i => i.ToObject<Item>()).ToList()
            };
        }
    }

    public class ApplicationService
    {
        private readonly Podio podio;

        internal ApplicationService(Podio podio)
        {
            this.podio = podio;
        }

        public List<Application> GetAppsBySpace(int spaceId)
        {
            var data = podio.Load();
            podio.Space(data, spaceId);
            return data["apps"].Where(a => (int)a["spaceId"] == spaceId).Select(a => a.ToObject<Application>()).ToList();
        }
    }

    public class OrganizationService
    {
        private readonly Podio podio;

        internal OrganizationService(Podio podio)
        {
            this.podio = podio;
        }

        /// <summary>
        /// The organisations that the signed-in user is a member of, with their workspaces.
        /// </summary>
        public List<Organization> GetOrganizations()
        {
            var data = podio.Load();
            return podio.Organizations(data).Select(o => o.ToObject<Organization>()).ToList();
        }
    }

    public class CommentService
    {
        private readonly Podio podio;

        internal CommentService(Podio podio)
        {
            this.podio = podio;
        }

        public void AddCommentToObject(string type, int id, string text)
        {
            if (type != "item")
            {
                throw new ArgumentException($"Comments on '{type}' are not supported.", nameof(type));
            }
            var data = podio.Load();
            var item = podio.Item(data, id);
            if (item["comments"] == null)
            {
                item["comments"] = new JArray();
            }
            ((JArray)item["comments"]).Add(new JObject { ["text"] = text });
            podio.Save(data);
        }
    }
}

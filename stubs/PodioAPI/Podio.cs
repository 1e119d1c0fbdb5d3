// Stand-in for the Podio .NET client: a small working replacement whose service state is one JSON
// file, named by the environment variable PODIO_DATA, read on each call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PodioAPI
{
    public class Podio
    {
        private readonly string clientId;
        private readonly string clientSecret;
        private string username;

        public Podio(string clientId, string clientSecret)
        {
            this.clientId = clientId;
            this.clientSecret = clientSecret;
            ItemService = new ItemService(this);
            ApplicationService = new ApplicationService(this);
            OrganizationService = new OrganizationService(this);
            CommentService = new CommentService(this);
        }

        public ItemService ItemService { get; }

        public ApplicationService ApplicationService { get; }

        public OrganizationService OrganizationService { get; }

        public CommentService CommentService { get; }

        /// <summary>
        /// Signs the user in; throws when the client or the user's password is wrong.
        /// </summary>
        public void AuthenticateWithPassword(string username, string password)
        {
            // This stub checks the client and the user against the data file and keeps only the
            // username, which Load then requires; the real client instead posts them to Podio's
            // OAuth token endpoint and keeps the token that it gets back.
            var data = Read();
            if (!data["clients"].Any(c => (string)c["id"] == clientId && (string)c["secret"] == clientSecret))
            {
                throw new UnauthorizedAccessException("The client id or client secret is wrong.");
            }
            if (!data["users"].Any(u => (string)u["username"] == username && (string)u["password"] == password))
            {
                throw new UnauthorizedAccessException("The username or password is wrong.");
            }
            this.username = username;
        }

        /// <summary>
        /// The service's state, for a connection that has signed in.
        /// </summary>
        internal JObject Load()
        {
            if (username == null)
            {
                throw new InvalidOperationException("The connection has not signed in.");
            }
            return Read();
        }

        internal void Save(JObject data)
        {
            File.WriteAllText(DataPath(), data.ToString(Formatting.Indented));
        }

        internal IEnumerable<JToken> Organizations(JObject data)
        {
            return data["organizations"].Where(o => o["members"].Values<string>().Contains(username));
        }

        internal JToken Space(JObject data, int spaceId)
        {
            var organization = data["organizations"].FirstOrDefault(o => o["spaces"].Any(s => (int)s["spaceId"] == spaceId))
                ?? throw new KeyNotFoundException($"Workspace {spaceId} was not found.");
            if (!Organizations(data).Contains(organization))
            {
                throw new UnauthorizedAccessException($"Workspace {spaceId} is not accessible.");
            }
            return organization["spaces"].First(s => (int)s["spaceId"] == spaceId);
        }

        internal JToken App(JObject data, int appId)
        {
            var app = data["apps"].FirstOrDefault(a => (int)a["appId"] == appId)
                ?? throw new KeyNotFoundException($"App {appId} was not found.");
            Space(data, (int)app["spaceId"]);
            return app;
        }

        internal JToken Item(JObject data, int itemId)
        {
            var item = data["items"].FirstOrDefault(i => (int)i["itemId"] == itemId)
                ?? throw new KeyNotFoundException($"Item {itemId} was not found.");
            App(data, (int)item["appId"]);
            return item;
        }

        private static JObject Read()
        {
            return JObject.Parse(File.ReadAllText(DataPath()));
        }

        private static string DataPath()
        {
            return Environment.GetEnvironmentVariable("PODIO_DATA")
                ?? throw new InvalidOperationException("PODIO_DATA does not name the service's data file.");
        }
    }
}

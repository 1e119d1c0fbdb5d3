/*
 * Checks each activity on a fresh copy of the sample data: every test signs in through Maria(),
 * which runs the Connect activity, then invokes one activity with inputs bound by name and reads
 * its outputs by name. The expected names and ids come from the sample file, so changing that file
 * changes what these tests must assert. Tests that change data read it back, through a new GetItem
 * run or straight from the JSON file, to see what was actually stored.
 */
using System.Activities;
using Newtonsoft.Json.Linq;
using PodioAPI.Models;
using Xunit;

namespace TALDAVIO.Podio.Activities.Tests
{
    public class ActivityTests : ScratchDataTest
    {
        [Fact]
        public void ConnectSignsInForTheOtherActivities()
        {
            var podio = Maria();

            // Calling a service directly works only because Connect signed the connection in; Load
            // throws for a connection that has not signed in.
            Assert.Equal("Example Trading", podio.OrganizationService.GetOrganizations()[0].Name);
        }

        [Fact]
        public void GetWorkspacesListsTheOrganisationsWorkspaces()
        {
            var outputs = Invoke(new GetWorkspaces { PodioConnection = new InArgument<PodioAPI.Podio>() }, ("PodioConnection", Maria()));

            Assert.Equal(new[] { "Sales", "Support" }, ((Space[])outputs["Workspaces"]).Select(s => s.Name));
        }

        [Fact]
        public void GetAppsInWorkspaceListsTheAppsOfAWorkspaceObject()
        {
            var activity = new GetAppsInWorkspace { PodioConnection = new InArgument<PodioAPI.Podio>(), Workspace = new InArgument<Space>() };

            // Only SpaceId is set on the workspace object, so the activity has to go by the id;
            // workspace 5002 is expected to hold the single app 7003.
            var outputs = Invoke(activity, ("PodioConnection", Maria()), ("Workspace", new Space { SpaceId = 5002 }));

            Assert.Equal(new[] { 7003 }, ((Application[])outputs["Apps"]).Select(a => a.AppId));
        }

        [Fact]
        public void GetAppItemsListsTheItemsOfAnAppId()
        {
            var activity = new GetAppItems { PodioConnection = new InArgument<PodioAPI.Podio>(), AppId = new InArgument<string>() };

            // Here the app is given as its id in text through AppId, rather than as an App object.
            var outputs = Invoke(activity, ("PodioConnection", Maria()), ("AppId", "7001"));

            Assert.Equal(new[] { "Acme Corp", "Globex" }, ((Item[])outputs["Items"]).Select(i => i.Title));
        }

        [Fact]
        public void GetItemFetchesAnItemByItsId()
        {
            var item = GetItem(Maria(), "90003");

            Assert.Equal("Acme renewal", item.Title);
            // Field values come back as text in the Fields dictionary, so the number is compared
            // as a string.
            Assert.Equal("12000", item.Fields["value"]);
        }

        [Fact]
        public void UpdateItemSavesTheChangedTitleAndFields()
        {
            var podio = Maria();
            var item = GetItem(podio, "90002");
            item.Title = "Globex Corporation";
            // A title and one field are changed on the fetched item; the contact field is left
            // alone and must still hold its old value after the save.
            item.Fields["status"] = "Won";

            Invoke(new UpdateItem { PodioConnection = new InArgument<PodioAPI.Podio>(), Item = new InArgument<Item>() },
                ("PodioConnection", podio), ("Item", item));

            // A new GetItem run re-reads the data file, so this checks what was written, not the
            // object that was changed.
            var saved = GetItem(podio, "90002");
            Assert.Equal("Globex Corporation", saved.Title);
            Assert.Equal("Won", saved.Fields["status"]);
            Assert.Equal("Hank Scorpio", saved.Fields["contact"]);
        }

        [Fact]
        public void AddCommentCommentsOnAnItemObject()
        {
            var activity = new AddComment { PodioConnection = new InArgument<PodioAPI.Podio>(), Comment = new InArgument<string>(), Item = new InArgument<Item>() };

            // The item is given as an object with only ItemId set, the other side of the Item and
            // ItemID pair.
            Invoke(activity, ("PodioConnection", Maria()), ("Comment", "Sent the quote."), ("Item", new Item { ItemId = 90004 }));

            // No service hands out comments, so the file is read directly; item 90004 already had
            // one comment, and the new one must come after it.
            var comments = JObject.Parse(File.ReadAllText(DataPath))["items"].Single(i => (int)i["itemId"] == 90004)["comments"];
            Assert.Equal(new[] { "Reproduced.", "Sent the quote." }, comments.Select(c => (string)c["text"]));
        }

        private static Item GetItem(PodioAPI.Podio podio, string itemId)
        {
            // A new activity is built for each call, with the id passed as text.
            var activity = new GetItem { PodioConnection = new InArgument<PodioAPI.Podio>(), ItemID = new InArgument<string>() };
            return (Item)Invoke(activity, ("PodioConnection", podio), ("ItemID", itemId))["Item"];
        }
    }
}

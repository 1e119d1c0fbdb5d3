/*
 * Checks the rules the activities keep outside the plain path: validation of their argument
 * bindings, ContinueOnError, a failed sign-in, a malformed id, the size of a listed page, a user
 * with no organisation, and the resource lookup of the names shown in the designer. Each test runs
 * on its own scratch copy of the sample data, so the test that adds items can rewrite the file
 * without touching the others.
 */
using System.Activities;
using System.ComponentModel;
using Newtonsoft.Json.Linq;
using PodioAPI.Models;
using Xunit;

namespace TALDAVIO.Podio.Activities.Tests
{
    public class RuleTests : ScratchDataTest
    {
        [Fact]
        public void ValidationRefusesAnExclusivePairBoundTwiceOrNotAtAllAndAMissingInput()
        {
            // Validation runs before any input is bound, so these activities are invoked with no
            // inputs; the validation errors come out as one InvalidWorkflowException whose message
            // joins them.
            var bothBound = new AddComment
            {
                PodioConnection = new InArgument<PodioAPI.Podio>(),
                Comment = new InArgument<string>(),
                Item = new InArgument<Item>(),
                ItemID = new InArgument<string>()
            };
            // GetAppsInWorkspace gets no workspace input at all, and UpdateItem gets no Item.
            var noneBound = new GetAppsInWorkspace { PodioConnection = new InArgument<PodioAPI.Podio>() };
            var inputMissing = new UpdateItem { PodioConnection = new InArgument<PodioAPI.Podio>() };

            Assert.Contains("Forbidden combination", Assert.Throws<InvalidWorkflowException>(() => Invoke(bothBound)).Message);
            Assert.Contains("Forbidden combination", Assert.Throws<InvalidWorkflowException>(() => Invoke(noneBound)).Message);
            Assert.Contains("must have at least one argument", Assert.Throws<InvalidWorkflowException>(() => Invoke(inputMissing)).Message);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void ContinueOnErrorDecidesWhetherAFailureEndsTheWorkflow(bool continueOnError)
        {
            var activity = new GetItem
            {
                PodioConnection = new InArgument<PodioAPI.Podio>(),
                ItemID = new InArgument<string>(),
                ContinueOnError = new InArgument<bool>()
            };
            // Item 12345 is not in the data, so the lookup throws KeyNotFoundException; with
            // ContinueOnError true it is swallowed and the Item output is never set, so the
            // outputs hold null for it.
            var run = () => Invoke(activity, ("PodioConnection", Maria()), ("ItemID", "12345"), ("ContinueOnError", continueOnError));

            if (continueOnError)
            {
                Assert.Null(run()["Item"]);
            }
            else
            {
                // The exception keeps its own type rather than arriving inside an
                // AggregateException, because EndExecute reads the task through
                // GetAwaiter().GetResult().
                Assert.Throws<KeyNotFoundException>(run);
            }
        }

        [Fact]
        public void ConnectRefusesAWrongPassword()
        {
            // With a wrong password, the UnauthorizedAccessException thrown by sign-in must come
            // out of Connect.
            Assert.Throws<UnauthorizedAccessException>(() => Connect("maria@example.com", "maria-pass2"));
        }

        [Fact]
        public void AnItemIdThatIsNotANumberFails()
        {
            var activity = new AddComment { PodioConnection = new InArgument<PodioAPI.Podio>(), Comment = new InArgument<string>(), ItemID = new InArgument<string>() };

            // The id text ends in a letter, so it cannot be read as a number, and the
            // FormatException must reach the caller.
            Assert.Throws<FormatException>(() => Invoke(activity, ("PodioConnection", Maria()), ("Comment", "Hi"), ("ItemID", "90001x")));
        }

        [Fact]
        public void GetAppItemsReturnsTheFirstThirtyItemsOnly()
        {
            // Thirty-five items are appended to app 7002 in the scratch file before the activity
            // runs, so there are more than thirty to cut from.
            var data = JObject.Parse(File.ReadAllText(DataPath));
            var items = (JArray)data["items"];
            for (var itemId = 1; itemId <= 35; itemId++)
            {
                items.Add(new JObject { ["itemId"] = itemId, ["appId"] = 7002, ["title"] = $"Deal {itemId}" });
            }
            File.WriteAllText(DataPath, data.ToString());
            var activity = new GetAppItems { PodioConnection = new InArgument<PodioAPI.Podio>(), App = new InArgument<Application>() };

            var listed = (Item[])Invoke(activity, ("PodioConnection", Maria()), ("App", new Application { AppId = 7002 }))["Items"];

            // Items keep file order: the one item that app 7002 already has, 90003, comes first
            // and the added ones follow, so thirty items end at 29 and items 30 to 35 are left
            // out.
            Assert.Equal(new[] { 90003 }.Concat(Enumerable.Range(1, 29)), listed.Select(i => i.ItemId));
        }

        [Fact]
        public void GetWorkspacesFailsForAUserInNoOrganisation()
        {
            // This user signs in but belongs to no organisation; the test expects
            // ArgumentOutOfRangeException, not an empty list of workspaces.
            var guest = Connect("guest@example.com", "guest-pass")["PodioConnection"];

            Assert.Throws<ArgumentOutOfRangeException>(() => Invoke(new GetWorkspaces { PodioConnection = new InArgument<PodioAPI.Podio>() }, ("PodioConnection", guest)));
        }

        [Fact]
        public void NamesAreReadFromTheResources()
        {
            // TypeDescriptor reads the localized attributes, so these are the resource texts for
            // the given resource names, or the names themselves where a text is missing.
            var itemId = TypeDescriptor.GetProperties(typeof(GetItem))["ItemID"];

            Assert.Equal("Item ID", itemId.DisplayName);
            Assert.Equal("Input", itemId.Category);
            Assert.Equal("Get Item", TypeDescriptor.GetAttributes(typeof(GetItem)).OfType<DisplayNameAttribute>().Single().DisplayName);
        }
    }
}

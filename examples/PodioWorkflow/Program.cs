// Runs the seven activities one after another, as the robot runs a workflow: each activity's
// outputs are handed to the next one's inputs. PODIO_DATA names the service's data file.
using System.Activities;
using System.Net;
using PodioAPI.Models;
using TALDAVIO.Podio.Activities;

// Exactly six arguments are needed, in the order of the usage line; exit code 2 marks a usage
// error, 1 a failed step and 0 a full run.
if (args.Length != 6)
{
    Console.Error.WriteLine("usage: PodioWorkflow <client id> <client secret> <username> <password> <new title> <comment>");
    return 2;
}

try
{
    // Each activity's arguments are created empty and then filled by name from the dictionary; the
    // password goes in as a SecureString built from the plain text argument.
    var connected = WorkflowInvoker.Invoke(
        new Connect
        {
            ClientID = new InArgument<string>(),
            ClientSecret = new InArgument<string>(),
            Username = new InArgument<string>(),
            Password = new InArgument<System.Security.SecureString>()
        },
        new Dictionary<string, object>
        {
            ["ClientID"] = args[0],
            ["ClientSecret"] = args[1],
            ["Username"] = args[2],
            ["Password"] = new NetworkCredential(string.Empty, args[3]).SecurePassword
        });
    // The signed-in connection comes back as an output and is passed, untyped, as the
    // PodioConnection input of every later step.
    var podio = connected["PodioConnection"];
    Console.WriteLine($"Connected as {args[2]}");

    // Only the first workspace, app and item are followed; an empty result at any step makes the
    // indexing or the activity throw, and the run ends with exit code 1.
    var workspaces = (Space[])WorkflowInvoker.Invoke(
        new GetWorkspaces { PodioConnection = new InArgument<PodioAPI.Podio>() },
        new Dictionary<string, object> { ["PodioConnection"] = podio })["Workspaces"];
    foreach (var space in workspaces)
    {
        Console.WriteLine($"Workspace {space.SpaceId}: {space.Name}");
    }

    var apps = (Application[])WorkflowInvoker.Invoke(
        new GetAppsInWorkspace { PodioConnection = new InArgument<PodioAPI.Podio>(), Workspace = new InArgument<Space>() },
        new Dictionary<string, object> { ["PodioConnection"] = podio, ["Workspace"] = workspaces[0] })["Apps"];
    foreach (var app in apps)
    {
        Console.WriteLine($"App {app.AppId}: {app.Name}");
    }

    var items = (Item[])WorkflowInvoker.Invoke(
        new GetAppItems { PodioConnection = new InArgument<PodioAPI.Podio>(), App = new InArgument<Application>() },
        new Dictionary<string, object> { ["PodioConnection"] = podio, ["App"] = apps[0] })["Items"];
    foreach (var listed in items)
    {
        Console.WriteLine($"Item {listed.ItemId}: {listed.Title}");
    }

    // The GetItem activity and its inputs are kept so that the same lookup can run again at the
    // end, after the update and the comment.
    var getItem = new GetItem { PodioConnection = new InArgument<PodioAPI.Podio>(), ItemID = new InArgument<string>() };
    // ItemID takes text, so the numeric id is turned into a string.
    var byId = new Dictionary<string, object> { ["PodioConnection"] = podio, ["ItemID"] = items[0].ItemId.ToString() };
    var item = (Item)WorkflowInvoker.Invoke(getItem, byId)["Item"];
    Console.WriteLine($"Got item {item.ItemId}: {item.Title}");

    // Only the title is changed on the fetched item before it is handed to UpdateItem.
    item.Title = args[4];
    WorkflowInvoker.Invoke(
        new UpdateItem { PodioConnection = new InArgument<PodioAPI.Podio>(), Item = new InArgument<Item>() },
        new Dictionary<string, object> { ["PodioConnection"] = podio, ["Item"] = item });
    Console.WriteLine($"Updated item {item.ItemId}");

    // AddComment gets the item by its id as text here; binding an Item as well would fail
    // validation.
    WorkflowInvoker.Invoke(
        new AddComment { PodioConnection = new InArgument<PodioAPI.Podio>(), Comment = new InArgument<string>(), ItemID = new InArgument<string>() },
        new Dictionary<string, object> { ["PodioConnection"] = podio, ["Comment"] = args[5], ["ItemID"] = item.ItemId.ToString() });
    Console.WriteLine($"Commented on item {item.ItemId}: {args[5]}");

    // Running the same lookup again re-reads the stored item, so the printed title shows what
    // UpdateItem saved.
    item = (Item)WorkflowInvoker.Invoke(getItem, byId)["Item"];
    Console.WriteLine($"Item {item.ItemId} is now: {item.Title}");
    return 0;
}
catch (Exception error)
{
    // Any failing step ends the run here, and only the exception's message is printed.
    Console.Error.WriteLine(error.Message);
    return 1;
}

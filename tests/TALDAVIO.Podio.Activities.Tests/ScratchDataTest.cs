/*
 * xUnit builds a new instance for each test, whose constructor copies podio.json from the test
 * output folder to a new temporary file and points PODIO_DATA at it, and whose Dispose deletes
 * that file. The helpers run an activity with named inputs, or sign in with fixed client
 * credentials and return the outputs or the connection.
 */
using System.Activities;
using System.Net;
using TALDAVIO.Podio.Activities;
using Xunit;

// Every test points PODIO_DATA at its own scratch copy, so none may run beside another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TALDAVIO.Podio.Activities.Tests
{
    /// <summary>
    /// Gives each test a scratch copy of the sample data, and runs activities on it.
    /// </summary>
    public abstract class ScratchDataTest : IDisposable
    {
        /// <summary>
        /// A new GUID for each instance gives every test a file of its own.
        /// </summary>
        protected readonly string DataPath = Path.Combine(Path.GetTempPath(), $"podio-{Guid.NewGuid()}.json");

        protected ScratchDataTest()
        {
            File.Copy(Path.Combine(AppContext.BaseDirectory, "podio.json"), DataPath);
            Environment.SetEnvironmentVariable("PODIO_DATA", DataPath);
        }

        public void Dispose()
        {
            File.Delete(DataPath);
        }

        protected static IDictionary<string, object> Invoke(Activity activity, params (string Name, object Value)[] inputs)
        {
            // The inputs become the name-keyed dictionary that WorkflowInvoker binds; giving one
            // name twice makes ToDictionary throw.
            return WorkflowInvoker.Invoke(activity, inputs.ToDictionary(i => i.Name, i => i.Value));
        }

        protected static IDictionary<string, object> Connect(string username, string password)
        {
            var connect = new Connect
            {
                ClientID = new InArgument<string>(),
                ClientSecret = new InArgument<string>(),
                Username = new InArgument<string>(),
                Password = new InArgument<System.Security.SecureString>()
            };
            // These client credentials must match a client in the sample data, or every sign-in
            // fails.
            return Invoke(connect, ("ClientID", "taldavio-robot"), ("ClientSecret", "robot-secret-1"), ("Username", username),
                ("Password", new NetworkCredential(string.Empty, password).SecurePassword));
        }

        protected static PodioAPI.Podio Maria()
        {
            return (PodioAPI.Podio)Connect("maria@example.com", "maria-pass")["PodioConnection"];
        }
    }
}

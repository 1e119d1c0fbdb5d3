/*
 * Creates a Podio client from an app's client id and secret, logs it in with a username and
 * password, and outputs the authenticated PodioAPI.Podio object. Each of the other Podio
 * activities here takes such an object as its PodioConnection input, so this activity has to run
 * before them in a workflow. CacheMetadata makes all four credential arguments mandatory at design
 * time. Authentication happens inside ExecuteAsync before the result delegate is returned, so the
 * output is assigned only when the login call returns without throwing.
 */
using System;
using System.Activities;
using System.Threading;
using System.Threading.Tasks;
using TALDAVIO.Podio.Activities.Properties;
using PodioAPI;
using UiPath.Shared.Activities;
using UiPath.Shared.Activities.Localization;

namespace TALDAVIO.Podio.Activities
{
	[LocalizedDisplayName(nameof(Resources.Connect_DisplayName))]
	[LocalizedDescription(nameof(Resources.Connect_Description))]
	public class Connect : ContinuableAsyncCodeActivity
	{     

        #region Properties

        /// <summary>
        /// If set, continue executing the remaining activities even if the current activity has failed.
        /// </summary>
        [LocalizedCategory(nameof(Resources.Common_Category))]
        [LocalizedDisplayName(nameof(Resources.ContinueOnError_DisplayName))]
        [LocalizedDescription(nameof(Resources.ContinueOnError_Description))]
        public override InArgument<bool> ContinueOnError { get; set; }

        [LocalizedDisplayName(nameof(Resources.Connect_ClientID_DisplayName))]
        [LocalizedDescription(nameof(Resources.Connect_ClientID_Description))]
        [LocalizedCategory(nameof(Resources.Authentication_Category))]
        public InArgument<string> ClientID { get; set; }

        [LocalizedDisplayName(nameof(Resources.Connect_ClientSecret_DisplayName))]
        [LocalizedDescription(nameof(Resources.Connect_ClientSecret_Description))]
        [LocalizedCategory(nameof(Resources.Authentication_Category))]
        public InArgument<string> ClientSecret { get; set; }

        [LocalizedDisplayName(nameof(Resources.Connect_Username_DisplayName))]
        [LocalizedDescription(nameof(Resources.Connect_Username_Description))]
        [LocalizedCategory(nameof(Resources.Authentication_Category))]
        public InArgument<string> Username { get; set; }

        /// <summary>
        /// Held as a SecureString and turned into plain text only at the moment it is handed to the
        /// login call.
        /// </summary>
        [LocalizedDisplayName(nameof(Resources.Connect_Password_DisplayName))]
        [LocalizedDescription(nameof(Resources.Connect_Password_Description))]
        [LocalizedCategory(nameof(Resources.Authentication_Category))]
        public InArgument<System.Security.SecureString> Password { get; set; }

        /// <summary>
        /// Receives the client after a successful login; later activities make their service calls
        /// through this same object.
        /// </summary>
        [LocalizedDisplayName(nameof(Resources.Connect_PodioConnection_DisplayName))]
        [LocalizedDescription(nameof(Resources.Connect_PodioConnection_Description))]
        [LocalizedCategory(nameof(Resources.Output_Category))]
        public OutArgument<PodioAPI.Podio> PodioConnection { get; set; }

        #endregion

        #region Constructors

        public Connect()
        {
        }

        #endregion

        #region Protected Methods

        protected override void CacheMetadata(CodeActivityMetadata metadata)
        {
            if (ClientID == null) metadata.AddValidationError(string.Format(TALDAVIO.Podio.Activities.Properties.Resources.ValidationValue_Error, nameof(ClientID)));
            if (ClientSecret == null) metadata.AddValidationError(string.Format(TALDAVIO.Podio.Activities.Properties.Resources.ValidationValue_Error, nameof(ClientSecret)));
            if (Username == null) metadata.AddValidationError(string.Format(TALDAVIO.Podio.Activities.Properties.Resources.ValidationValue_Error, nameof(Username)));
            if (Password == null) metadata.AddValidationError(string.Format(TALDAVIO.Podio.Activities.Properties.Resources.ValidationValue_Error, nameof(Password)));
            base.CacheMetadata(metadata);
        }

        protected override async Task<Action<AsyncCodeActivityContext>> ExecuteAsync(AsyncCodeActivityContext context, CancellationToken cancellationToken)
        {
	        var clientId = ClientID.Get(context);
	        var clientSecret = ClientSecret.Get(context);
	        var username = Username.Get(context);
	        var password = Password.Get(context);
			// The client is built with the app credentials first; the user login that follows runs
			// on this instance.
			var podio = new PodioAPI.Podio(clientId, clientSecret);
			
			// A NetworkCredential with an empty user name is used only to unwrap the SecureString
			// into the plain string that AuthenticateWithPassword takes.
			podio.AuthenticateWithPassword(username, new System.Net.NetworkCredential(string.Empty, password).Password);

			// The output is written through ctx, the context handed to the returned delegate, not
			// through the context used above.
			return (ctx) => {
				PodioConnection.Set(ctx, podio);
			};
	    }

	    #endregion
    }
}

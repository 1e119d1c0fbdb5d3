/*
 * Lists the Podio applications inside one workspace (a Podio space) and outputs them as an
 * Application array. The workspace comes either from a Space object or from its id as text.
 * CacheMetadata requires exactly one of those and a bound connection. ExecuteAsync works out the
 * numeric space id and asks the application service for the apps in that space; the returned
 * delegate converts the result to an array for Apps. The Space objects that GetWorkspaces outputs
 * fit the Workspace input directly.
 */
using System;
using System.Activities;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TALDAVIO.Podio.Activities.Properties;
using PodioAPI;
using PodioAPI.Models;
using UiPath.Shared.Activities;
using UiPath.Shared.Activities.Localization;

namespace TALDAVIO.Podio.Activities
{
	[LocalizedDisplayName(nameof(Resources.GetAppsInWorkspace_DisplayName))]
	[LocalizedDescription(nameof(Resources.GetAppsInWorkspace_Description))]
	public class GetAppsInWorkspace : ContinuableAsyncCodeActivity
	{     

        #region Properties

        /// <summary>
        /// If set, continue executing the remaining activities even if the current activity has failed.
        /// </summary>
        [LocalizedCategory(nameof(Resources.Common_Category))]
        [LocalizedDisplayName(nameof(Resources.ContinueOnError_DisplayName))]
        [LocalizedDescription(nameof(Resources.ContinueOnError_Description))]
        public override InArgument<bool> ContinueOnError { get; set; }

        [LocalizedDisplayName(nameof(Resources.GetAppsInWorkspace_PodioConnection_DisplayName))]
        [LocalizedDescription(nameof(Resources.GetAppsInWorkspace_PodioConnection_Description))]
        [LocalizedCategory(nameof(Resources.Input_Category))]
        public InArgument<PodioAPI.Podio> PodioConnection { get; set; }

        /// <summary>
        /// Parsed with int.Parse at run time, so it must be digits within the int range, e.g. "987"
        /// gives space id 987.
        /// </summary>
        [LocalizedDisplayName(nameof(Resources.GetAppsInWorkspace_WorkspaceId_DisplayName))]
        [LocalizedDescription(nameof(Resources.GetAppsInWorkspace_WorkspaceId_Description))]
        [LocalizedCategory(nameof(Resources.Input_Category))]
        [OverloadGroup("Workspace")]
        public InArgument<string> WorkspaceId { get; set; }

        [LocalizedDisplayName(nameof(Resources.GetAppsInWorkspace_Workspace_DisplayName))]
        [LocalizedDescription(nameof(Resources.GetAppsInWorkspace_Workspace_Description))]
        [LocalizedCategory(nameof(Resources.Input_Category))]
        [OverloadGroup("Workspace")]
        public InArgument<Space> Workspace { get; set; }

        /// <summary>
        /// Set only in the returned delegate, after GetAppsBySpace has returned; if that call
        /// throws, this is left unassigned.
        /// </summary>
        [LocalizedDisplayName(nameof(Resources.GetAppsInWorkspace_Apps_DisplayName))]
        [LocalizedDescription(nameof(Resources.GetAppsInWorkspace_Apps_Description))]
        [LocalizedCategory(nameof(Resources.Output_Category))]
        public OutArgument<Application[]> Apps { get; set; }

        #endregion

        #region Constructors

        public GetAppsInWorkspace()
        {
        }

        #endregion

        #region Protected Methods

        protected override void CacheMetadata(CodeActivityMetadata metadata)
        {
            if (PodioConnection == null) metadata.AddValidationError(string.Format(TALDAVIO.Podio.Activities.Properties.Resources.ValidationValue_Error, nameof(PodioConnection)));
            // Exclusive-or rule: both unset or both set gives one error naming Workspace and
            // WorkspaceId.
            if((Workspace == null && WorkspaceId == null) || (Workspace != null && WorkspaceId != null)) metadata.AddValidationError(string.Format(TALDAVIO.Podio.Activities.Properties.Resources.ValidationExclusiveProperties_Error, nameof(Workspace), nameof(WorkspaceId)));
            base.CacheMetadata(metadata);
        }

        protected override async Task<Action<AsyncCodeActivityContext>> ExecuteAsync(AsyncCodeActivityContext context, CancellationToken cancellationToken)
        {
	        var connection = PodioConnection.Get(context);
            // A non-null Space value supplies its SpaceId; a null Workspace value falls through to
            // parsing WorkspaceId.
            var spaceId = Workspace.Get(context) is Space space ? space.SpaceId : int.Parse(WorkspaceId.Get(context));
            // The call is made before returning, so the delegate below captures a result that is
            // already fetched.
            var apps = connection.ApplicationService.GetAppsBySpace(spaceId);
			return (ctx) => {
				Apps.Set(ctx, apps.ToArray());
			};
	    }

	    #endregion
    }
}

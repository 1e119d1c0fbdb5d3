/*
 * Outputs the workspaces (spaces) of the first organization the connection can see. The
 * organization service returns the organizations and index 0 is taken; its Spaces collection is
 * copied to an array in the returned delegate. Only PodioConnection is checked at design time,
 * since there is no other input.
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
	[LocalizedDisplayName(nameof(Resources.GetWorkspaces_DisplayName))]
	[LocalizedDescription(nameof(Resources.GetWorkspaces_Description))]
	public class GetWorkspaces : ContinuableAsyncCodeActivity
	{     

        #region Properties

        /// <summary>
        /// If set, continue executing the remaining activities even if the current activity has failed.
        /// </summary>
        [LocalizedCategory(nameof(Resources.Common_Category))]
        [LocalizedDisplayName(nameof(Resources.ContinueOnError_DisplayName))]
        [LocalizedDescription(nameof(Resources.ContinueOnError_Description))]
        public override InArgument<bool> ContinueOnError { get; set; }

        [LocalizedDisplayName(nameof(Resources.GetWorkspaces_PodioConnection_DisplayName))]
        [LocalizedDescription(nameof(Resources.GetWorkspaces_PodioConnection_Description))]
        [LocalizedCategory(nameof(Resources.Input_Category))]
        public InArgument<PodioAPI.Podio> PodioConnection { get; set; }

        /// <summary>
        /// Holds only the first organization's spaces; spaces in any further organizations are not
        /// included.
        /// </summary>
        [LocalizedDisplayName(nameof(Resources.GetWorkspaces_Workspaces_DisplayName))]
        [LocalizedDescription(nameof(Resources.GetWorkspaces_Workspaces_Description))]
        [LocalizedCategory(nameof(Resources.Output_Category))]
        public OutArgument<Space[]> Workspaces { get; set; }

        #endregion

        #region Constructors

        public GetWorkspaces()
        {
        }

        #endregion

        #region Protected Methods

        protected override void CacheMetadata(CodeActivityMetadata metadata)
        {
            if (PodioConnection == null) metadata.AddValidationError(string.Format(TALDAVIO.Podio.Activities.Properties.Resources.ValidationValue_Error, nameof(PodioConnection)));
            base.CacheMetadata(metadata);
        }

        protected override async Task<Action<AsyncCodeActivityContext>> ExecuteAsync(AsyncCodeActivityContext context, CancellationToken cancellationToken)
        {
	        var connection = PodioConnection.Get(context);
            // Because index 0 is taken, an empty organization list throws here, before anything is
            // output.
            var organization = connection.OrganizationService.GetOrganizations()[0];
			return (ctx) => {
                // ToArray builds a new array from the Spaces collection, so the output array is
                // separate from the organization object's collection.
                Workspaces.Set(ctx, organization.Spaces.ToArray());
			};
	    }

	    #endregion
    }
}

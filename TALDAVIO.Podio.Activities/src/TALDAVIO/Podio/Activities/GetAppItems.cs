/*
 * Fetches items of one Podio application and outputs them as an Item array. The application is
 * named either by an Application object or by its id as text. CacheMetadata requires exactly one
 * of those, plus a bound connection. ExecuteAsync works out the numeric app id and runs the
 * library's item filter with only the app id, limit and offset given. The returned delegate then
 * copies the resulting items into Items.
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
	[LocalizedDisplayName(nameof(Resources.GetAppItems_DisplayName))]
	[LocalizedDescription(nameof(Resources.GetAppItems_Description))]
	public class GetAppItems : ContinuableAsyncCodeActivity
	{     

        #region Properties

        /// <summary>
        /// If set, continue executing the remaining activities even if the current activity has failed.
        /// </summary>
        [LocalizedCategory(nameof(Resources.Common_Category))]
        [LocalizedDisplayName(nameof(Resources.ContinueOnError_DisplayName))]
        [LocalizedDescription(nameof(Resources.ContinueOnError_Description))]
        public override InArgument<bool> ContinueOnError { get; set; }

        [LocalizedDisplayName(nameof(Resources.GetAppItems_PodioConnection_DisplayName))]
        [LocalizedDescription(nameof(Resources.GetAppItems_PodioConnection_Description))]
        [LocalizedCategory(nameof(Resources.Input_Category))]
        public InArgument<PodioAPI.Podio> PodioConnection { get; set; }

        /// <summary>
        /// Text form of the app id, parsed with int.Parse, so "42" becomes 42. Non-numeric text, or
        /// a number outside the int range, throws.
        /// </summary>
        [LocalizedDisplayName(nameof(Resources.GetAppItems_AppId_DisplayName))]
        [LocalizedDescription(nameof(Resources.GetAppItems_AppId_Description))]
        [LocalizedCategory(nameof(Resources.Input_Category))]
        [OverloadGroup("Application")]
        public InArgument<string> AppId { get; set; }

        [LocalizedDisplayName(nameof(Resources.GetAppItems_Items_DisplayName))]
        [LocalizedDescription(nameof(Resources.GetAppItems_Items_Description))]
        [LocalizedCategory(nameof(Resources.Output_Category))]
        public OutArgument<Item[]> Items { get; set; }

        [LocalizedDisplayName(nameof(Resources.GetAppItems_App_DisplayName))]
        [LocalizedDescription(nameof(Resources.GetAppItems_App_Description))]
        [LocalizedCategory(nameof(Resources.Input_Category))]
        [OverloadGroup("Application")]
        public InArgument<Application> App { get; set; }

        #endregion

        #region Constructors

        public GetAppItems()
        {
        }

        #endregion

        #region Protected Methods
        
        protected override void CacheMetadata(CodeActivityMetadata metadata)
        {
            if (PodioConnection == null) metadata.AddValidationError(string.Format(TALDAVIO.Podio.Activities.Properties.Resources.ValidationValue_Error, nameof(PodioConnection)));
            // If both are unbound or both are bound, one error naming App and AppId is added;
            // exactly one bound passes.
            if((App == null && AppId == null) || (App != null && AppId != null)) metadata.AddValidationError(string.Format(TALDAVIO.Podio.Activities.Properties.Resources.ValidationExclusiveProperties_Error, nameof(App), nameof(AppId)));
            base.CacheMetadata(metadata);
        }

        protected override async Task<Action<AsyncCodeActivityContext>> ExecuteAsync(AsyncCodeActivityContext context, CancellationToken cancellationToken)
        {
	        var connection = PodioConnection.Get(context);
            // The pattern match takes AppId from a non-null Application; a null App value falls
            // through to parsing the AppId text.
            var appId = App.Get(context) is Application app ? app.AppId : int.Parse(AppId.Get(context));
            // 30 and 0 go to the limit and offset parameters of FilterItems, so only a first page
            // of up to 30 items is requested.
            var items = connection.ItemService.FilterItems(appId, 30, 0);
			return (ctx) => {
				Items.Set(ctx, items.Items.ToArray());
			};
	    }

	    #endregion
    }
}

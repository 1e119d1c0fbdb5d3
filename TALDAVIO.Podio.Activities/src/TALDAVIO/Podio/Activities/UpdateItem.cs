/*
 * Passes an Item object to the item service's UpdateItem call over an authenticated connection.
 * CacheMetadata requires both the connection and the Item to be bound. The activity has no output,
 * and the returned delegate is empty.
 */
using System;
using System.Activities;
using System.Threading;
using System.Threading.Tasks;
using TALDAVIO.Podio.Activities.Properties;
using PodioAPI;
using PodioAPI.Models;
using UiPath.Shared.Activities;
using UiPath.Shared.Activities.Localization;

namespace TALDAVIO.Podio.Activities
{
	[LocalizedDisplayName(nameof(Resources.UpdateItem_DisplayName))]
	[LocalizedDescription(nameof(Resources.UpdateItem_Description))]
	public class UpdateItem : ContinuableAsyncCodeActivity
	{     

        #region Properties

        /// <summary>
        /// If set, continue executing the remaining activities even if the current activity has failed.
        /// </summary>
        [LocalizedCategory(nameof(Resources.Common_Category))]
        [LocalizedDisplayName(nameof(Resources.ContinueOnError_DisplayName))]
        [LocalizedDescription(nameof(Resources.ContinueOnError_Description))]
        public override InArgument<bool> ContinueOnError { get; set; }

        [LocalizedDisplayName(nameof(Resources.UpdateItem_PodioConnection_DisplayName))]
        [LocalizedDescription(nameof(Resources.UpdateItem_PodioConnection_Description))]
        [LocalizedCategory(nameof(Resources.Input_Category))]
        public InArgument<PodioAPI.Podio> PodioConnection { get; set; }

        /// <summary>
        /// The item is passed as it is: whatever this Item holds when the activity runs is what
        /// UpdateItem receives. GetItem's output has the matching type.
        /// </summary>
        [LocalizedDisplayName(nameof(Resources.UpdateItem_Item_DisplayName))]
        [LocalizedDescription(nameof(Resources.UpdateItem_Item_Description))]
        [LocalizedCategory(nameof(Resources.Input_Category))]
        public InArgument<Item> Item { get; set; }

        #endregion

        #region Constructors

        public UpdateItem()
        {
        }

        #endregion

        #region Protected Methods

        protected override void CacheMetadata(CodeActivityMetadata metadata)
        {
            if (PodioConnection == null) metadata.AddValidationError(string.Format(TALDAVIO.Podio.Activities.Properties.Resources.ValidationValue_Error, nameof(PodioConnection)));
            if (Item == null) metadata.AddValidationError(string.Format(TALDAVIO.Podio.Activities.Properties.Resources.ValidationValue_Error, nameof(Item)));
            base.CacheMetadata(metadata);
        }

        protected override async Task<Action<AsyncCodeActivityContext>> ExecuteAsync(AsyncCodeActivityContext context, CancellationToken cancellationToken)
        {
	        var connection = PodioConnection.Get(context);
            var item = Item.Get(context);
            // The update call runs before returning, so an exception it throws comes out of
            // ExecuteAsync and the empty delegate is never returned.
            connection.ItemService.UpdateItem(item);
            // Nothing is output, so the completion delegate has no work to do.
            return (ctx) => {
			};
	    }

	    #endregion
    }
}

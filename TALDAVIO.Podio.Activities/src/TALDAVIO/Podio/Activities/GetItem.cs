/*
 * Loads a single Podio item by its numeric id and outputs it. CacheMetadata requires the
 * connection and ItemID to be bound. ExecuteAsync parses the id text and fetches the item through
 * the item service, and the returned delegate assigns it to the Item output. The resulting Item
 * can feed AddComment or UpdateItem, which both accept an Item input.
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
	[LocalizedDisplayName(nameof(Resources.GetItem_DisplayName))]
	[LocalizedDescription(nameof(Resources.GetItem_Description))]
	public class GetItem : ContinuableAsyncCodeActivity
	{     

        #region Properties

        /// <summary>
        /// If set, continue executing the remaining activities even if the current activity has failed.
        /// </summary>
        [LocalizedCategory(nameof(Resources.Common_Category))]
        [LocalizedDisplayName(nameof(Resources.ContinueOnError_DisplayName))]
        [LocalizedDescription(nameof(Resources.ContinueOnError_Description))]
        public override InArgument<bool> ContinueOnError { get; set; }

        [LocalizedDisplayName(nameof(Resources.GetItem_PodioConnection_DisplayName))]
        [LocalizedDescription(nameof(Resources.GetItem_PodioConnection_Description))]
        [LocalizedCategory(nameof(Resources.Input_Category))]
        public InArgument<PodioAPI.Podio> PodioConnection { get; set; }

        /// <summary>
        /// Unlike AddComment, there is no Item alternative here, so the id must come as text.
        /// </summary>
        [LocalizedDisplayName(nameof(Resources.GetItem_ItemID_DisplayName))]
        [LocalizedDescription(nameof(Resources.GetItem_ItemID_Description))]
        [LocalizedCategory(nameof(Resources.Input_Category))]
        public InArgument<string> ItemID { get; set; }

        [LocalizedDisplayName(nameof(Resources.GetItem_Item_DisplayName))]
        [LocalizedDescription(nameof(Resources.GetItem_Item_Description))]
        [LocalizedCategory(nameof(Resources.Output_Category))]
        public OutArgument<Item> Item { get; set; }

        #endregion

        #region Constructors

        public GetItem()
        {
        }

        #endregion

        #region Protected Methods
        
        protected override void CacheMetadata(CodeActivityMetadata metadata)
        {
            if (PodioConnection == null) metadata.AddValidationError(string.Format(TALDAVIO.Podio.Activities.Properties.Resources.ValidationValue_Error, nameof(PodioConnection)));
            if (ItemID == null) metadata.AddValidationError(string.Format(TALDAVIO.Podio.Activities.Properties.Resources.ValidationValue_Error, nameof(ItemID)));
            base.CacheMetadata(metadata);
        }

        protected override async Task<Action<AsyncCodeActivityContext>> ExecuteAsync(AsyncCodeActivityContext context, CancellationToken cancellationToken)
        {
	        var connection = PodioConnection.Get(context);
            // int.Parse turns "12345" into 12345. Non-numeric text throws FormatException and
            // values past int.MaxValue throw OverflowException, both before any request is made.
            var itemID = int.Parse(ItemID.Get(context));
            var item = connection.ItemService.GetItem(itemID);
            // The fetched item is captured by the delegate and written through ctx, the context
            // that delegate is called with.
            return (ctx) => {
				Item.Set(ctx, item);
			};
		}

	    #endregion
    }
}

/*
 * Posts a text comment onto one Podio item through an already authenticated PodioAPI.Podio
 * connection. At design time, CacheMetadata requires the connection and comment to be bound, plus
 * exactly one of Item or ItemID. ExecuteAsync then works out a numeric item id from whichever one
 * was given and calls the comment service. The activity has no output: the returned delegate is
 * empty, so completing only means the call returned without throwing.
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
	[LocalizedDisplayName(nameof(Resources.AddComment_DisplayName))]
	[LocalizedDescription(nameof(Resources.AddComment_Description))]
	public class AddComment : ContinuableAsyncCodeActivity
	{     

        #region Properties

        /// <summary>
        /// If set, continue executing the remaining activities even if the current activity has failed.
        /// </summary>
        [LocalizedCategory(nameof(Resources.Common_Category))]
        [LocalizedDisplayName(nameof(Resources.ContinueOnError_DisplayName))]
        [LocalizedDescription(nameof(Resources.ContinueOnError_Description))]
        public override InArgument<bool> ContinueOnError { get; set; }

        [LocalizedDisplayName(nameof(Resources.AddComment_PodioConnection_DisplayName))]
        [LocalizedDescription(nameof(Resources.AddComment_PodioConnection_Description))]
        [LocalizedCategory(nameof(Resources.Input_Category))]
        public InArgument<PodioAPI.Podio> PodioConnection { get; set; }

        [LocalizedDisplayName(nameof(Resources.AddComment_Comment_DisplayName))]
        [LocalizedDescription(nameof(Resources.AddComment_Comment_Description))]
        [LocalizedCategory(nameof(Resources.Input_Category))]
        public InArgument<string> Comment { get; set; }

        /// <summary>
        /// Gives the target through its ItemId field, so an Item output by GetItem, or taken from
        /// GetAppItems' array, can be passed in directly.
        /// </summary>
        [LocalizedDisplayName(nameof(Resources.AddComment_Item_DisplayName))]
        [LocalizedDescription(nameof(Resources.AddComment_Item_Description))]
        [LocalizedCategory(nameof(Resources.Input_Category))]
        [OverloadGroup("Item")]
        public InArgument<Item> Item { get; set; }

        /// <summary>
        /// Text form of the numeric item id. It is parsed with int.Parse at run time, so it must be
        /// digits within the int range, e.g. "12345".
        /// </summary>
        [LocalizedDisplayName(nameof(Resources.AddComment_ItemID_DisplayName))]
        [LocalizedDescription(nameof(Resources.AddComment_ItemID_Description))]
        [LocalizedCategory(nameof(Resources.Input_Category))]
        [OverloadGroup("Item")]
        public InArgument<string> ItemID { get; set; }

        #endregion

        #region Constructors

        public AddComment()
        {
        }

        #endregion

        #region Protected Methods
        
        protected override void CacheMetadata(CodeActivityMetadata metadata)
        {
            if (PodioConnection == null) metadata.AddValidationError(string.Format(TALDAVIO.Podio.Activities.Properties.Resources.ValidationValue_Error, nameof(PodioConnection)));
            if (Comment == null) metadata.AddValidationError(string.Format(TALDAVIO.Podio.Activities.Properties.Resources.ValidationValue_Error, nameof(Comment)));
            // Exclusive-or rule: if both are unbound or both are bound, one error naming the pair
            // is added; exactly one bound passes.
            if((Item == null && ItemID == null) || (Item != null && ItemID != null)) metadata.AddValidationError(string.Format(TALDAVIO.Podio.Activities.Properties.Resources.ValidationExclusiveProperties_Error, nameof(Item), nameof(ItemID)));
            base.CacheMetadata(metadata);
        }

        protected override async Task<Action<AsyncCodeActivityContext>> ExecuteAsync(AsyncCodeActivityContext context, CancellationToken cancellationToken)
        {
	        var connection = PodioConnection.Get(context);
	        var comment = Comment.Get(context);
	        var item = Item.Get(context);
            int itemId;
            // A non-null Item value wins and its ItemId is used. A null value falls back to
            // parsing ItemID, where "12345" becomes 12345 and non-numeric text throws
            // FormatException.
            if(item != null)
            {
                itemId = item.ItemId;
            }
            else
            {
                itemId = int.Parse(ItemID.Get(context));
            }
			// The "item" type string tells the comment service what kind of object itemId refers
			// to.
			connection.CommentService.AddCommentToObject("item", itemId, comment);
			return (ctx) => {
			};
	    }

	    #endregion
    }
}

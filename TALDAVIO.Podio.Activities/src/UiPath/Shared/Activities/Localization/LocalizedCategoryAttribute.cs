using System.ComponentModel;
using UiPath.Shared.Localization;

namespace UiPath.Shared.Activities.Localization
{
    /// <summary>
    /// A category looked up by its resource name; the name itself shows when no text is found.
    /// </summary>
    public class LocalizedCategoryAttribute : CategoryAttribute
    {
        public LocalizedCategoryAttribute(string category) : base(category)
        {
        }

        protected override string GetLocalizedString(string value) => SharedResources.ResourceManager.GetString(value, SharedResources.Culture);
    }
}

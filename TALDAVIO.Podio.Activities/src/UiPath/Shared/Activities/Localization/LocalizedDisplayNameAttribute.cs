using System.ComponentModel;
using UiPath.Shared.Localization;

namespace UiPath.Shared.Activities.Localization
{
    /// <summary>
    /// A display name looked up by its resource name; the name itself shows when no text is found.
    /// </summary>
    public class LocalizedDisplayNameAttribute : DisplayNameAttribute
    {
        public LocalizedDisplayNameAttribute(string displayName) : base(displayName)
        {
        }

        public override string DisplayName => SharedResources.ResourceManager.GetString(DisplayNameValue, SharedResources.Culture) ?? base.DisplayName;
    }
}

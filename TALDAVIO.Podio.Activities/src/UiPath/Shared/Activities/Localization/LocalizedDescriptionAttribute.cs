using System.ComponentModel;
using UiPath.Shared.Localization;

namespace UiPath.Shared.Activities.Localization
{
    /// <summary>
    /// A description looked up by its resource name; the name itself shows when no text is found.
    /// </summary>
    public class LocalizedDescriptionAttribute : DescriptionAttribute
    {
        public LocalizedDescriptionAttribute(string description) : base(description)
        {
        }

        public override string Description => SharedResources.ResourceManager.GetString(DescriptionValue, SharedResources.Culture) ?? base.Description;
    }
}

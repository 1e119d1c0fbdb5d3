using UiPath.Shared.Localization;

namespace UiPath.Shared.Localization {

    internal class SharedResources : TALDAVIO.Podio.Activities.Properties.Resources {
        public SharedResources() {
        }
    }
}

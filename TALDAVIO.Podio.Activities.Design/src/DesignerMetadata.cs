/*
 * Builds an attribute table that attaches a DesignerAttribute to four activity types and publishes
 * it to the workflow designer's global MetadataStore.
 */
using System.Activities.Presentation.Metadata;
using System.ComponentModel;
using TALDAVIO.Podio.Activities.Design.Designers;

namespace TALDAVIO.Podio.Activities.Design
{
    /// <summary>
    /// Pairs each activity with its designer; the studio calls Register when it loads the package.
    /// </summary>
    public class DesignerMetadata : IRegisterMetadata
    {
        public void Register()
        {
            var builder = new AttributeTableBuilder();
            // Each call links one activity type to its designer type, so a new activity needs its
            // own line here.
            builder.AddCustomAttributes(typeof(GetAppsInWorkspace), new DesignerAttribute(typeof(GetAppsInWorkspaceDesigner)));
            builder.AddCustomAttributes(typeof(GetItem), new DesignerAttribute(typeof(GetItemDesigner)));
            builder.AddCustomAttributes(typeof(GetWorkspaces), new DesignerAttribute(typeof(GetWorkspacesDesigner)));
            builder.AddCustomAttributes(typeof(UpdateItem), new DesignerAttribute(typeof(UpdateItemDesigner)));
            // Attributes in the builder apply only once the built table reaches MetadataStore, so
            // lines added after this call take no effect.
            MetadataStore.AddAttributeTable(builder.CreateTable());
        }
    }
}

/*
 * Code-behind for a partial class whose visual content is declared in XAML.
 */
using System.Activities.Presentation.Model;
using System.Linq.Expressions;
using System.Windows;

namespace TALDAVIO.Podio.Activities.Design.Designers
{
    public partial class GetAppsInWorkspaceDesigner
    {
        public GetAppsInWorkspaceDesigner()
        {
            // Builds the XAML-declared elements; they don't exist before this call.
            InitializeComponent();
        }
    }
}

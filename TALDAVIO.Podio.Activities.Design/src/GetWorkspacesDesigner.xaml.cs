/*
 * Constructor-only code-behind; the class's layout comes from its XAML counterpart.
 */
using System.Activities.Presentation.Model;
using System.Linq.Expressions;
using System.Windows;

namespace TALDAVIO.Podio.Activities.Design.Designers
{
    public partial class GetWorkspacesDesigner
    {
        public GetWorkspacesDesigner()
        {
            // Loads the markup-defined elements; until then they are not yet built.
            InitializeComponent();
        }
    }
}

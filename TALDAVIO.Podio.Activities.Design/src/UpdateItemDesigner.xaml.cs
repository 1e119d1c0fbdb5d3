/*
 * Partial class code-behind whose appearance is defined entirely in XAML.
 */
using System.Activities.Presentation.Model;
using System.Linq.Expressions;
using System.Windows;

namespace TALDAVIO.Podio.Activities.Design.Designers
{
    public partial class UpdateItemDesigner
    {
        public UpdateItemDesigner()
        {
            // Instantiates the XAML-declared elements, which don't exist before this call.
            InitializeComponent();
        }
    }
}

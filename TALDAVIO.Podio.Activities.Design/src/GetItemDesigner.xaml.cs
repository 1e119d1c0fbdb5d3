/*
 * Code-behind pairing this partial class with its XAML markup.
 */
using System.Activities.Presentation.Model;
using System.Linq.Expressions;
using System.Windows;

namespace TALDAVIO.Podio.Activities.Design.Designers
{
    public partial class GetItemDesigner
    {
        public GetItemDesigner()
        {
            // Creates the elements the XAML declares, so they exist afterwards.
            InitializeComponent();
        }
    }
}

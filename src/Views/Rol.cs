/*
 * Holds one role entry as five settable strings (identifier, image, title, description and
 * right-arrow value), each unvalidated and null until assigned.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public class Rol
    {
        public string RolId { get; set; }
        public string ImageRol { get; set; }
        public string TitleRol { get; set; }
        public string DescriptionRol { get; set; }
        public string RightArrow { get; set; }

    }
}

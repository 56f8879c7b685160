using RalleLia.ChronosApi.Models;
using RalleLia.ViewModels;
using Xamarin.Forms;

namespace RalleLia.Pages.MultiSelectPages
{
    /// <summary>
    /// Properties of an item on the list
    /// </summary>
    public class MultiSelectUserItem : BaseViewModel
    {
        /// <summary>
        /// Id of the user on the list
        /// </summary>
        long userId;
        public long UserId { get => userId; set => SetProperty(ref userId, value); }

        /// <summary>
        /// Name of the user 
        /// </summary>
        string name;
        public string Name { get => name; set => SetProperty(ref name, value); }

        /// <summary>
        /// True if it is checked
        /// </summary>
        bool isSelected;
        public bool IsSelected { get => isSelected; set => SetProperty(ref isSelected, value); }
    }
}

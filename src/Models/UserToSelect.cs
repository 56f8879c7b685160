/*
 * Selectable user entry that raises PropertyChanged only when IsSelected is set, so bound views
 * follow selection; Id, Name and Disabled raise nothing.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace RalleLia.Models
{
	public class UserToSelect : INotifyPropertyChanged
	{
		public long Id { get; set; }

		public string Name { get; set; }

		public bool Disabled { get; set; }

		private bool isSelected;
		public bool IsSelected
		{
			get { return isSelected; }
			set
			{
				isSelected = value;
				// Raises on every assignment, even when the value is unchanged.
				OnPropertyChanged(nameof(IsSelected));
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}

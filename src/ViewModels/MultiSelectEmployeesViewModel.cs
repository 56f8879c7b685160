/*
 * Lets the user tick employees in a list received through MessagingCenter and sends the whole list
 * back. A "MultiSelectUsersList" message fills Items; tapping a row toggles its IsSelected, and
 * SelectAll sets every item at once. Accept requires at least one ticked item, then publishes
 * "SelectedUsers" and closes the modal page; Cancel only closes it. All three commands share one
 * CanExecute flag, which is cleared while a handler runs.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Xamarin.Forms;

using RalleLia.Exceptions;
using RalleLia.MessageService;

using RalleLia.Resources;
using System.Linq;

namespace RalleLia.ViewModels {
	public class MultiSelectEmployeesViewModel : BaseViewModel {
		#region [Atributos]
		private MessagingService messagingService;

		#endregion
		#region [Propiedades]
		private bool canExecute = true;
		public bool CanExecute {
			get { return canExecute; }
			set {
				SetProperty(ref canExecute, value);
				AcceptCommand.ChangeCanExecute();
				CancelCommand.ChangeCanExecute();
				SelectAllCommand.ChangeCanExecute();
			}
		}
		private ObservableCollection<MultiSelectUserItem> items;
		public ObservableCollection<MultiSelectUserItem> Items {
			get {
				return items;
			}
			set {
				SetProperty(ref items, value);
			}
		}

		private MultiSelectUserItem selectedItem;
		public MultiSelectUserItem SelectedItem {
			get { return selectedItem; }
			set {
				SetProperty(ref selectedItem, value);
				// Toggles the tapped item and writes it back at its own index, so the collection
				// raises a replace change for that row. Selection is then cleared so that tapping
				// the same row again fires the setter. The nested null assignment re-enters this
				// setter but skips this branch. The item must be in Items; otherwise IndexOf gives
				// -1 and the indexer throws.
				if (SelectedItem != null) {
					// Toggle selection
					SelectedItem.IsSelected = !SelectedItem.IsSelected;
					Items[Items.IndexOf(SelectedItem)] = SelectedItem;
					SelectedItem = null;
				}
			}
		}
		#endregion
		#region [Command]
		public Command AcceptCommand { get; }
		public Command CancelCommand { get; }
		public Command SelectAllCommand { get; }
		#endregion

		public INavigation Navigation { get; set; }


		public MultiSelectEmployeesViewModel(MessagingService _messagingService = null) {
			this.messagingService = _messagingService;

			AcceptCommand = new Command(
				execute: async () => await ExecuteAcceptCommand(),
				canExecute: () => CanExecute
				);

			CancelCommand = new Command(
				execute: async () => await ExecuteCancelCommand(),
				canExecute: () => CanExecute
				);

			// The bool comes from the command parameter: true ticks every item and false clears
			// them all.
			SelectAllCommand = new Command<bool>(
				execute: async (bool All) => await ExecuteSelectAllCommand(All),
				canExecute: (bool All) => CanExecute
				);

			// Each message replaces Items with a new collection holding the sent items.
			MessagingCenter.Subscribe<object, List<MultiSelectUserItem>>(this, "MultiSelectUsersList", (sender, args) => {
				Items = new ObservableCollection<MultiSelectUserItem>(args);
			});
		}

		#region [Métodos Privados]
		/// <summary>
		/// Items stays null until the list message arrives. Accept then throws, and the error is
		/// shown as a warning.
		/// </summary>
		private async Task ExecuteAcceptCommand() {
			try {
				CanExecute = false;

				// Check that at least one user is selected in the list
				int usersSelected = Items.Where(w => w.IsSelected).Count();
				// Returning here still runs finally, so the buttons are re-enabled after the
				// notice.
				if (usersSelected == 0) {
					await messagingService.ShowInfoAsync(AppResources.MultiSelectUsersPage_NoUsersSelected);
					return;
				}
				

				// Sends every item, ticked or not, so receivers have to filter on IsSelected. The
				// message goes out before the modal page closes.
				MessagingCenter.Send(this, "SelectedUsers", Items.ToList());
				await Navigation.PopModalAsync();
			} catch (RentariaException ex) {
				await messagingService.ShowMessageAsync(ex);
			} catch (Exception ex) {
				await messagingService.ShowWarningAsync(ex);
			} finally {
				CanExecute = true;
			}
		}

		private async Task ExecuteCancelCommand() {
			try {
				CanExecute = false;
				

				await Navigation.PopModalAsync();
			} catch (RentariaException ex) {
				await messagingService.ShowMessageAsync(ex);
			} catch (Exception ex) {
				await messagingService.ShowWarningAsync(ex);
			} finally {
				CanExecute = true;
			}
		}

		private async Task ExecuteSelectAllCommand(bool All) {
			try {
				CanExecute = false;
				// Sets IsSelected on each item directly; unlike the tap toggle, the items are not
				// written back into the collection.
				foreach(MultiSelectUserItem item in Items) {
					item.IsSelected = All;
				}
			} catch (RentariaException ex) {
				await messagingService.ShowMessageAsync(ex);
			} catch (Exception ex) {
				await messagingService.ShowWarningAsync(ex);
			} finally {
				CanExecute = true;
			}
		}
		#endregion

	}

	/// <summary>
	/// One selectable row: a user id, a name, and the IsSelected flag changed by the tap toggle and
	/// by SelectAll. It derives from BaseViewModel to use SetProperty.
	/// </summary>
	public class MultiSelectUserItem : BaseViewModel {

		private long userId;
		private string name;
		private bool isSelected;

		public long UserId {
			get { return userId; }
			set { SetProperty(ref userId, value); }
		}
		public string Name {
			get { return name; }
			set { SetProperty(ref name, value); }
		}
		public bool IsSelected {
			get { return isSelected; }
			set { SetProperty(ref isSelected, value); }
		}

	}
}

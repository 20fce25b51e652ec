/*
 * Exposes the user name and login state of a shared IUserState to bindings. While the view is
 * shown, it relays the state's change notifications under its own property names.
 */
using System.ComponentModel;
using CYLATRO.WMS.MobileApp.Model.Benutzer;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using System;

namespace CYLATRO.WMS.MobileApp.ViewModel.Components
{
    public class UserStateViewModel : BaseViewModel
    {
        public IUserState UserState { get; }

        public string Username => UserState.Username;

        public bool IsLoggedIn => UserState.IsLoggedIn;

        public UserStateViewModel(IBaseViewModelParams parameters,
                                  IUserState userState) : base(parameters)
        {
            UserState = userState ?? throw new ArgumentNullException(nameof(userState));
        }

        public override void OnAppearing()
        {
            base.OnAppearing();

            // The handler is attached only between OnAppearing and OnDisappearing, so changes made
            // while hidden are not relayed. The getters still read the live state on the next
            // binding refresh. Calling OnAppearing twice without OnDisappearing in between would
            // attach the handler twice.
            UserState.PropertyChanged += UserState_OnPropertyChanged;
        }

        public override void OnDisappearing()
        {
            base.OnDisappearing();

            UserState.PropertyChanged -= UserState_OnPropertyChanged;
        }

        private void UserState_OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only these two property names are translated, and any other change on the user state
            // is ignored.
            if (e.PropertyName == nameof(UserState.Username))
            {
                OnPropertyChanged(nameof(Username));
            }
            else if (e.PropertyName == nameof(UserState.IsLoggedIn))
            {
                OnPropertyChanged(nameof(IsLoggedIn));
            }
        }
    }
}

/*
 * Declares the get-only members of the login view model: a service request of type
 * IFindAllBenutzerServiceRequest, a list of languages, and commands for logging in, refreshing
 * users and opening settings, all fixed once the object is built.
 */
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.Model;
using CYLATRO.MobileApp.Shared.Core.Properties;
using CYLATRO.MobileApp.Shared.Core.Utils;
using CYLATRO.WMS.MobileApp.Domain;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using NotNullAttribute = CYLATRO.MobileApp.Shared.Core.Properties.NotNullAttribute;

namespace CYLATRO.WMS.MobileApp.ViewModel.Startup
{
    public partial class LoginViewModel
    {
        /// <summary>
        /// Written with its full namespace because no using directive above imports it.
        /// </summary>
        public CYLATRO.WMS.MobileApp.Service.Requests.Authorization.IFindAllBenutzerServiceRequest FindAllBenutzerServiceRequest { get; }

        public ObservableRangeCollection<LanguageViewModel> Languages { get; }

        public RelayCommand LoginCommand { get; }

        public RelayCommand RefreshUsersCommand { get; }

        public RelayCommand SettingsCommand { get; }
    }
}

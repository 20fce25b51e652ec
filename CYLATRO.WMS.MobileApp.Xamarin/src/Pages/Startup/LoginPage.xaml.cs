using System;
using Xamarin.Forms;
using CYLATRO.WMS.MobileApp.ViewModel.Startup;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Startup
{   
    /// <summary>
    /// Login/Config page
    /// </summary>
    public partial class LoginPage : ViewModelContentPage
    {  
        /// <summary>
        /// Initializes a new <see cref="LoginPage"/> instance.
        /// </summary>
        public LoginPage()
        {     
            // Creates named elements such as PasswordEntry, so it must run before any handler uses
            // them.
            InitializeComponent();
        }

        /// <summary>
        /// Once a username is selected, focus moves to the password field.
        /// </summary>
        private void Username_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            PasswordEntry.Focus();
        }
    }
}

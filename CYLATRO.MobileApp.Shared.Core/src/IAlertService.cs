/*
 * Void-returning alert contract matching IAlertPresenter, where the cancel action can be omitted
 * in both overloads.
 */
using System;

namespace CYLATRO.MobileApp.Shared.Core
{
    public interface IAlertService
    {
        bool IsDisplayingAlert { get; }

        void DisplayAlert(string title, string message, string cancel, Action cancelAction = null);

        void DisplayAlert(
            string title, 
            string message, 
            string accept, 
            Action acceptAction, 
            string cancel, 
            Action cancelAction = null);
    }
}

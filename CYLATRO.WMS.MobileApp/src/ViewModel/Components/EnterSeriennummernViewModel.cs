/*
 * Collects the serial numbers for an article whose id and quantity come from the shared article
 * entry view model, which also owns the list the entered numbers are stored in. On appearing it
 * sets the required count and, when checking is enabled, loads the article's available numbers
 * through a request whose events are detached again on disappearing. Each submit, typed or
 * scanned, is checked for an input command, for duplicates and against the available list.
 * Accepted numbers are inserted at the top and removed from the available list. Once the required
 * count is reached, the entry view model is told the input is finished.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Model;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.WMS.MobileApp.Model.Seriennummer;
using CYLATRO.WMS.MobileApp.Service.Requests.Artikelzustand;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Info;

namespace CYLATRO.WMS.MobileApp.ViewModel.Components
{
    public class EnterSeriennummernViewModel : PageViewModel
    {
        private readonly IArtikelEingabeViewModel _artikelEingabe;
        private string _mengentext;
        private string _seriennummer;

        /// <summary>
        /// Set when a number is submitted while the available list is still empty under checking;
        /// the load handler then repeats the submit.
        /// </summary>
        private bool _submitSeriennummerWhenVerfügbareSeriennummernLoaded;

        public EnterSeriennummernViewModel(
            IPageViewModelParams parameters,
            IGetSeriennummernByArtikel getSeriennummernByArtikel,
            IArtikelEingabeViewModel artikelEingabe) : base(parameters)
        {
            _artikelEingabe = artikelEingabe ?? throw new ArgumentNullException(nameof(artikelEingabe));
            GetSeriennummernByArtikel = getSeriennummernByArtikel ?? throw new ArgumentNullException(nameof(getSeriennummernByArtikel));

            DoPlayReadySoundOnAppearing = true;
            
            Title = LocalizationProvider.Localize("EnterSeriennummern_Title");
            SeriennummerTitle = LocalizationProvider.Localize("EnterSeriennummern_Seriennummer");
            SubmitSeriennummerButtonText = LocalizationProvider.Localize("EnterSeriennummern_SubmitSeriennummer_Button_Text");
            ErfasstTitle = LocalizationProvider.Localize("EnterSeriennummern_Erfasst_Title");

            SubmitSeriennummerCommand = CreateCommand(SubmitSeriennummer);
            DeleteCommand = CreateCommand(DeleteSerinenummer);

            // This collection is also the object locked around each read and change of the
            // available numbers.
            VerfügbareSeriennummern = new ObservableRangeCollection<string>();
        }

        /// <summary>
        ///     Title of content with seriennummer as text.
        /// </summary>
        public string SeriennummerTitle { get; }

        /// <summary>
        ///     Text of button which is responsible for submitting an entered seriennummer
        /// </summary>
        public string SubmitSeriennummerButtonText { get; }

        /// <summary>
        ///     Title of content with entered seriennummer as text.
        /// </summary>
        public string ErfasstTitle { get; }

        /// <summary>Available Seriennummern which can get submitted or selected</summary>
        public ObservableRangeCollection<string> VerfügbareSeriennummern { get; }

        /// <summary>
        ///  Whether entered Seriennummern are checked against the available ones.
        /// </summary>
        public bool CheckVerfügbareSeriennummern { get; set; }


        /// <summary>
        ///     Command to submit the entered Seriennummer
        /// </summary>
        public RelayCommand SubmitSeriennummerCommand { get; }

        /// <summary>
        ///     Command to delete an entered Seriennummer
        /// </summary>
        public RelayCommand DeleteCommand { get; }


        /// <summary>
        ///     Gets the request which is responsible for getting the available seriennummern
        /// </summary>
        public IGetSeriennummernByArtikel GetSeriennummernByArtikel { get; }

        /// <summary>
        ///     Text showing the amount of seriennummern which has to be entered to proceed.
        /// </summary>
        public string Mengentext
        {
            get => _mengentext;
            private set => Set(ref _mengentext, value);
        }
        
        /// <summary>
        ///     Gets amount of Seriennummern which has to be entered to proceed.
        /// </summary>
        public int MengeSeriennummern { get; private set; }

        /// <summary>
        ///     The user's input for <see cref="EnteredSeriennummer"/>
        /// </summary>
        public string Seriennummer
        {
            get => _seriennummer;
            set => HandleInput(ref _seriennummer, value, SubmitSeriennummerCommand);
        }

        /// <summary>
        ///     Contains all entered Seriennummern
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<EnteredSeriennummer> Seriennummern => _artikelEingabe.Seriennummern;

        /// <inheritdoc />
        public override void Reset()
        {
            base.Reset();
            // Clearing the input text on reset leaves already entered numbers, which live in the
            // article entry view model, untouched.
            Seriennummer = string.Empty;
        }

        /// <inheritdoc />
        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);

            // A key of zero or less skips focus, the required count and loading altogether.
            var artikelKey = _artikelEingabe.ArtikelId;
            if (artikelKey > 0)
            {
                DesiredFocusIdentifier = nameof(Seriennummer);
                // The quantity from the article entry becomes the number of serial numbers
                // required, e.g. a quantity of 3 requires three entries.
                MengeSeriennummern = Convert.ToInt32(_artikelEingabe.Stueckzahl);
                SetMengenText();
                if (CheckVerfügbareSeriennummern)
                {
                    lock (VerfügbareSeriennummern)
                    {
                        VerfügbareSeriennummern.Clear();
                        // Clearing the list and the deferred-submit flag before the reload keeps
                        // results and pending submits of an earlier appearance from being used.
                        _submitSeriennummerWhenVerfügbareSeriennummernLoaded = false;
                        GetSeriennummernByArtikel.ArtikelId = artikelKey;
                        // These handlers are attached here and removed again in OnDisappearing.
                        GetSeriennummernByArtikel.OnSucceeded += GetSeriennummernByArtikel_OnSucceeded;
                        GetSeriennummernByArtikel.OnThrewException += ExceptionHandler.HandleException;
                        GetSeriennummernByArtikel.Refresh();
                    }
                }
            }
        }

        /// <inheritdoc />
        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);
            
            // A pending load is cancelled before the handlers are removed, so no result arrives
            // after leaving the page.
            GetSeriennummernByArtikel.Cancel();

            GetSeriennummernByArtikel.OnSucceeded -= GetSeriennummernByArtikel_OnSucceeded;
            GetSeriennummernByArtikel.OnThrewException -= ExceptionHandler.HandleException;
        }

        /// <inheritdoc />
        protected override void HandleBluetoothInputInMainThread(string input)
        {
            Seriennummer = input;
            // A scanned value is treated like typed input followed by an immediate submit.
            SubmitSeriennummerCommand.ExecuteIfCan(null, true);
        }

        /// <summary>
        ///     Validates after entering the last Seriennummer and then returns the result to the artikelviewmodel
        /// </summary>
        protected void SubmitSeriennummer()
        {
            // HasEnteredAllSeriennummern
            if (SeriennummernEntered())
            {
                // Submitting once the required count is reached only reports completion again and
                // ignores the input.
                return;
            }

            if (string.IsNullOrWhiteSpace(Seriennummer))
            {
                return;
            }

            // SubmitInputCommand
            if (SubmitInputCommand(Seriennummer, s => Seriennummer = s))
            {
                return;
            }

            // Each number may appear only once in the list; a repeat produces an error message and
            // is dropped.
            if (Seriennummern.Any(s => s.Nummer == Seriennummer))
            {
                TextBroadcastService.Broadcast(TextBroadcastType.Error, LocalizationProvider.Localize("EnterSeriennummern_Error_Duplicate_Seriennummer"));
                return;
            }

            // IsSeriennummerComplete
            if (Seriennummern.Count + 1 <= MengeSeriennummern)
            {
                ObservableRangeCollection<string> verfuegbareSeriennummern;
                lock (VerfügbareSeriennummern)
                {
                    verfuegbareSeriennummern = VerfügbareSeriennummern;
                }

                // With checking on and nothing loaded yet, the submit is postponed;
                // GetSeriennummernByArtikel_OnSucceeded repeats it once the list arrives.
                if (CheckVerfügbareSeriennummern && verfuegbareSeriennummern.Count == 0)
                {
                    _submitSeriennummerWhenVerfügbareSeriennummernLoaded = true;
                    return;
                }

                // A number is accepted when checking is off, when the loaded list contains the
                // literal marker entry compared here, or when the number is one of the available
                // ones. Otherwise the user is offered the available numbers to choose a
                // replacement.
                if (!CheckVerfügbareSeriennummern || !verfuegbareSeriennummern.All(s => s != "#$KEINE$#") || verfuegbareSeriennummern.Any(s => s == Seriennummer))
                {
                    InsertSeriennummer(Seriennummer);
                } else
                {
                    TextBroadcastService.Broadcast(TextBroadcastType.Error, LocalizationProvider.Localize("EnterSeriennummern_Error_Not_Existing_Seriennummer_short", Seriennummer));

                    var actionSheetButtons = new List<ActionSheetButton>();
                    foreach(var availableSeriennummer in verfuegbareSeriennummern)
                    {
                        // Choosing an entry stores the scanned number with the chosen available
                        // number as its OldNummer, so that number leaves the available list and
                        // returns there if the entry is deleted.
                        actionSheetButtons.Add(new ActionSheetButton(availableSeriennummer, 
                                                                     () => {
                                                                         InsertSeriennummer(Seriennummer, availableSeriennummer);
                                                                         SeriennummernEntered();
                                                                     }));
                    }

                    // The sheet offers every available number plus a cancel button. The method
                    // returns right away, since completion is checked inside each button's action.
                    ActionSheetService.DisplayActionSheet(LocalizationProvider.Localize("EnterSeriennummern_Error_Not_Existing_Seriennummer_long", Seriennummer),
                                                                      new ActionSheetButton(LocalizationProvider.Localize("SelectSeriennummern_Cancel")),
                                                                      null,
                                                                      actionSheetButtons.ToArray());
                    return;
                }
             }

            // Reached after an accepted number, this reports completion when the last required
            // number was just added.
            SeriennummernEntered();
        }

        /// <summary>
        /// Deleting returns the entry's OldNummer, the available number it used up, to the
        /// available list, unless that number is already present.
        /// </summary>
        private void DeleteSerinenummer(object o)
        {
            if (o is EnteredSeriennummer seriennummer)
            {
                Seriennummern.Remove(seriennummer);

                if (CheckVerfügbareSeriennummern)
                {
                    lock (VerfügbareSeriennummern)
                    {
                        if (!VerfügbareSeriennummern.Contains(seriennummer.OldNummer))
                        {
                            VerfügbareSeriennummern.Add(seriennummer.OldNummer);
                        }
                    }
                }
            }
        }

        private void SetMengenText()
        {
            // The text combines the required count with the article number.
            Mengentext = LocalizationProvider.Localize("EnterSeriennummern_MengeText", MengeSeriennummern, _artikelEingabe.ArtikelNummer);
        }

        private void InsertSeriennummer(string newNummer, string oldNummer = null)
        {
            // Index 0 keeps the newest entry at the top of the list. OldNummer defaults to the
            // entered number itself when no replacement was chosen.
            Seriennummern.Insert(0, new EnteredSeriennummer
            {
                ArtikelKey = _artikelEingabe.ArtikelId,
                Nummer = newNummer,
                OldNummer = oldNummer ?? newNummer
            });

            // Clearing the input after each stored number readies the field for the next scan.
            Seriennummer = string.Empty;

            lock (VerfügbareSeriennummern)
            {
                // Removing the used number stops it from being offered or matched again.
                VerfügbareSeriennummern.Remove(oldNummer ?? newNummer);
            }
        }

        private bool SeriennummernEntered()
        {
            // Using >= rather than == also reports completion when more numbers are in the list
            // than required.
            if (Seriennummern.Count >= MengeSeriennummern)
            {
                _artikelEingabe.SeriennummerInputFinished();
                return true;
            }

            return false;
        }

        private void GetSeriennummernByArtikel_OnSucceeded()
        {
            lock(VerfügbareSeriennummern)
            {
                // ReplaceRange swaps the whole list for the loaded numbers in one step.
                VerfügbareSeriennummern.ReplaceRange(GetSeriennummernByArtikel.ResultList.Select(s => s.Nummer).ToList());
                
                // wenn Seriennummer direkt eingeben wurde und die verfügbaren erst nach Eingabe geladen werden, wird hier ein weiterer Submit gestartet.
                if (_submitSeriennummerWhenVerfügbareSeriennummernLoaded)
                {
                    _submitSeriennummerWhenVerfügbareSeriennummernLoaded = false;
                    // The flag is cleared before re-submitting so the repeat runs at most once per
                    // load.
                    SubmitSeriennummerCommand.ExecuteIfCan(null, true);
                }
            }
        }
    }
}

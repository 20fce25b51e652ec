using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.Logging;
using CYLATRO.MobileApp.Shared.Core.Properties;

namespace CYLATRO.MobileApp.Shared.Core.ViewModel.Base
{
    /// <summary>
    /// Base for all screen models: holds shared services, tracks visibility and focus through
    /// registered controls, and builds commands that report to analytics.
    /// </summary>
    public class BaseViewModel : INotifyPropertyChanged, IDisposable
    {
        public event Action<BaseViewModel> OnAppearingEvent;
        public event Action<BaseViewModel> OnDisappearingEvent;

        public ILocalizationProvider LocalizationProvider { get; }
        public IDateTimeFormatter DateTimeFormatter { get; }
        public IAnalyticsService AnalyticsTracker { get; }
        public IMainThreadDispatcher MainThreadDispatcher { get; }
        public ITextBroadcastService TextBroadcastService { get; }
        public IProgressService ProgressService { get; }
        public IApplicationInfo ApplicationInfo { get; }
        public ICurrentDateProvider CurrentDateProvider { get; }
        public ILogger Logger { get; }
        public IExceptionHandler ExceptionHandler { get; }
        public IViewModelFactory ViewModelFactory { get; }
        public IMengeFormatter MengeFormatter { get; }

        /// <summary>
        /// Das Datenmodell dieses ViewModels, sofern vorhanden.
        /// </summary>
        public object Model { get; protected set; }
        public bool IsDisposed { get; private set; }
        
        [CanBeNull]
        public string LastFocusedIdentifier { get; protected set; }
        
        private bool _hasAppearance;
        public bool HasAppearance
        {
            get => _hasAppearance;
            set => Set(ref _hasAppearance, value);
        }

        private bool _isVisible = true;
        public bool IsVisible
        {
            get => _isVisible;
            set => Set(ref _isVisible, value);
        }

        private bool _isGettingRemovedFromViewStack;
        public bool IsGettingRemovedFromViewStack
        {
            get => _isGettingRemovedFromViewStack;
            set => Set(ref _isGettingRemovedFromViewStack, value);
        }

        /// <summary>
        /// A set, so registering the same control twice has no effect.
        /// </summary>
        private readonly HashSet<IViewModelControl> _controls;
        
        private string _desiredFocusIdentifier;
        private bool _resetCurrendIdentifier;
        private RelayCommand _copyTextToClipboardCommand;

        [CanBeNull]
        public string DesiredFocusIdentifier
        {
            get => _desiredFocusIdentifier;
            protected set => Set(ref _desiredFocusIdentifier, value);
        }

        public RelayCommand CopyTextToClipboardCommand
        {
            get
            {
                if (_copyTextToClipboardCommand == null)
                {
                    // Created lazily so view models that never bind it do not create the command;
                    // the parameter must be a string or the cast throws.
                    _copyTextToClipboardCommand = CreateCommand(param => CopyTextToClipboard((string) param), nameof(CopyTextToClipboardCommand));
                }

                return _copyTextToClipboardCommand;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public BaseViewModel(IBaseViewModelParams parameters)
        {
            if (parameters == null)
            {
                throw new ArgumentNullException(nameof(parameters));
            }

            LocalizationProvider = parameters.LocalizationProvider;
            DateTimeFormatter = parameters.DateTimeFormatter;
            AnalyticsTracker = parameters.AnalyticsTracker;
            MainThreadDispatcher = parameters.MainThreadDispatcher;
            TextBroadcastService = parameters.TextBroadcastService;
            ExceptionHandler = parameters.ExceptionHandler;
            ViewModelFactory = parameters.ViewModelFactory;
            ProgressService = parameters.ProgressService;
            ApplicationInfo = parameters.ApplicationInfo;
            CurrentDateProvider = parameters.CurrentDateProvider;
            Logger = parameters.Logger;
            MengeFormatter = parameters.MengeFormatter;

            _controls = new HashSet<IViewModelControl>();
        }

        ~BaseViewModel()
        {
            Dispose(false);
        }

        /// <summary>
        /// Gibt an, ob der Ansichtsstapel aktuell das zugehörige UI-Element anzeigt.
        /// </summary>
        public bool HasAppearanceAndIsVisible()
        {
            return HasAppearance && IsVisible;
        }

        /// <summary>
        /// Setzt den Fokus auf das zum <see cref="DesiredFocusIdentifier"/> passende Steuerelement.
        /// </summary>
        public virtual bool SetFocusToDesiredIdentifier()
        {
            if (!HasAppearanceAndIsVisible())
            {
                return false;
            }

            var identifier = DesiredFocusIdentifier;
            if (identifier == null)
            {
                return false;
            }

            return SetFocus(identifier);
        }

        /// <summary>
        /// Legt den gewünschten Fokus fest und versucht, diesen zu setzen. 
        /// </summary>
        /// <param name="identifier">Die gewünschte <see cref="IViewModelControl"/>-ID.</param>
        public void SetFocusAndDesiredIdentifier(string identifier)
        {
            DesiredFocusIdentifier = identifier;
            SetFocusToDesiredIdentifier();
        }

        /// <summary>
        /// Merkt sich das aktuell aktive Steuerelement.
        /// </summary>
        /// <param name="focusId">Der Identifikator des aktuell aktiven Steuerelements.</param>
        public void OnControlFocused(string focusId)
        {
            LastFocusedIdentifier = focusId;
        }

        /// <summary>
        /// Setzt den Fokus auf den gewünschten Identifikator, falls
        /// aktuell kein Steuerelement fokussiert ist.
        /// </summary>
        public bool AutoFocus()
        {
            if (!HasAppearanceAndIsVisible())
            {
                return false;
            }

            if (_resetCurrendIdentifier)
            {
                _resetCurrendIdentifier = false;
                return false;
            }

            // An existing focus is kept; only when nothing has focus is the desired identifier
            // applied.
            return GetCurrentFocusIdentifier() != null || SetFocusToDesiredIdentifier();
        }

        public virtual void OnAppearing()
        {
            // On UWP the first AutoFocus call after appearing is skipped and only clears this
            // flag.
            _resetCurrendIdentifier = ApplicationInfo.GetPlatform() == "UWP";
            HasAppearance = true;
            OnAppearingEvent?.Invoke(this);
        }

        public virtual void OnDisappearing()
        {
            HasAppearance = false;
            OnDisappearingEvent?.Invoke(this);
        }
        
        public virtual void Reset()
        {
            LastFocusedIdentifier = null;
        }
        
        /// <summary>
        /// Versucht, ein Steuerelement dieses ViewModels mit dem angegeben Prädikat zu finden.
        /// </summary>
        /// <param name="predicate">Das angegebene Prädikat als Bedingung.</param>
        /// <returns>Das gefundene Steuerelement oder <see langword="null" />.</returns>
        public IViewModelControl GetControl(Func<IViewModelControl, bool> predicate)
        {
            return _controls.FirstOrDefault(predicate);
        }

        public virtual TControlType GetControl<TControlType>(Func<TControlType, bool> predicate)
        {
            foreach (var control in _controls)
            {
                if (control is TControlType typedControl && predicate(typedControl))
                {
                    return typedControl;
                }
            }

            return default;
        }

        /// <summary>
        /// Versucht, anhand des übergebenen <paramref name="identifier"/>, ein Steuerelement Fokus zu setzen.
        /// </summary>
        /// <param name="identifier">Die <see cref="IViewModelControl"/>-ID.</param>
        /// <returns>Erfolgreich oder nicht.</returns>
        public virtual bool SetFocus(string identifier)
        {
            if (!HasAppearanceAndIsVisible())
            {
                return false;
            }

            // The predicate has the side effect of focusing; the first control that accepts the
            // identifier wins and the search stops there. HashSet order is not defined, so with
            // several matching controls any one of them may take the focus.
            var firstOrDefault = GetControl(c => c.SetFocus(identifier));
            return firstOrDefault != null;
        }

        /// <summary>
        /// Entfernt den Fokus vom aktuell fokusierten Element.
        /// </summary>
        public void RemoveFocus()
        {
            if (!HasAppearanceAndIsVisible())
            {
                return;
            }

            var currentFocusIdentifier = GetCurrentFocusIdentifier();
            if (currentFocusIdentifier == null)
            {
                return;
            }

            // Used only for the side effect; the first control that reports success stops the
            // search.
            GetControl(c => c.RemoveFocus(currentFocusIdentifier));
        }

        /// <summary>
        /// Gibt den <see cref="IViewModelControl"/>-Identifikator des aktiv fokusierten Steuerelements zurück.
        /// </summary>
        public virtual string GetCurrentFocusIdentifier()
        {
            return !HasAppearanceAndIsVisible() ? null : GetControl(c => c.HasFocus())?.GetFocusIdentifier();
        }

        /// <summary>
        /// Gibt den <see cref="IViewModelControl"/>-Identifikator des aktiv fokusierten Steuerelements zurück,
        /// bzw. den <see cref="LastFocusedIdentifier"/>, falls kein aktives Steuerelement vorhanden ist.
        /// </summary>
        public string GetCurrentOrLastFocusIdentifier()
        {
            var identifier = GetCurrentFocusIdentifier();
            // An empty identifier is treated like none and falls back to the last focused one.
            if (string.IsNullOrEmpty(identifier))
            {
                identifier = LastFocusedIdentifier;
            }

            return identifier;
        }

        public virtual void RegisterControl(IViewModelControl control)
        {
            _controls.Add(control);
        }

        public virtual void UnregisterControl(IViewModelControl control)
        {
            _controls.Remove(control);
        }

        /// <summary>
        /// Wird aufgerufen, nachdem durch Nutzer eine Rücknavigation angefordert wird.
        /// </summary>
        /// <returns><see langword="true" />, falls die Rücknavigation durch das ViewModel behandelt wird.
        /// <see langword="false" />, andernfalls.</returns>
        public virtual bool HandleGoBackRequest()
        {
            return false;
        }

        public virtual bool CanDisposeViewModel()
        {
            return true;
        }

        public void HandleBluetoothInput(string input)
        {
            // Input may arrive on a background thread, so handling is moved to the main thread.
            DispatchToMainThread(() => HandleBluetoothInputInMainThread(input));
        }

        protected virtual void HandleBluetoothInputInMainThread(string input)
        {
        }

        /// <summary>
        /// Der Dispose-Pattern beinhaltet Disposable-Felder.
        /// </summary>
        /// <param name="disposing">Falls <see langword="false"/>,
        /// wird ausschließlich der unmanaged Code aufgeräumt.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Runs on the finalizer path too, so only the control set is cleared there; the rest
            // needs disposing true.
            _controls.Clear();

            if (disposing)
            {
                // disposing managed code

                if (HasAppearance)
                {
                    // Raises the disappearing event so listeners can detach before the view model
                    // is marked disposed.
                    OnDisappearing();
                }

                IsDisposed = true;
            }
        }

        protected void DispatchToMainThread(Action action)
        {
            MainThreadDispatcher.Invoke(action);
        }

        /// <summary>
        /// Ignoriert eine <see cref="NotFoundException"/> und übergibt andere Exceptions an den <see cref="ExceptionHandler"/>.
        /// </summary>
        /// <param name="exception">Die zu behandelnde Exception.</param>
        protected virtual void HandleOptionalListException(Exception exception)
        {
            // Compares the exact type, so subclasses of NotFoundException are still passed to the
            // handler.
            if (exception.GetType() == typeof(NotFoundException))
            {
                // do not show 404 exception
                return;
            }

            ExceptionHandler.HandleException(exception);
        }

        /// <summary>
        /// Sets the given <paramref name="field"/> with the given <paramref name="newValue"/> <para />
        /// and calls the <see cref="OnPropertyChanged" />-method with the given <paramref name="propertyName" />.
        /// </summary>
        /// <typeparam name="T">Field type.</typeparam>
        /// <param name="field">Reference of the field.</param>
        /// <param name="newValue">New value that will be set to field.</param>
        /// <param name="propertyName">Name of the property (will be filled automatically).</param>
        protected bool Set<T>(ref T field, T newValue = default, [CallerMemberName] string propertyName = default)
        {
            // Equal values raise no notification and return false; callers such as Collapsed use
            // the result to skip follow-up work.
            if (EqualityComparer<T>.Default.Equals(field, newValue))
                return false;

            field = newValue;
            OnPropertyChanged(propertyName);

            return true;
        }

        /// <summary>
        /// Erzeugt einen RelayCommand ohne Prädikat.
        /// </summary>
        /// <param name="execute">Die Aktion, die ausgeführt wird.</param>
        /// <param name="trackingEvent">Der Event-Name, der von den Analytics-Diensten verwendet wird.</param>
        /// <returns>Den einfachen RelayCommand.</returns>
        protected RelayCommand CreateCommand(Action execute, string trackingEvent = null)
        {
            // Unlike the other overloads, the tracking event is passed without the type name
            // prefix.
            return new RelayCommand(o => execute(), MainThreadDispatcher, AnalyticsTracker, trackingEvent);
        }

        /// <summary>
        /// Erzeugt einen RelayCommand ohne Prädikat.
        /// </summary>
        /// <param name="execute">Die Aktion, die ausgeführt wird.</param>
        /// <param name="trackingEvent">Der Event-Name, der von den Analytics-Diensten verwendet wird.</param>
        /// <returns>Den einfachen RelayCommand.</returns>
        protected RelayCommand CreateCommand(Action<object> execute, string trackingEvent = null)
        {
            var message = AddPrefixToTrackingEvent(trackingEvent);
            return new RelayCommand(execute, MainThreadDispatcher, AnalyticsTracker, message);
        }

        /// <summary>
        /// Erzeugt einen RelayCommand.
        /// </summary>
        /// <param name="execute">Die Aktion, die ausgeführt wird, nachdem das Prädikat <see langword="true" /> ergibt.</param>
        /// <param name="canExecute">Eine Funktion, die prüft, ob der Command ausgeführt wird.</param>
        /// <param name="trackingEvent">Der Event-Name, der von den Analytics-Diensten verwendet wird.</param>
        /// <returns>Den gefilterten RelayCommand.</returns>
        protected RelayCommand CreateCommand(Action execute, Func<bool> canExecute, string trackingEvent = null)
        {
            return CreateCommand(o => execute(), o => canExecute(), trackingEvent);
        }

        /// <summary>
        /// Erzeugt einen RelayCommand.
        /// </summary>
        /// <param name="execute">Die Aktion, die ausgeführt wird, nachdem das Prädikat <see langword="true" /> ergibt.</param>
        /// <param name="canExecute">Eine Funktion, die prüft, ob der Command ausgeführt wird.</param>
        /// <param name="trackingEvent">Der Event-Name, der von den Analytics-Diensten verwendet wird.</param>
        /// <returns>Den gefilterten RelayCommand.</returns>
        protected RelayCommand CreateCommand(Action execute, Predicate<object> canExecute, string trackingEvent = null)
        {
            return CreateCommand(o => execute(), canExecute, trackingEvent);
        }

        /// <summary>
        /// Erzeugt einen RelayCommand.
        /// </summary>
        /// <param name="execute">Die Aktion, die ausgeführt wird, nachdem das Prädikat <see langword="true" /> ergibt.</param>
        /// <param name="canExecute">Eine Funktion, die prüft, ob der Command ausgeführt wird.</param>
        /// <param name="trackingEvent">Der Event-Name, der von den Analytics-Diensten verwendet wird.</param>
        /// <returns>Den gefilterten RelayCommand.</returns>
        protected RelayCommand CreateCommand(Action<object> execute, Func<bool> canExecute, string trackingEvent = null)
        {
            return CreateCommand(execute, o => canExecute(), trackingEvent);
        }

        /// <summary>
        /// Erzeugt einen RelayCommand.
        /// </summary>
        /// <param name="execute">Die Aktion, die ausgeführt wird, nachdem das Prädikat <see langword="true" /> ergibt.</param>
        /// <param name="canExecute">Prädikat, ob der Command ausgeführt werden kann.</param>
        /// <param name="trackingEvent">Der Event-Name, der von den Analytics-Diensten verwendet wird.</param>
        /// <returns>Den gefilterten RelayCommand.</returns>
        protected RelayCommand CreateCommand(Action<object> execute, Predicate<object> canExecute, string trackingEvent = null)
        {
            var message = AddPrefixToTrackingEvent(trackingEvent);
            return new RelayCommand(execute, canExecute, MainThreadDispatcher, AnalyticsTracker, message);
        }

        protected TViewModelType CreateViewModel<TViewModelType>(object model = null) where TViewModelType : BaseViewModel
        {
            var vm = ViewModelFactory.CreateViewModel<TViewModelType>(model);

            if (vm == null)
            {
                // A factory that returns null is turned into an exception naming the requested
                // type, so callers never get null.
                throw new ArgumentException("ViewModelFactory erzeugt kein " + typeof(TViewModelType).Name);
            }

            return vm;
        }

        protected void TrackAnalyticsEvent(string trackingEvent, object parameter = null)
        {
            var message = AddPrefixToTrackingEvent(trackingEvent);
            if (parameter != null)
            {
                AnalyticsTracker.TrackEvent(message, "Parameter", parameter.ToString());
            }
            else
            {
                AnalyticsTracker.TrackEvent(message);
            }
        }

        protected void CopyTextToClipboard(string text)
        {
            ApplicationInfo.CopyToClipboard(text);
            // The trailing single space is passed as the third broadcast argument.
            TextBroadcastService.Broadcast(TextBroadcastType.Info, LocalizationProvider.Localize("TextCopiedToClipboard"), " ");
        }

        private string AddPrefixToTrackingEvent(string trackingEvent)
        {
            // Example: trackingEvent "RefreshCommand" on a view model of type OrderListViewModel
            // gives "OrderListViewModel.RefreshCommand"; null stays null.
            return trackingEvent == null ? null : $"{GetType().Name}.{trackingEvent}";
        }
        
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;

namespace CYLATRO.MobileApp.Shared.Core.ViewModel.Base
{
    /// <summary>
    /// Runs an action, optionally on the main thread, and reports each run to the tracker only when
    /// both a tracker and an event name are set.
    /// </summary>
    public class RelayCommand : ICommand, INotifyPropertyChanged
    {
        private readonly IMainThreadDispatcher _mainThreadDispatcher;

        #region Fields

        Action<object> _execute;
		Predicate<object> _canExecute;
		IAnalyticsService _tracker;

		string _trackingEvent;

        bool? _enabled;

		#endregion // Fields
		#region Constructors

		public RelayCommand(Action<object> execute, Predicate<object> canExecute, IMainThreadDispatcher mainThreadDispatcher = null, IAnalyticsService tracker = null, string trackingEvent = null)
        {
            _execute = execute ?? throw new ArgumentNullException("execute");
            _canExecute = canExecute ?? throw new ArgumentNullException("canExecute");
            _mainThreadDispatcher = mainThreadDispatcher;
            _tracker = tracker;
			_trackingEvent = trackingEvent;
        }

		public RelayCommand(Action<object> execute, IMainThreadDispatcher mainThreadDispatcher = null, IAnalyticsService tracker = null, string trackingEvent = null)
			: this(execute, DefaultCanExecute, mainThreadDispatcher, tracker, trackingEvent)
		{
		}

		#endregion Constructors
		#region ICommand Members

		/// <summary>
		/// Subscribes/unsubscribes
		/// </summary>
		public event EventHandler CanExecuteChanged
        {
            add => CanExecuteChangedInternal += value;
	        remove => CanExecuteChangedInternal -= value;
        }

		private event EventHandler CanExecuteChangedInternal;

		public bool CanExecuteWithoutParameter => CanExecute(null);

	    /// <summary>
	    ///     This property is used for simple enabling/disabling this command without passing a predicate
	    /// </summary>
	    /// <value>If null, command will be not in use. If true or false, will be enabled or disabled respecively.</value>
	    public bool? Enabled
        {
            get => _enabled;
	        set
            {
                // A change is also reported on every set while no value was stored before,
                // including a set from null to null.
                var shouldUpdateAndNotifyOfChanges = !_enabled.HasValue || _enabled != value;
                _enabled = value;

                // From here on the constructor's predicate is replaced and the command reads the
                // current _enabled, with null meaning executable.
                if (shouldUpdateAndNotifyOfChanges)
                {
                    //bool? should not be captured, event though it's immutable
                    _canExecute = _ => _enabled ?? true;

                    OnCanExecuteChanged();
                }
            }
        }

	    #endregion // ICommand Members
	    #region Methods

		///<summary>Executes the command.</summary>
		///<param name="parameter">Data used by the command.  
		///If the command does not require data to be passed, this object can be set to null.</param>
		public void Execute(object parameter, bool dispatchToMainThread)
		{
			// Tracking is recorded before the action is dispatched, so it is logged even if the
			// action runs later or throws.
			TrackExecution(parameter);

			// Without a dispatcher the action runs on the calling thread even when dispatch is
			// requested.
			if (dispatchToMainThread && _mainThreadDispatcher != null)
			{
				_mainThreadDispatcher.Invoke(() => { _execute(parameter); });
			}
			else
			{
				_execute(parameter);
			}
		}

		/// <summary>
		/// Execute itself never checks CanExecute; this is the guarded entry point.
		/// </summary>
		public void ExecuteIfCan(object parameter = null, bool dispatchToMainThread = true)
		{
			if (CanExecute(parameter))
			{
				Execute(parameter, dispatchToMainThread);
			}
		}

        public void OnCanExecuteChanged()
		{
			CanExecuteChangedInternal?.Invoke(this, EventArgs.Empty);
			// Bindings to CanExecuteWithoutParameter re-read it together with the command's
			// listeners.
			OnPropertyChanged(nameof(CanExecuteWithoutParameter));
		}

		/// <summary>
		/// Leaves a no-op command that never executes and no longer tracks; it raises no change
		/// event, and subscribers stay attached.
		/// </summary>
		public void Destroy()
		{
			_canExecute = _ => false;
			_execute = _ => { };
			_tracker = null;
			_trackingEvent = null;
		}

		#endregion Methods
		#region Private
		static bool DefaultCanExecute(object parameter)
		{
			return true;
		}

		private void TrackExecution(object parameter)
		{
			if (_tracker == null || _trackingEvent == null)
			{
				return;
			}

			if (parameter != null)
			{
				// The parameter reaches the tracker as its ToString text under the key
				// "Parameter".
				_tracker.TrackEvent(_trackingEvent, "Parameter", parameter.ToString());
			}
			else
			{
				_tracker.TrackEvent(_trackingEvent);
			}
		}
		#endregion

		#region Republish

		/// <summary>
		///     Occurs when [property changed].
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		///     Called when [property changed].
		/// </summary>
		/// <param name="propertyName">Name of the property.</param>
		protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		#endregion

        public bool CanExecute(object parameter)
        {
            return _canExecute != null && _canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            // ICommand calls from bindings always request main-thread dispatch.
            Execute(parameter, true);
        }
    }
}

using System;

namespace CYLATRO.MobileApp.Shared.Core
{
    /// <summary>
    /// <para>
    /// The interface for the process controller. A process controller controls the flow of execution
    /// via the INavigationService. It determines the user's availible navigation options
    /// and must reflect where the user is located in the current application's flow.
    /// </para>
    /// <para>
    /// To implement a custom process controller, inherit from AbstractProcessController
    /// and implement your workflow logic.
    /// </para>
    /// </summary>
    public interface IProcessController
    {
        /// <summary>
        /// OnTerminated is raised on cancel; OnFinished passes the result given to Finish.
        /// </summary>
        event Action<IProcessController> OnTerminated;

        event Action<IProcessController, object> OnFinished;

        void Start();

        void Pause();

        void Resume();

        void Terminate();

        void Finish(object result);

        /// <summary>
        /// Lets the controller refuse Terminate, for example during unfinished work.
        /// </summary>
        bool CanTerminate();
    }
}

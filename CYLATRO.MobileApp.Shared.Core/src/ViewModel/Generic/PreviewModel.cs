/*
 * Base for a preview of a model object, showing a title and details that subclasses compute.
 * Assigning DefinedModel stores the model, copies it into the base Model property when it changed,
 * and recomputes both texts.
 */
using CYLATRO.MobileApp.Shared.Core.Model;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using System.Diagnostics.CodeAnalysis;

namespace CYLATRO.MobileApp.Shared.Core.ViewModel.Generic
{
    [ExcludeFromCodeCoverage]
    public abstract class PreviewModel<TModel> : BaseViewModel, IPreviewModel where TModel : class
    {
        private TModel _model;

        private string _title;
        private string _details;

        protected abstract string GetDetails();

        protected abstract string GetTitle();

        protected PreviewModel(IBaseViewModelParams parameters, TModel model) : base(parameters)
        {
            // This goes through the setter, so GetTitle and GetDetails run inside this base
            // constructor before the derived constructor body. They must not rely on fields that
            // the derived constructor sets.
            this.DefinedModel = model;
        }

        public string Title
        {
            get
            {
                return this._title;
            }

            set
            {
                this.Set(ref this._title, value);
            }
        }

        public string Details
        {
            get
            {
                return this._details;
            }
            private set
            {
                this.Set(ref this._details, value);
            }
        }

        public TModel DefinedModel
        {
            get
            {
                return this._model;
            }

            set
            {
                if (this.Set(ref this._model, value))
                {
                    this.Model = this.DefinedModel;
                }

                // Runs for any non-null value even when it is unchanged, so assigning the same
                // instance again refreshes both texts. Assigning null leaves the old texts in
                // place.
                if (value != null)
                {
                    this.OnModelChanged();
                }
            }
        }

        protected virtual void OnModelChanged()
        {
            this.UpdateTitle();
            this.UpdateDetails();
        }

        protected virtual void UpdateTitle()
        {
            this.Title = this.GetTitle();
        }

        /// <summary>
        /// Not virtual, unlike UpdateTitle.
        /// </summary>
        protected void UpdateDetails()
        {
            this.Details = this.GetDetails();
        }
    }
}

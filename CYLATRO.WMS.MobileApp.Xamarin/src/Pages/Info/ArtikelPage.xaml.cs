using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Xamarin;
using CYLATRO.MobileApp.Shared.Xamarin.CustomControls;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;
using CYLATRO.WMS.MobileApp.ViewModel.Info.Pages;
using System;
using System.Linq;
using Telerik.XamarinForms.DataControls.ListView;
using Telerik.XamarinForms.Primitives;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Info
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ArtikelPage : ViewModelContentPage
    {
        #region Internal
        /// <summary>
        /// Picks a template from the item's position in the slide view's ItemsSource, so the
        /// add-picture slide stays at the end.
        /// </summary>
        internal class LastDataTemplateSelector : DataTemplateSelector
        {
            private DataTemplate AddImageTemplate { get; }
            private DataTemplate ImageTemplate { get; }

            public LastDataTemplateSelector(DataTemplate addImageTpl, DataTemplate ImageTpl)
            {
                AddImageTemplate = addImageTpl;
                ImageTemplate = ImageTpl;
            }

            protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
            {
                if (container is RadSlideView slideView)
                {

                    // Get index of item in list
                    var index = slideView.ItemsSource.Cast<object>().ToList().FindIndex(x => x.Equals(item));

                    // Only the last slide can get AddImageTemplate by position: with three items,
                    // indices 0 and 1 get ImageTemplate if they are ImageViewModel or
                    // ArtikelImageViewModel, and index 2 always gets AddImageTemplate. Any
                    // non-image item gets AddImageTemplate too. An item not found gives index -1,
                    // which passes the position check whenever the source is non-empty.
                    return (index < slideView.ItemsSource.Cast<object>().Count() - 1 && (item is ImageViewModel || item is ArtikelImageViewModel)) ? ImageTemplate : AddImageTemplate;
                }
                // Containers other than RadSlideView get no template.
                return null;
            }
        }
        #endregion

        #region Fields
        private Animation _animation;
        #endregion

        public ArtikelPage()
        {
            InitializeComponent();

            PageSlideView.ItemTemplateSelector = new SlideDataTemplateSelector(new DataTemplate[] { (DataTemplate)Resources["ArtikelInfo"], (DataTemplate)Resources["ArtikelLagerplatz"], (DataTemplate)Resources["ArtikelBox"], (DataTemplate)Resources["ArtikelVorgabe"] });
            ImageSlideView.ItemTemplateSelector = new LastDataTemplateSelector((DataTemplate)Resources["AddImage"], (DataTemplate)Resources["Image"]);
        }
    }
}

/*
 * Declares members of one part of a partial view model: a readonly domain reference, five relay
 * commands, fixed display strings, a visibility flag, six observable option lists and the quick
 * button being dragged. Every member except ItemBeingDragged is readonly or get-only, so each is
 * assigned once while the object is built and is only read afterwards. The lists keep the same
 * instance for the object's whole life, though their contents can still change.
 */
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Model;
using CYLATRO.WMS.MobileApp.Domain;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Specialized;
using System.Linq;

namespace CYLATRO.WMS.MobileApp.ViewModel.Settings
{
    public partial class ViewSettingsViewModel
    {
        /// <summary>
        /// Readonly, so it can be assigned only in a constructor of this class, whichever partial
        /// part holds that constructor.
        /// </summary>
        private readonly ISettingsDomain _domain;

        public RelayCommand AddQuickButtonCommand { get; }

        public RelayCommand DragOverCommand { get; }

        public RelayCommand DragStartingCommand { get; }

        public RelayCommand DropCommand { get; }

        /// <summary>
        /// These title and description strings have no setter, so they keep the value given at
        /// construction for the life of the object.
        /// </summary>
        public string HerstellerLogoDescription { get; }

        public string HerstellerLogoOpacityDescription { get; }

        public string HerstellerLogoSizeDescription { get; }

        public string HerstellerLogoTitle { get; }

        public string IdentifierHandlingDescription { get; }

        public string IdentifierHandlingTitle { get; }

        public string IdentifierPickDescription { get; }

        public string IdentifierPickTitle { get; }

        public string IdentifierRangeDescription { get; }

        public string NachschubMhdHandlingDescription { get; }

        public string NachschubPlatzSortDescription { get; }

        public string NachschubSortDescription { get; }

        public string NachschubSortDirectionDescription { get; }

        public string NachschubSortTitle { get; }

        public string PickSortDescription { get; }

        public string PickSortTitle { get; }

        public string QuickButtonDescription { get; }

        public string QuickButtonTitle { get; }

        public string SearchBoxDescription { get; }

        public string SearchBoxTitle { get; }

        public RelayCommand EditQuickButtonItem { get; }

        /// <summary>
        /// Fixed at construction like the strings, so it cannot change later.
        /// </summary>
        public bool SearchBoxSwitchVisible { get; }

        /// <summary>
        /// A get-only collection: callers can add, remove or replace items, but never swap in a new
        /// collection.
        /// </summary>
        public ObservableRangeCollection<QuickButtonViewModel> QuickButtonItems { get; }

        public ObservableRangeCollection<ArtikelSpeicherTypeViewModel> IdentifierItemsViewModelList { get; }

        public ObservableRangeCollection<EnumViewModel<NachschubSortierung, INachschubSortierungFormatter>> NachschubSortItems { get; }

        public ObservableRangeCollection<EnumViewModel<SortDirection, ISortDirectionFormatter>> NachschubSortDirectionItems { get; }

        public ObservableRangeCollection<EnumViewModel<PicklisteSortierung, IPicklistenSortierungFormatter>> PickSortItems { get; }

        public ObservableRangeCollection<EnumViewModel<IdentifierHandling, IIdentifierHandlingFormatter>> IdentifierHandlingItems { get; }

        /// <summary>
        /// The only member with a setter, and it is private, so code outside this class can read
        /// the dragged item but not set it. It stays null until this class assigns it.
        /// </summary>
        public QuickButtonViewModel ItemBeingDragged { get; private set; }
    }
}

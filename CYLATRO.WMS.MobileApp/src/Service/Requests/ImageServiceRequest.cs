/*
 * Loads the images of one Artikel, requested at the device screen's size in physical pixels.
 * Assigning a new Artikel raises ParameterChanged, and the base list request later calls
 * FetchListAsync, which asks IImageService for all images of that article's key. Artikel must be
 * set before a fetch runs, since its Key is read without a null check.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Image;
using IServiceProvider = CYLATRO.MobileApp.Shared.Core.IServiceProvider;

namespace CYLATRO.WMS.MobileApp.Service.Requests
{
    public partial class ImageServiceRequest: 
        ServiceListRequest<Image>,
        IImageServiceRequest
    {
        private readonly IApplicationInfo _applicationInfo;
        private Artikel _artikel;

        #region Constructors

        public ImageServiceRequest(IServiceProvider serviceProvider,
                                            IApplicationInfo applicationInfo) : base(serviceProvider)
        {
            _applicationInfo = applicationInfo ?? throw new ArgumentNullException(nameof(applicationInfo));
        }

        #endregion
        
        #region Properties

        public Artikel Artikel
        {
            get => _artikel;
            set
            {
                // ParameterChanged runs only when Set reports a change, so assigning the same
                // Artikel again does not trigger a reload.
                if (Set(ref _artikel, value))
                {
                    ParameterChanged();
                }
            }
        }
        #endregion

        #region Methods

        protected override async Task<List<Image>> FetchListAsync(int offset, int limit)
        {
            // Window size times density gives physical pixels, and the cast truncates toward zero;
            // for example 640 × 2.75 = 1760 and 360 × 2.75 = 990.
            var height = (int)( _applicationInfo.WindowSize.Height * _applicationInfo.ScreenDensity);
            var width = (int)( _applicationInfo.WindowSize.Width * _applicationInfo.ScreenDensity);
            
            // The token comes from the request's own CancellationTokenSource, so cancelling the
            // request also cancels the image service call.
            return await GetService<IImageService>()
                .GetAllImagesByArtikelAsync(
                    CancellationTokenSource.Token,
                    Artikel.Key,
                    width,
                    height);
        }

        #endregion
    }


}

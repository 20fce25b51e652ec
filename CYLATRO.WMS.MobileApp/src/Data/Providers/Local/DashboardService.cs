/*
 * Supplies dashboard figures from local data: fixed counts per status for pick lists, shipping
 * boxes and pick carts, and generated time series and preview lists for packages, orders and
 * inventory. Every public method wraps its work in DelayedTaskAsync from the Service base and
 * passes the cancellation token along. Time-based points map a loop index to a date through
 * GetDateFromInt, counting backwards from today or now. All random numbers come from one seeded
 * Random field, so results depend on the order in which the methods are called. Several methods
 * throw NotFoundException depending on what DataProvider holds.
 */
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Auftrag;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.MobileApp.Model.Dashboard;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.MobileApp.Shared.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Local
{
    public class DashboardService : Service, IDashboardService
    {
        /// <summary>
        /// A constant seed makes every new instance produce the same number sequence when given the
        /// same sequence of calls.
        /// </summary>
        private const int Seed = 504;
        /// <summary>
        /// Shared by all methods, and each call advances it, so the output of one method shifts the
        /// values the next method sees.
        /// </summary>
        private readonly Random _random;

        public DashboardService(CYLATRO.MobileApp.Shared.Core.IServiceProvider serviceProvider, ISettingsData settingsData, ILocalizationProvider localizationProvider)
            : base(serviceProvider, settingsData, localizationProvider)
        {
            _random = new Random(Seed);
        }

        /// <summary>
        /// Builds one point per index from 0 to interval minus one, where index 0 is the current
        /// date and each later index is one step further back. Each count lies between 0 and
        /// maxRandValue minus one, because the upper bound of Next is exclusive. The total is the
        /// plain sum, so counts 3, 7 and 0 give NumberOfItems 10. An interval of 0 or less yields
        /// an empty list and a total of 0.
        /// </summary>
        private async Task<DatetimeDataList> GetRandDateTimeValuesAsync(CancellationToken cancellationToken, int interval, TimeInterval steps, int maxRandValue)
        {
            return await DelayedTaskAsync(cancellationToken, () =>
            {
                var result = new List<DatetimeData>();
                var sum = new DatetimeDataList();
                for (var i = 0; i < interval; ++i)
                {
                    result.Add(new DatetimeData
                    {
                        Date = GetDateFromInt(i, steps),
                        NumberOfItems = _random.Next(0, maxRandValue)
                    });
                }

                sum.NumberOfItems = result.Sum(d => d.NumberOfItems);
                sum.DatetimeData = result;
                return sum;
            });
        }

        /// <summary>
        /// Month and Day count back from today at midnight, while Hour, Year and Week count back
        /// from the current time and keep the time of day. For Week, index 2 gives 14 days back.
        /// Any other enum value returns the current time whatever the index is.
        /// </summary>
        private DateTime GetDateFromInt(int index, TimeInterval steps)
        {
            switch (steps)
            {
                case TimeInterval.Month:
                    return DateTime.Today.AddMonths(-index);
                case TimeInterval.Day:
                    return DateTime.Today.AddDays(-index);
                case TimeInterval.Hour:
                    return DateTime.Now.AddHours(-index);
                case TimeInterval.Year:
                    return DateTime.Now.AddYears(-index);
                case TimeInterval.Week:
                    return DateTime.Now.AddDays(index * -7);
                default:
                    return DateTime.Now;
            }
        }

        /// <summary>
        /// Fixed counts per pick list status; nothing here is random or read from the data
        /// provider.
        /// </summary>
        public async Task<List<CategoryData<PicklistenStatus>>> GetPicklistenAnzahlAsync(CancellationToken cancellationToken)
        {
            return await DelayedTaskAsync(cancellationToken, () => new List<CategoryData<PicklistenStatus>>
                {
                    new CategoryData<PicklistenStatus>
                    {
                        CategorieType = PicklistenStatus.Angelegt,
                        Value = 5
                    },
                    new CategoryData<PicklistenStatus>
                    {
                        CategorieType = PicklistenStatus.InBearbeitung,
                        Value = 2
                    },
                    new CategoryData<PicklistenStatus>
                    {
                        CategorieType = PicklistenStatus.Gepickt,
                        Value = 1
                    },
                    new CategoryData<PicklistenStatus>
                    {
                        CategorieType = PicklistenStatus.InBox,
                        Value = 1
                    }
                });
        }

        /// <summary>
        /// Each step gets a random package count from 0 to 99.
        /// </summary>
        public async Task<DatetimeDataList> GetPaketeAnzahlAsync(CancellationToken cancellationToken, int interval, TimeInterval steps)
        {
            return await GetRandDateTimeValuesAsync(cancellationToken, interval, steps, 100);
        }

        /// <summary>
        /// Produces length entries, each with a random date within the last interval steps. The
        /// title is "AU" followed by that date as yyyyMMdd and a random number from 0 to 99. The
        /// start value only acts as a limit: 500 or more throws NotFoundException, and lower values
        /// do not change the output. A negative interval makes Next throw
        /// ArgumentOutOfRangeException, and an interval of 0 always picks index 0.
        /// </summary>
        public async Task<List<DatetimeDataPreview>> GetPaketeListAsync(CancellationToken cancellationToken, int interval, TimeInterval steps, int start, int length)
        {
            return await DelayedTaskAsync(cancellationToken, () =>
            {
                if (start >= 500)
                {
                    throw new NotFoundException(LocalizationProvider.Localize("RestClient_Error_NotFound"));
                }

                var values = new List<DatetimeDataPreview>();
                for (var i = 0; i < length; ++i)
                {
                    var rdate = GetDateFromInt(_random.Next(interval), steps);
                    values.Add(new DatetimeDataPreview
                    {
                        Title = $"AU{rdate:yyyyMMdd}{_random.Next(100)}",
                        Date = rdate
                    });
                }

                CheckResult(values);
                return values.ToList();
            });
        }

        /// <summary>
        /// The always-true predicate counts every box, so the method throws only when there are no
        /// boxes at all. Otherwise the returned counts are fixed and do not depend on the boxes.
        /// </summary>
        public async Task<List<CategoryData<BoxPlatzStatus>>> GetVersandboxenAnzahlAsync(CancellationToken cancellationToken)
        {
            return await DelayedTaskAsync(cancellationToken, () =>
            {
                if (DataProvider.GetBoxen(b => true).Count == 0)
                {
                    throw new NotFoundException(LocalizationProvider.Localize("RestClient_Error_NotFound"));
                }

                return new List<CategoryData<BoxPlatzStatus>>
                {
                    new CategoryData<BoxPlatzStatus> { CategorieType = BoxPlatzStatus.Leer, Value = 20 },
                    new CategoryData<BoxPlatzStatus> { CategorieType = BoxPlatzStatus.BestellungZugewiesen, Value = 5 },
                    new CategoryData<BoxPlatzStatus> { CategorieType = BoxPlatzStatus.BestellungNichtKomplett, Value = 1 },
                    new CategoryData<BoxPlatzStatus> { CategorieType = BoxPlatzStatus.Gedruckt, Value = 2 }
                };
            });
        }

        /// <summary>
        /// Only a null cart collection throws. An empty collection still returns the fixed counts.
        /// </summary>
        public async Task<List<CategoryData<KommissionierwagenStatus>>> GetPickwagenAnzahlAsync(CancellationToken cancellationToken)
        {
            return await DelayedTaskAsync(cancellationToken, () =>
            {
                if (DataProvider.Kommissionierwagen == null)
                {
                    throw new NotFoundException(LocalizationProvider.Localize("RestClient_Error_NotFound"));
                }

                return new List<CategoryData<KommissionierwagenStatus>>
                {
                    new CategoryData<KommissionierwagenStatus>
                    {
                        CategorieType = KommissionierwagenStatus.Leer,
                        Value = 1
                    },
                    new CategoryData<KommissionierwagenStatus>
                    {
                        CategorieType = KommissionierwagenStatus.InBearbeitung,
                        Value = 2
                    }
                };
            });
        }

        /// <summary>
        /// Needs at least two storage places and throws NotFoundException otherwise. Returns six
        /// monthly points together with the current total number of places.
        /// </summary>
        public async Task<DatetimeDataList> GetInventurAnzahlAsync(CancellationToken cancellationToken)
        {
            return await DelayedTaskAsync(cancellationToken, () =>
            {
                if (DataProvider.Lagerplaetze.Count <= 1)
                {
                    throw new NotFoundException(LocalizationProvider.Localize("RestClient_Error_NotFound"));
                }

                var result = new List<DatetimeData>();
                var countResult = new DatetimeDataList
                {
                    NumberOfItems = DataProvider.Lagerplaetze.Count
                };
                var intervalLength = 6;
                var intervalStep = TimeInterval.Month;

                // This is integer division, so 60 places give an average of 10.
                var average = countResult.NumberOfItems / intervalLength;
                for (var i = 0; i < intervalLength; ++i)
                {
                    // The random value falls between average minus 10 and average plus 9. With 60
                    // places and a value of 10, index 0 (this month) gives 60 - 10*6 = 0 and index
                    // 5 gives 60 - 10*1 = 50. Math.Max turns negative results into 0.
                    var rand = _random.Next(average - 10, average + 10);
                    result.Add(new DatetimeData
                    {
                        Date = GetDateFromInt(i, intervalStep),
                        NumberOfItems = Math.Max(countResult.NumberOfItems - rand * (intervalLength - i), 0)
                    });
                }

                // Index 0 is the newest date, so sorting ascending puts the oldest month first.
                countResult.DatetimeData = result.OrderBy(a => a.Date).ToList();
                return countResult;
            });
        }

        /// <summary>
        /// Each step gets a random order count from 0 to 99.
        /// </summary>
        public async Task<DatetimeDataList> GetAuftragAnzahlAsync(CancellationToken cancellationToken, int interval, TimeInterval steps)
        {
            return await GetRandDateTimeValuesAsync(cancellationToken, interval, steps, 100);
        }

        /// <summary>
        /// Titles are real order numbers, paged with Skip and Take, so a start value past the end
        /// gives an empty list. Each item gets its own random date, and the page is then sorted
        /// newest first, so the order within a page does not follow the source order.
        /// </summary>
        public async Task<List<DatetimeDataPreview>> GetAuftragListAsync(CancellationToken cancellationToken, int interval, TimeInterval steps, int start, int length)
        {
            return await DelayedTaskAsync(cancellationToken, () =>
            {
                var values = DataProvider.Auftraege.Skip(start).Take(length).Select(a => new DatetimeDataPreview
                {
                    Title = a.AuftragsNr,
                    Date = GetDateFromInt(_random.Next(interval), steps)
                }).OrderByDescending(d => d.Date).ToList();

                CheckResult(values);
                return values;
            });
        }
    }
}

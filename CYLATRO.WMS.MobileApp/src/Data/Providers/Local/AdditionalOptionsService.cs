/*
 * Builds additional options in code from the requested workflow object ids and template set types:
 * manual workflow events for each usable id, and one print template set for each positive type.
 * The building runs as the delegate passed to DelayedTaskAsync with the cancellation token, and
 * the result goes through CheckResult before it is returned.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Drucken;
using CYLATRO.WMS.MobileApp.Service;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Local
{
    public class AdditionalOptionsService : Service, IAdditionalOptionsService
    {
        public AdditionalOptionsService(IServiceProvider serviceProvider, ISettingsData settingsData,
            ILocalizationProvider localizationProvider) : base(serviceProvider, settingsData, localizationProvider)
        {
        }

        public async Task<AdditionalOptions> GetAdditionalOptionsAsync(CancellationToken cancellationToken,
            WorkflowObjectId[] workflowObjectKeys, VorlagensetTyp[] vorlagensettyps)
        {
            return await DelayedTaskAsync(cancellationToken, () =>
            {
                var events = new List<EventInfo>();
                
                // A null or empty key array leaves the event list empty rather than null.
                if (workflowObjectKeys!=null&& workflowObjectKeys.Length>0)
                {
                    foreach (var workflowObjectKey in workflowObjectKeys)
                    {
                        // Keys of zero or NichtVorhanden produce no events.
                        if (workflowObjectKey == 0 || workflowObjectKey == WorkflowObjectId.NichtVorhanden)
                        {
                            continue;
                        }

                        if (workflowObjectKey == WorkflowObjectId.Artikel)
                        {
                            // Artikel gets four events in two groups, numbered 1 to 4 across the
                            // groups by group * 2 + i + 1; for example group 1 with i 0 gives Id 3
                            // and display name Artikel_Ereignis_manuell_3.
                            for (int group = 0; group < 2; group++)
                            {
                                for (var i = 0; i < 2; i++)
                                {
                                    events.Add(new EventInfo()
                                    {
                                        GroupKey = group,
                                        GroupName = $"Artikel_Ereignisse_{group}",
                                        DisplayName = $"Artikel_Ereignis_manuell_{group * 2 + i + 1}",
                                        ObjectId = workflowObjectKey,
                                        Id = group * 2 + i + 1
                                    });
                                }
                            }
                           
                        }
                        else
                        {
                            // Any other key gets one event with Id 1 and no group values set, so a
                            // key repeated in the input adds a repeated event.
                            events.Add(new EventInfo()
                            {
                                DisplayName = $"{workflowObjectKey}_Ereignis_manuell",
                                ObjectId = workflowObjectKey,
                                Id = 1
                            });
                        }
                    }
                }


                // A null type array leaves DruckVorlagenSets null, unlike WorkflowEvents. Only
                // types above zero are kept, each with Key 1 and its enum name as Name.
                var druckvorlagen = vorlagensettyps?.Where(s => s > 0).Select((VorlagensetTyp vorlagensetTyp) =>
                {
                    var drucken = new Vorlagenset()
                    {
                        Name = vorlagensetTyp.ToString(),
                        Key = 1,
                        VorlagensetTyp = vorlagensetTyp
                    };
                    return drucken;
                }).ToList();

                var additionalOptions = new AdditionalOptions()
                {
                    WorkflowEvents =events,
                    DruckVorlagenSets = druckvorlagen
                    
                };
                CheckResult(additionalOptions);
                return additionalOptions;
            });
        }

       
    }
}

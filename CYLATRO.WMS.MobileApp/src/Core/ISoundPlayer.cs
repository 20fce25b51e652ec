/*
 * Two sound contracts: ISoundPlayService offers synchronous and async playback of a
 * SoundPlaySound, and ISoundPlayer offers only async playback.
 */
using CYLATRO.WMS.MobileApp.Core;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Core
{
    public interface ISoundPlayService
    {
        void PlaySound(SoundPlaySound sound);
        Task PlaySoundAsync(SoundPlaySound sound);
    }

    public interface ISoundPlayer
    {
        Task PlaySoundAsync(SoundPlaySound sound);
    }
}

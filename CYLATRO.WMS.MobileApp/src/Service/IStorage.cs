/*
 * Stores values by string key: bools, ints, strings and objects. The load methods take a default
 * that is false, 0 or null if omitted, and the generic LoadObject only accepts reference types.
 * GetAllKeys lists stored keys and DeleteKey removes one. SaveImageAsync stores raw image bytes
 * with width and height and returns a bool.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Service
{
    public interface IStorage
    {
        bool LoadBool(string key, bool defaultValue = false);
        int LoadInt(string key, int defaultValue = 0);
        string LoadString(string key, string defaultValue = null);
        TInstanceType LoadObject<TInstanceType>(string key) where TInstanceType : class;
        object LoadObject(string key);

        void SaveBool(string key, bool value);
        void SaveInt(string key, int value);
        void SaveString(string key, string value);
        void SaveObject(string key, object value);

        Task<bool> SaveImageAsync(byte[] image, uint width, uint height);

        IEnumerable<string> GetAllKeys();

        void DeleteKey(string key);
    }
}

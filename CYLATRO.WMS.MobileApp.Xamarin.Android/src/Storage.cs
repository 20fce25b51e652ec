/*
 * Persists app settings as key-value pairs in a private Android shared preferences file named
 * "preferences", with objects stored as JSON strings. Reads fall back to the caller's default when
 * a key is absent, and writes go through an editor followed by Apply. A separate method writes a
 * PNG image to the app's external files folder.
 */
using CYLATRO.WMS.MobileApp.Service;

namespace CYLATRO.WMS.MobileApp.Xamarin.Android
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Threading.Tasks;
    using global::Android.App;
    using global::Android.Content;
    using global::Android.Graphics;
    using Newtonsoft.Json;

    public class Storage : IStorage
    {
        private readonly ISharedPreferences _preferences;

        public Storage()
        {
            _preferences = Application.Context.GetSharedPreferences("preferences", FileCreationMode.Private);
        }

        public bool LoadBool(string key, bool defaultValue = false)
        {
            // Returns defaultValue when the preferences are null or the key is missing.
            return _preferences?.GetBoolean(key, defaultValue) ?? defaultValue;
        }

        public int LoadInt(string key, int defaultValue = 0)
        {
            return _preferences?.GetInt(key, defaultValue) ?? defaultValue;
        }

        public string LoadString(string key, string defaultValue = null)
        {
            // A stored null also becomes defaultValue because of the null-coalescing fallback.
            return _preferences?.GetString(key, defaultValue) ?? defaultValue;
        }

        public TInstanceType LoadObject<TInstanceType>(string key)
            where TInstanceType : class
        {
            var json = LoadString(key);
            // An absent or empty string yields null without calling the deserializer, while
            // malformed JSON throws from JsonConvert.
            return string.IsNullOrEmpty(json) ? null : JsonConvert.DeserializeObject<TInstanceType>(json);
        }

        public object LoadObject(string key)
        {
            object obj = null;
            // Reads the raw value from the full preferences map, with no JSON step, so a value
            // saved with SaveObject comes back as its JSON string.
            if (_preferences == null || !(_preferences.All?.TryGetValue(key, out obj) ?? false))
            {
                return null;
            }
            return obj;
        }

        public void SaveBool(string key, bool value)
        {
            if (_preferences == null)
            {
                return;
            }

            var editor = _preferences.Edit();
            if (editor == null)
            {
                return;
            }
            editor.PutBoolean(key, value);
            // Apply writes to disk in the background and returns at once, but a read right
            // afterwards already sees the new value.
            editor.Apply();
        }

        public void SaveInt(string key, int value)
        {
            if (_preferences == null)
            {
                return;
            }

            var editor = _preferences.Edit();
            if (editor == null)
            {
                return;
            }
            editor.PutInt(key, value);
            editor.Apply();
        }

        public void SaveString(string key, string value)
        {
            if (_preferences == null)
            {
                return;
            }

            var editor = _preferences.Edit();
            if (editor == null)
            {
                return;
            }
            editor.PutString(key, value);
            editor.Apply();
        }

        public void SaveObject(string key, object value)
        {
            // A null value serializes to "null", which LoadObject<T> deserializes back to null.
            var json = JsonConvert.SerializeObject(value);
            SaveString(key, json);
        }

        public async Task<bool> SaveImageAsync(byte[] image, uint width, uint height)
        {
            // An empty string selects the root of the app-specific external files folder. The file
            // name is fixed, so each call overwrites the previous barcode.png.
            var path = Application.Context.GetExternalFilesDir(string.Empty);
            Java.IO.File mypath = new Java.IO.File(path, "barcode.png");
            FileStream fos = null;
            try
            {
                var bitmap = await BitmapFactory.DecodeByteArrayAsync(image, 0, image.Length);
                if (bitmap == null)
                {
                    // Bytes that do not decode as an image return false before any file is
                    // created.
                    return false;
                }
                fos = new FileStream(mypath.Path, FileMode.Create);
                await bitmap.CompressAsync(Bitmap.CompressFormat.Png, 100, fos);
                return true;
            }
            catch (System.Exception)
            {
                // Any exception, including a failure to open or write the file, is reported as
                // false instead of being thrown.
                return false;
            }
            finally
            {
                try
                {
                    // Closing is attempted even after a failure, and an IOException while closing
                    // is ignored.
                    fos?.Close();
                }
                catch (Java.IO.IOException)
                {
                }
            }
        }

        public IEnumerable<string> GetAllKeys()
        {
            // Returns an empty list when the map is null.
            return _preferences.All?.Keys ?? new List<string>();
        }

        public void DeleteKey(string key)
        {
            if (_preferences == null)
            {
                return;
            }

            var editor = _preferences.Edit();
            if (editor == null)
            {
                return;
            }
            editor.Remove(key);
            editor.Apply();
        }
    }
}

/*
 * Saves and loads state objects as JSON strings through ES3, using the type name plus an optional
 * "/id" as the key. When nothing is stored, Load returns a new instance run through
 * Initialize(id), so defaults come from the type's constructor and Initialize.
 */
namespace Ixreria.BOD
{
    using UnityEngine;

    public class Persistence
    {
        #region Public Methods
        public static void Save<T>(object data, string id = "") where T : DataState<T>
        {
            ES3.Save<string>(key : Key<T>(id), value : JsonUtility.ToJson(data));
        }

        public static T Load<T>(string id = "") where T : IDataState, new()
        {
            string result = string.Empty;
            // The empty string is passed as the default, so a missing key takes the defaults
            // branch.
            result = ES3.Load(key : Key<T>(id), defaultValue : result);

            // populate defaults
            if (string.IsNullOrEmpty(result))
            {
                T dataDefault = new T();
                dataDefault.Initialize(id);

                return dataDefault;
            } else
            {
                // Objects read from JSON skip Initialize, so their dataID is whatever value was
                // saved.
                return JsonUtility.FromJson<T>(result);
            }
        }
        #endregion

        #region Private Methods
        static string Key<T>(string id) where T : IDataState
        {
            // For example, UnderpantsState with id "A" gives "UnderpantsState/A", and an empty id
            // gives "UnderpantsState".
            string s = typeof(T).Name;

            if (!string.IsNullOrEmpty(id))
            {
                s += "/" + id;
            }

            return s;
        }
        #endregion

    }
}

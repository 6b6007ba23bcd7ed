/*
 * Persisted sound toggles and language. The constructor sets the defaults (both sounds on,
 * English), and Persistence.Load keeps them when nothing is stored. Initialize only sets the ID.
 */
namespace Ixreria.BOD
{
    using UniRx;

    [System.Serializable]
    public class SettingsState : DataState<SettingsState>
    {
        #region Fields
        public BoolReactiveProperty sfx;
        public BoolReactiveProperty bgm;
        public Language language;
        #endregion

        public SettingsState() : base()
        {
            sfx = new BoolReactiveProperty(true);
            bgm = new BoolReactiveProperty(true);
            language = Language.English;
        }

        public override void Initialize(string id)
        {
            dataID = id;
        }

        public override void Save()
        {
            Persistence.Save<SettingsState>(this, ID);
        }

        public static SettingsState Construct()
        {
            return Persistence.Load<SettingsState>("");
        }
    }
}

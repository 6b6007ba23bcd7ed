/*
 * Ad settings kept in a ScriptableObject asset, loaded by name from Resources and read through
 * static getters. When no asset is found, an in-memory instance with empty keys and all flags
 * false is used instead.
 */
using UnityEngine;

public class SSSettings : ScriptableObject
{
	public const string VERSION_CODE = "1.1.0";
    const string settingAssetsName	= "SSSettings";
    const string settingPath		= "EvmevanPlugin/IronSourceAds/Resources";
    const string settingExtension	= ".asset";

    static SSSettings instance;

	[SerializeField]
	public string iOSKey 		= string.Empty;
	[SerializeField]
	public string androidKey 	= string.Empty;
	[SerializeField]
	public string xiaoMiKey 	= string.Empty;
	[SerializeField]
	public bool isLoggingEnabled;
	[SerializeField]
	public bool bannerAdsEnabled;
	[SerializeField]
	public bool premiumUser;

	static SSSettings Instance
	{
        get
        {
            if (instance == null)
			{
                // Loaded on the first getter call and cached; the fallback instance is cached the
                // same way, so the lookup runs only once.
                instance = Resources.Load (settingAssetsName) as SSSettings;
                if (instance == null)
                {
                    instance = CreateInstance <SSSettings>();
				}
            }

			return instance;
        }
    }

	public static bool isLogging
	{
		get
		{
			return Instance.isLoggingEnabled;
		}
		
	}

    public static void setPremiumUser(bool _isPremiumUser)
    {
        // Changes only the object in memory. SSAgent checks this flag on each banner and
        // interstitial call, but its init reads it only once.
        Instance.premiumUser = _isPremiumUser;
    }

    public static bool isPremiumUser
    {
        get
        {
            return Instance.premiumUser;
        }

    }

	public static bool isBanner
	{
		get
		{
			return Instance.bannerAdsEnabled;
		}
	}

	public static string SuperSonicKey
	{
		get
		{
			// The key that SSAgent.init passes to the SDK is this androidKey field.
			return Instance.androidKey;
		}
	}

    static void DirtyEditor()
    {
    }
}

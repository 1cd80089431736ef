// Stand-in for the SponsorPay (Fyber) plugin's scene object: it holds the one plugin instance.
using SponsorPay;
using UnityEngine;

public class SponsorPayPluginMonoBehaviour : MonoBehaviour
{
    static SponsorPayPlugin pluginInstance;

    static SponsorPayPluginMonoBehaviour()
    {
        Host.onReset += () => pluginInstance = null;
    }

    public static SponsorPayPlugin PluginInstance
    {
        get { return pluginInstance ?? (pluginInstance = new SponsorPayPlugin()); }
    }
}

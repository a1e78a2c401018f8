/*
 * Connects AdMob ad events from AdmobAdAgent to the game. Awake passes the shared _instanceFound
 * flag and this object to AdmobAdAgent.RetainGameObject, then calls AdmobAd.Instance. OnEnable
 * subscribes the handlers to the agent's static events and OnDisable removes the same ones. Most
 * handlers only log when debug is on. The interstitial present and dismiss handlers also set
 * AManager.mostrando_intersticial, and presenting records in mostrada_una_vez that an interstitial
 * has appeared.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public partial class AdmobAdListener : MonoBehaviour
{
    /// <summary>
    /// The constructor sets this to true, so every event is logged unless the value is changed in
    /// the Inspector.
    /// </summary>
    public bool debug;

    /// <summary>
    /// Static and passed by reference to RetainGameObject, so every listener instance shares the
    /// one value.
    /// </summary>
    [NonSerialized]
    private static bool _instanceFound;

    /// <summary>
    /// Set when an interstitial is presented and never cleared in this class. MostradaUnaVez reads
    /// it.
    /// </summary>
    [NonSerialized]
    private static bool mostrada_una_vez;

    public AdmobAdListener()
    {
        this.debug = true;
    }

    static AdmobAdListener()
    {
        _instanceFound = false;
        mostrada_una_vez = false;
    }

    public virtual void Awake()
    {
        AdmobAdAgent.RetainGameObject(ref _instanceFound, gameObject, null);
        AdmobAd.Instance();
    }

    /// <summary>
    /// Subscribes twelve handlers to static events. Each one needs a matching removal in OnDisable,
    /// or a disabled or destroyed listener would stay subscribed.
    /// </summary>
    public virtual void OnEnable()
    {
        AdmobAdAgent.OnReceiveAd += this.OnReceiveAd;
        AdmobAdAgent.OnFailedToReceiveAd += this.OnFailedToReceiveAd;
        AdmobAdAgent.OnPresentScreen += this.OnPresentScreen;
        AdmobAdAgent.OnDismissScreen += this.OnDismissScreen;
        AdmobAdAgent.OnLeaveApplication += this.OnLeaveApplication;
        AdmobAdAgent.OnReceiveAdInterstitial += this.OnReceiveAdInterstitial;
        AdmobAdAgent.OnFailedToReceiveAdInterstitial += this.OnFailedToReceiveAdInterstitial;
        AdmobAdAgent.OnPresentScreenInterstitial += this.OnPresentScreenInterstitial;
        AdmobAdAgent.OnDismissScreenInterstitial += this.OnDismissScreenInterstitial;
        AdmobAdAgent.OnLeaveApplicationInterstitial += this.OnLeaveApplicationInterstitial;
        AdmobAdAgent.OnAdShown += this.OnAdShown;
        AdmobAdAgent.OnAdHidden += this.OnAdHidden;
    }

    public virtual void OnDisable()
    {
        AdmobAdAgent.OnReceiveAd -= this.OnReceiveAd;
        AdmobAdAgent.OnFailedToReceiveAd -= this.OnFailedToReceiveAd;
        AdmobAdAgent.OnPresentScreen -= this.OnPresentScreen;
        AdmobAdAgent.OnDismissScreen -= this.OnDismissScreen;
        AdmobAdAgent.OnLeaveApplication -= this.OnLeaveApplication;
        AdmobAdAgent.OnReceiveAdInterstitial -= this.OnReceiveAdInterstitial;
        AdmobAdAgent.OnFailedToReceiveAdInterstitial -= this.OnFailedToReceiveAdInterstitial;
        AdmobAdAgent.OnPresentScreenInterstitial -= this.OnPresentScreenInterstitial;
        AdmobAdAgent.OnDismissScreenInterstitial -= this.OnDismissScreenInterstitial;
        AdmobAdAgent.OnLeaveApplicationInterstitial -= this.OnLeaveApplicationInterstitial;
        AdmobAdAgent.OnAdShown -= this.OnAdShown;
        AdmobAdAgent.OnAdHidden -= this.OnAdHidden;
    }

    public virtual void OnReceiveAd()
    {
        if (debug)
        {
            Debug.Log(GetType().ToString() + " - OnReceiveAd() Fired.");
        }

    }

    public virtual void OnFailedToReceiveAd(string err)
    {
        if (debug)
        {
            Debug.Log(GetType().ToString() + " - OnFailedToReceiveAd() Fired. Error: " + err);
        }

    }

    public virtual void OnPresentScreen()
    {
        if (debug)
        {
            Debug.Log(GetType().ToString() + " - OnPresentScreen() Fired.");
        }

    }

    public virtual void OnDismissScreen()
    {
        if (debug)
        {
            Debug.Log(GetType().ToString() + " - OnDismissScreen() Fired.");
        }

    }

    public virtual void OnLeaveApplication()
    {
        if (debug)
        {
            Debug.Log(GetType().ToString() + " - OnLeaveApplication() Fired.");
        }

    }

    public virtual void OnReceiveAdInterstitial()
    {
        if (debug)
        {
            Debug.Log(GetType().ToString() + " - OnReceiveAdInterstitial() Fired.");
        }

    }

    public virtual void OnFailedToReceiveAdInterstitial(string err)
    {
        if (debug)
        {
            Debug.Log(GetType().ToString() + " - OnFailedToReceiveAdInterstitial() Fired. Error: " + err);
        }

    }

    /// <summary>
    /// Sets the shared flag while the interstitial covers the screen; OnDismissScreenInterstitial
    /// clears it again.
    /// </summary>
    public virtual void OnPresentScreenInterstitial()
    {
        if (debug)
        {
            Debug.Log(GetType().ToString() + " - OnPresentScreenInterstitial() Fired.");
        }

        AManager.mostrando_intersticial = true;
        mostrada_una_vez = true;
    }

    public virtual void OnDismissScreenInterstitial()
    {
        if (debug)
        {
            Debug.Log(GetType().ToString() + " - OnDismissScreenInterstitial() Fired.");
        }

        AManager.mostrando_intersticial = false;
    }

    public virtual void OnLeaveApplicationInterstitial()
    {
        if (debug)
        {
            Debug.Log(GetType().ToString() + " - OnLeaveApplicationInterstitial() Fired.");
        }

    }

    public virtual void OnAdShown()
    {
        if (debug)
        {
            Debug.Log(GetType().ToString() + " - OnAdShown() Fired.");
        }

    }

    public virtual void OnAdHidden()
    {
        if (debug)
        {
            Debug.Log(GetType().ToString() + " - OnAdHidden() Fired.");
        }

    }

    /// <summary>
    /// Once an interstitial has been presented this stays true, because nothing here resets it.
    /// </summary>
    public static bool MostradaUnaVez()
    {
        return mostrada_una_vez;
    }

    public virtual void Main()
    {
    }
}

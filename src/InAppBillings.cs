/*
 * Starts the Soomla store with BasketAssets once, from a single component kept across scene loads,
 * and logs when initialization succeeds.
 */
using UnityEngine;
using Soomla.Store;
using UnityEngine.UI;

public class InAppBillings : MonoBehaviour {
    private static InAppBillings instance = null;

    void Awake() {
        // Later copies destroy only this component, leaving their GameObject in place.
        if (instance == null) {
            instance = this;
            DontDestroyOnLoad (this.gameObject);
        }
        else
            Destroy (this);
    }
	
	void Start () 
    {
        if (!SoomlaStore.Initialized)
        {
            // StartListening
            StoreEvents.OnSoomlaStoreInitialized += onSoomlaStoreInitialized;

            SoomlaStore.Initialize(new BasketAssets());
        }
	}

    public void onSoomlaStoreInitialized()
    {
        Debug.Log("STORE INIT SUCCESS");
    }
}

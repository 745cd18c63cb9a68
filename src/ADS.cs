/*
 * Initializes Unity Ads as soon as the object wakes, picking the game ID by platform and logging
 * the result through the listener callbacks below.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class ADS : MonoBehaviour, IUnityAdsInitializationListener
{
    [SerializeField] string _androidGameId; 
    [SerializeField] string _iOSGameId; 
    string _gameId ;

    void Awake()
    {
        InitializeAds();
     
    }

    public void InitializeAds()
    {
        // Every platform other than an iPhone player, the editor included, gets the Android ID.
        _gameId = (Application.platform == RuntimePlatform.IPhonePlayer)
    ? _iOSGameId
   : _androidGameId;
        Advertisement.Initialize(_gameId, true, this);
    }




    public void OnInitializationComplete()
    {
        Debug.Log("Unity Ads initialization complete.");

    }

    public void OnInitializationFailed(UnityAdsInitializationError error, string message)
    {
        Debug.Log($"Unity Ads Initialization Failed: {error.ToString()} - {message}");



    }
  
}

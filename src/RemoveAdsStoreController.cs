/*
 * Drives the remove-ads purchase button. buy starts the no_ads purchase behind a loading panel; a
 * completed purchase sets the showAds preference to 0, which the ad controller reads, then hides
 * the button. Start must run first, since it initializes the purchase manager and subscribes the
 * completion and failure handlers. Showing and hiding use the button's TweenPosition, and when ads
 * are already off the button is kept at the tween's start position instead of sliding in.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class RemoveAdsStoreController : MonoBehaviour
{
	[SerializeField]
	public GameObject LoadingPanel;

	private void Start()
	{
		PlatformIAPManager.Initialize();
		PlatformIAPManager.Instance.OnPurchaseCompleted += OnPurchaseCompleted;
		PlatformIAPManager.Instance.OnPurchaseFailed += OnPurchaseFailed;
	}


	public void buy()
	{
		LoadingPanel.SetActive(true);
		PlatformIAPManager.Instance.StartPurchase("no_ads");
	}

	private void OnPurchaseCompleted(string productID)
	{
		LoadingPanel.SetActive(false);
		Log.Debug("No Ads Bought");
		PlayerPrefs.SetInt("showAds", 0);
		HideNoAds();
	}

	private void OnPurchaseFailed(string productID)
	{
		Log.Debug("Purchase canceled or failed");
		LoadingPanel.SetActive(false);
	}

	public void ShowAdsWithDelay()
	{
		StartCoroutine(ShowAdsWithDelayCoroutine(3));
	}

	IEnumerator ShowAdsWithDelayCoroutine(float delay)
	{
		Log.Debug("Waiting " + delay + " seconds");
		yield return new WaitForSeconds(delay);
		ShowNoAds();
	}

	public void ShowNoAds()
	{
		Log.Debug("Showing no ads button");
		if (PlayerPrefs.GetInt("showAds", 1) == 1)
		{
			Log.Debug("Ads enabled, showing buy button");
			gameObject.GetComponent<TweenPosition>().PlayForward();
		}
		else
		{
			Log.Debug("Ads disabled, reseting buy button to start position");
			gameObject.transform.localPosition = gameObject.GetComponent<TweenPosition>().from;
		}
	}

	public void HideNoAds()
	{
		Log.Debug("Hiding no ads button");
		if (PlayerPrefs.GetInt("showAds", 1) == 1)
		{
			Log.Debug("Ads enabled, playing hide animation");
			gameObject.GetComponent<TweenPosition>().PlayReverse();
		}
		else
		{

			Log.Debug("Ads disabled, resetting buy button to start position");

			// After a purchase the preference is already 0, so this check still plays the hide
			// tween when the button is away from its start position.
			if (gameObject.transform.localPosition != gameObject.GetComponent<TweenPosition>().from)
			{
				Log.Debug("Button was showing, playing hide animation");
				gameObject.GetComponent<TweenPosition>().PlayReverse();
			}
			else
			{
				gameObject.transform.localPosition = gameObject.GetComponent<TweenPosition>().from;
			}
		}
	}
}

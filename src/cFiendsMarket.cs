/*
 * Runs a market screen as a singleton. Open builds a fresh view and caches the preferences
 * singleton, and Close shuts that view and drops it. Every button, drag and share call goes to the
 * view only while one exists. Update snaps the scroll items on each frame that the view asks for
 * it, and GetPlayerProps joins four preference indexes into one text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class cFiendsMarket : Singleton<cFiendsMarket>
{
	public cFiendsMarketView fiendsMarketView = null;
	
	private cMasterPrefs masterPrefRef = null;

	public cFiendsMarket()
	{

	}

	public void Open()
	{
	    fiendsMarketView = new cFiendsMarketView();
		masterPrefRef = Singleton<cMasterPrefs>.Instance;
		fiendsMarketView.Open();
	}

	public void Close()
	{
		if (fiendsMarketView != null)
		{
			fiendsMarketView.Close();
		}
		// Clearing the reference after closing turns every forwarding method and Update into a
		// no-op until the next Open.
		fiendsMarketView = null;
	}

	public void HatsButtonClicked()
	{
		if (fiendsMarketView != null)
		{
			fiendsMarketView.HatsButtonClicked();
		}
	}

	public void GogglesButtonClicked()
	{
		if (fiendsMarketView != null)
		{
			fiendsMarketView.GogglesButtonClicked();
		}
	}

	public void JewelsButtonClicked()
	{
		if (fiendsMarketView != null)
		{
			fiendsMarketView.JewelsButtonClicked();
		}
	}

	public void FiendsButtonClicked()
	{
		if (fiendsMarketView != null)
		{
			fiendsMarketView.FiendsButtonClicked();
		}
	}

	public void PurchasePropClicked(rFiendsPropItem propItem)
	{
		if (fiendsMarketView != null)
		{
			fiendsMarketView.PurchasePropClicked(propItem);
		}
	}

	public void StartDrag()
	{
		if (fiendsMarketView != null)
		{
			fiendsMarketView.StartDrag();
		}
	}

	public void EndDrag()
	{
		if (fiendsMarketView != null)
		{
			fiendsMarketView.EndDrag();
		}
	}

	public void ShareClicked()
	{
		if (fiendsMarketView != null)
		{
			fiendsMarketView.ShareClicked();
		}
	}

	public void ShareScreenshot()
	{
		if (fiendsMarketView != null)
		{
			StartCoroutine(ShareScreenShot());
		}
	}

	IEnumerator ShareScreenShot()
	{
		Singleton<ShareScreen>.Instance.TakeScreenShot();
		// The one-second wait separates taking the screenshot from sharing it.
		yield return new WaitForSeconds(1.0f);
		Singleton<ShareScreen>.Instance.ShareScreenshot();
	}

	public void Update()
	{
		if (fiendsMarketView != null)
		{
            if (fiendsMarketView.shouldSnap)
            {
                fiendsMarketView.SnapScrollItems();
            }
		}
	}

	public string GetPlayerProps()
	{
		// The preferences are fetched again here, so this works even if Open was never called.
		masterPrefRef = Singleton<cMasterPrefs>.Instance;
		// The order is fiend, eyewear, headwear, neckwear; for example, indexes 2, 0, 5 and 1 give
		// "2,0,5,1".
		string charProps = string.Empty + masterPrefRef.FiendIndex;
		charProps += "," + masterPrefRef.EyewearIndex;
		charProps += "," + masterPrefRef.HeadwearIndex;
		charProps += "," + masterPrefRef.NeckwearIndex;
		return charProps;
	}
}

/*
 * Runs a shop dialog where the player previews, buys and equips a fiend character and three kinds
 * of wearable props. Open clones the fiend models, splits the saved prop data into four tab lists
 * and shows the character tab. Each tab builds its row of scroll items the first time it is shown
 * and reuses that row on later visits. Repeated calls to SnapScrollItems scale the items, pick the
 * one nearest a marker, preview it on the fiend and ease the panel onto it. Two sets of indexes
 * are kept: the previewed look (currentSelected*) and the owned look (lastOwned*); purchase, share
 * and Close (which saves the owned set) all work from the difference between them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class cFiendsMarketView {

	private GameObject fiendsMarketView;
	private rFiendsMarket fiendsMarketRefs;
	private cMasterPrefs masterPrefRefs;

	private List<Image> gogglesList;

	private cPlayer player;
	/// <summary>
	/// Every prop record from prefs; InitializeData sorts these into the four per-tab lists below.
	/// </summary>
	private List<mFiendPropItem> propItems = new List<mFiendPropItem> ();
	private List<mFiendPropItem> headwearItems = new List<mFiendPropItem> ();
	private List<mFiendPropItem> eyewearItems = new List<mFiendPropItem> ();
	private List<mFiendPropItem> fiendItems = new List<mFiendPropItem> ();
	private List<mFiendPropItem> neckwearItems = new List<mFiendPropItem> ();
	/// <summary>
	/// Scroll rows per tab, filled on the first PopulateItems for that tab and reused afterwards,
	/// so position i in a row always matches position i in that tab's data list.
	/// </summary>
	private List<rFiendsPropItem> HeadwearScrollItems = new List<rFiendsPropItem> ();
	private List<rFiendsPropItem> EyewearScrollItems = new List<rFiendsPropItem> ();
	private List<rFiendsPropItem> NeckwearScrollItems = new List<rFiendsPropItem> ();
	private List<rFiendsPropItem> FiendScrollItems = new List<rFiendsPropItem> ();
	private PropType currentSelectedType;
	/// <summary>
	/// Index of the scroll item nearest the active marker. It starts at 1 because slot 0 of a prop
	/// tab is the empty "none" slot.
	/// </summary>
	public int selectedIndex =1;
	/// <summary>
	/// Last index acted on by SnapScrollItems; a change in selectedIndex against this triggers the
	/// sound and SelectItem.
	/// </summary>
	private int previousIndex = -1;
	private bool isDragging;

	/// <summary>
	/// Per-item distances to the center, left and right markers, sized to the current tab by Init
	/// and refilled by each SnapScrollItems call.
	/// </summary>
	private float[] distance;
	private float[] distanceFromLeft;
	private float[] distanceFromRight;
	private int roomItemLength;
	/// <summary>
	/// Spacing between neighbouring items; the panel x that centers item i is i *
	/// -roomItemDistance.
	/// </summary>
	private int roomItemDistance;
	private int distanceFromCenter;
	private bool interactableUpdate;

	/// <summary>
	/// Look currently previewed on the fiend, which may include unpurchased items; -1 means no prop
	/// in that slot.
	/// </summary>
	private int currentSelectedFiend = -1;
	private int currentSelectedHeadwear = -1;
	private int currentSelectedNeckwear = -1;
	private int currentSelectedEyewear = -1;

	/// <summary>
	/// Last purchased choice per slot, loaded from prefs and written back by SaveProps; -1 means no
	/// prop.
	/// </summary>
	private int lastOwnedFiend;
	private int lastOwnedHeadwear = -1;
	private int lastOwnedNeckwear = -1;
	private int lastOwnedEyewear = -1;
	private rFiendsGesture currentFiend;

	/// <summary>
	/// Cleared at the start of PopulateItems and set again by EnableSnap 0.4 seconds after Init.
	/// </summary>
	public bool shouldSnap = false;

	private cGameAudio gameAudioInstance;

	/// <summary>
	/// The item whose purchase dialog is open; PurchaseConfirmed reads it when the dialog calls
	/// back.
	/// </summary>
	private rFiendsPropItem selectedPropItem;
	/// <summary>
	/// The purchased item whose select tick is shown, so the tick can be hidden when another item
	/// takes it.
	/// </summary>
	private rFiendsPropItem currentProp;

	private rFiendMarketItems marketItemRefs;
	public cFiendsMarketView() {
	}

	public void Open() {
		// The order below matters: fiend clones must exist and player and prefs must be set before
		// InitializeData reads saved indexes and lock state.
		fiendsMarketView = Singleton<cViewStack>.Instance.CreateView ("FiendMarket", null, ViewScreenType.Dialog, Layer.Lower, false);
		fiendsMarketRefs = fiendsMarketView.GetComponent<rFiendsMarket> ();

		fiendsMarketRefs.animator.AnimateLeftToCenter (null);
        marketItemRefs = Singleton<cBackground>.Instance.GetFiendMarketItemsRefs();
		// Clones the fiend models, which InitializeData then indexes by the saved fiend index.
		LoadFiendData ();
        player = Singleton<cPlayer>.Instance;
		masterPrefRefs = Singleton<cMasterPrefs>.Instance;

		gameAudioInstance = Singleton<cGameAudio> .Instance;

		InitializeData ();

		currentSelectedType = PropType.Character;
		SetSelected (PropType.Character);
		PopulateItems (fiendItems, PropType.Character);
	}

	/// <summary>
	/// Makes one hidden clone per fiend template under the fiend container, so fiendsList index i
	/// is the same fiend as template i and as character item i.
	/// </summary>
	private void LoadFiendData() {

		fiendsMarketRefs.fiendsList = new List<rFiendsGesture> ();
		for (int i = 0; i < marketItemRefs.fiendsList.Count; i++) {
			GameObject obj = GameObject.Instantiate (marketItemRefs.fiendsList [i].gameObject);
			obj.transform.SetParent (fiendsMarketRefs.fiendsContainer.transform);
			obj.SetActive (false);
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = Vector3.zero;
			rFiendsGesture fiend = obj.GetComponent<rFiendsGesture> ();
			fiendsMarketRefs.fiendsList.Add (fiend);
		}
	}

	/// <summary>
	/// Sizes the distance arrays and measures item spacing for the current tab; PopulateItems calls
	/// it after laying out the items and before any snapping.
	/// </summary>
	private void Init()
	{
		List<rFiendsPropItem> scrollPanel = GetActivePropList(currentSelectedType);
		roomItemLength = scrollPanel.Count;

		distance = new float[roomItemLength];
		distanceFromLeft = new float[roomItemLength];
		distanceFromRight = new float[roomItemLength];
		previousIndex = selectedIndex;
		// Needs at least two items in the row. With items placed 270 apart by PopulateItems this
		// gives 270.
		roomItemDistance = (int)Mathf.Abs(scrollPanel[1].GetComponent<RectTransform>().anchoredPosition.x - scrollPanel[0].GetComponent<RectTransform>().anchoredPosition.x);
		distanceFromCenter = (int)Mathf.Abs(fiendsMarketRefs.center.transform.position.x - scrollPanel[1].transform.localPosition.x);
 
		// The panel x written here is replaced with 0 two lines down, so the panel always starts
		// at x 0 with its y kept.
		fiendsMarketRefs.panel.anchoredPosition = new Vector2(selectedIndex * -roomItemDistance, fiendsMarketRefs.panel.anchoredPosition.y);
		Vector3 pos = fiendsMarketRefs.panel.anchoredPosition;
		fiendsMarketRefs.panel.anchoredPosition = new Vector3(0, pos.y, pos.z);
		// This class is not a MonoBehaviour, so the cFiendsMarket singleton hosts the coroutine.
		Singleton<cFiendsMarket>.Instance.StartCoroutine (EnableSnap());
	}

	/// <summary>
	/// Maps a tab to its scroll row. Any other type gets a fresh empty list that is not stored, so
	/// items added to it are not kept.
	/// </summary>
	private List<rFiendsPropItem> GetActivePropList(PropType type) {

		if (type == PropType.Headgear) {
			return HeadwearScrollItems;
		} else if (type == PropType.Eyewear) {
			return EyewearScrollItems;
		} else if (type == PropType.Neckgear) {
			return NeckwearScrollItems;
		} else if (type == PropType.Character) {
			return FiendScrollItems;
		} 
		return new List<rFiendsPropItem>();
	}

	/// <summary>
	/// Waits 0.4 seconds after the layout is built before setting shouldSnap again.
	/// </summary>
	private IEnumerator EnableSnap() {
		
		yield return new WaitForSeconds (0.4f);
		shouldSnap = true;
	}
		
	/// <summary>
	/// Loads the owned look from prefs, shows it on the matching fiend and sorts the prop records
	/// into the four tab lists, setting each record's lock flag.
	/// </summary>
	private void InitializeData() {

		propItems = masterPrefRefs.PropItemsList;
		lastOwnedFiend = masterPrefRefs.FiendIndex;
		lastOwnedEyewear = masterPrefRefs.EyewearIndex;
		lastOwnedHeadwear = masterPrefRefs.HeadwearIndex;
		lastOwnedNeckwear = masterPrefRefs.NeckwearIndex;

		isDragging = false;

		// The saved fiend index must be within fiendsList; there is no -1 case for the fiend.
		currentFiend = fiendsMarketRefs.fiendsList [lastOwnedFiend];
		currentFiend.gameObject.SetActive (true);
		currentSelectedFiend = lastOwnedFiend;

		// SetProp ignores -1, so slots saved as empty stay hidden.
		SetProp (PropType.Eyewear, lastOwnedEyewear);
		SetProp (PropType.Headgear, lastOwnedHeadwear);
		SetProp (PropType.Neckgear, lastOwnedNeckwear);

		// The tab lists are appended to, not cleared, and keep the order of PropItemsList; that
		// order is the index used for sprites, scroll positions and saved indexes.
		for (int i = 0; i < propItems.Count; i++) {
			mFiendPropItem item = propItems [i];
			if (item.PropType == PropType.Headgear) {
				if (IsLocked (item)) {
					item.IsLocked = true;
				}
				else {
					item.IsLocked = false;
				}
				headwearItems.Add (item);
			} else if (item.PropType == PropType.Eyewear) {
				if (IsLocked (item)) {
					item.IsLocked = true;
				} else {
					item.IsLocked = false;
				}
				eyewearItems.Add (item);
			} else if (item.PropType == PropType.Neckgear) {
				if (IsLocked (item)) {
					item.IsLocked = true;
				} else {
					item.IsLocked = false;
				}
				neckwearItems.Add (item);
			} else if (item.PropType == PropType.Character) {
				if (IsLocked (item)) {
					item.IsLocked = true;
				} else {
					item.IsLocked = false;
				}
				fiendItems.Add (item);
			}
		}

	}

	/// <summary>
	/// Shows one tab: hides the old tab's items, builds or reuses the new tab's row, lays it out,
	/// then selects and centers the owned item.
	/// </summary>
	public void PopulateItems(List<mFiendPropItem> list, PropType type) {
		shouldSnap = false;
		bool isItemsAvailable = false;
		// Must run before currentSelectedType changes, because it hides the items of the tab being
		// left.
		ClearPreviousItems ();

		float startX = 0;
		int itemCount = 0;
		// Item spacing in local units: item i sits at x = 270 * i, for example item 3 at 810.
		float xMove = 270;

		currentSelectedType = type;

		List<rFiendsPropItem> scrollPanel = GetActivePropList (currentSelectedType);

		// A non-empty row means this tab was built on an earlier visit, so its items are only
		// reactivated and refreshed.
		if (scrollPanel.Count > 0) {
			isItemsAvailable = true;
		}

		for (int i = 0; i < list.Count; i++) {
			int index = i;
			rFiendsPropItem item;
			GameObject obj;
			if (isItemsAvailable) {
				obj = scrollPanel[i].gameObject;
				item = scrollPanel[i];
				obj.SetActive (true);

				// When a row is reused, a prop tab's slot 0 is reset to the "none" look and skips
				// the layout and data refresh; on the first build it goes through UpdatePropInfo,
				// which gives the empty look only to records priced -1.
				if (i == 0 && type != PropType.Character) {
					SetEmptyProp (item);
					continue;
				}
			} else {
				
				// First visit: creates a new item and stores it in this tab's row.
				obj = GetPropItemObject ();
				item = obj.GetComponent<rFiendsPropItem> ();
				AddScrollItem (item, type);
			}
			obj.transform.localPosition = new Vector3 (startX + xMove * index, 0, 0);
			// Stores the layout position so ResetPositions and SnapItems can measure from it
			// later.
			item.position = obj.transform.localPosition;
			item.index = index;
			// propItem must be set before UpdatePropInfo, which writes the lock flag through
			// item.propItem.
			item.propItem = list [index];

			UpdatePropInfo (item, list [index], i);
		}

		// Init measures spacing from the positions just set, so it has to come after the loop.
		Init ();

		// Selects the owned item, or item 1 when the slot is empty (-1).
		if (GetCurrentOwnedIndex (type) != -1) {
			SelectItem (GetCurrentOwnedIndex (type));
		} else {
			SelectItem (1);
		}

		// Jumps the panel to the owned item at once; with -1 the panel stays at x 0 from Init.
		SnapToIndex (GetCurrentOwnedIndex (type));
		SnapScrollItems ();
	}

	private int GetCurrentOwnedIndex(PropType type) {
		if (type == PropType.Headgear) {
			return lastOwnedHeadwear;
		} else if (type == PropType.Eyewear) {
			return lastOwnedEyewear;
		} else if (type == PropType.Neckgear) {
			return lastOwnedNeckwear;
		} else if (type == PropType.Character) {
			return lastOwnedFiend;
		}
		return -1;
	}
		
	/// <summary>
	/// Instantiates the PropItem resource under the scroll content at 0.75 scale.
	/// </summary>
	private GameObject GetPropItemObject() {

		GameObject obj = GameObject.Instantiate (Resources.Load ("PropItem")) as GameObject;
		obj.transform.parent = fiendsMarketRefs.scrollContent.transform;
		obj.transform.localScale = new Vector3 (0.75f, 0.75f, 1);
		return obj;
	}

	/// <summary>
	/// Gives an item the "none" look: no lock, price or image, only the none marker.
	/// </summary>
	private void SetEmptyProp(rFiendsPropItem item) {
		item.lockBtn.SetActive (false);
		item.priceBtn.SetActive (false);
		item.propImage.gameObject.SetActive (false);
		item.noneObj.gameObject.SetActive (true);
	}

	private void AddScrollItem(rFiendsPropItem item, PropType type) {
		if (type == PropType.Headgear) {
			HeadwearScrollItems.Add (item);
		} else if (type == PropType.Eyewear) {
			EyewearScrollItems.Add (item);
		} else if (type == PropType.Neckgear) {
			NeckwearScrollItems.Add (item);
		} else if (type == PropType.Character) {
			FiendScrollItems.Add (item);
		}
	}
		
	/// <summary>
	/// Fills an item's visuals from its record. Passing index -1 keeps the current sprite;
	/// PurchaseConfirmed uses this to refresh only the price and lock state.
	/// </summary>
	private void UpdatePropInfo(rFiendsPropItem item, mFiendPropItem dataModel, int index) {
		
		item.costLbl.text = dataModel.Price + "";
		// Price 0 means free, so the record is marked purchased; price -1 marks the empty slot and
		// skips the rest.
		if (dataModel.Price == 0) {
			dataModel.IsPurchased = true;
		} else if (dataModel.Price == -1) {
			SetEmptyProp (item);
			return;
		}

		if (index != -1) {
			item.propImage.sprite = GetSpriteForType (dataModel.PropType, index);
		}

		// Per-type scale and offset for the image; for characters the tick and buttons are moved
		// lower.
		if (dataModel.PropType == PropType.Neckgear) {
			item.propImage.transform.localScale = new Vector3 (1.8f, 1.8f, 1);
		} else if (dataModel.PropType == PropType.Eyewear) {
			item.propImage.transform.localScale = new Vector3 (1.4f, 1.4f, 1);
			item.propImage.transform.localPosition = new Vector3 (0, 30, 0);
		} else if (dataModel.PropType == PropType.Character) {
			item.selectTick.transform.localPosition = new Vector3 (0, -215, 0);
			item.propImage.transform.localScale = new Vector3 (0.8f, 0.8f, 1);
			item.lockBtn.transform.localPosition = new Vector3 (0, -240f, 0);
			item.priceBtn.transform.localPosition = new Vector3 (0, -240f, 0);
		} else if (dataModel.PropType == PropType.Headgear) {
			item.propImage.transform.localScale = new Vector3 (1.2f, 1.2f, 1);
			item.propImage.transform.localPosition = new Vector3 (0, 30, 0);
		}
		// Resets the image to its sprite's pixel size; the localScale set above applies on top of
		// it.
		item.propImage.SetNativeSize ();
        item.lockBtn.gameObject.SetActive(false);
        if (dataModel.UnlockType == PropUnlockType.Level)
        {
            item.unlockText.text = "Unlock at level " + dataModel.UnlockValue + "";
        }
        else
        {
            item.unlockText.text = "Unlock at room " + dataModel.UnlockValue + "";
        }

        // Owned items show neither price nor lock; otherwise the icon matches the currency.
        if (dataModel.IsPurchased)
        {
            item.priceBtn.gameObject.SetActive(false);
            item.lockBtn.gameObject.SetActive(false);
        }
        else if (dataModel.PriceType == InappType.Gem)
        {
            item.goldIcon.gameObject.SetActive(false);
            item.gemsIcon.gameObject.SetActive(true);
        }
        else
        {
            item.goldIcon.gameObject.SetActive(true);
            item.gemsIcon.gameObject.SetActive(false);
        }

		// A locked item hides the price and shows the lock text set above, overriding the currency
		// setup.
		if (IsLocked (dataModel)) {
			item.propItem.IsLocked = true;
			item.priceBtn.SetActive (false);
			item.lockBtn.gameObject.SetActive (true);
		} else {
			item.propItem.IsLocked = false;
		}
	}
		
	/// <summary>
	/// Purchased items are never locked. Otherwise a level unlock needs player level &gt;=
	/// UnlockValue (UnlockValue 5: level 4 locked, level 5 open), and a room unlock needs the
	/// highest unlocked room's ID &gt;= UnlockValue; with no unlocked room it stays locked.
	/// </summary>
	private bool IsLocked(mFiendPropItem dataModel) {
		if (dataModel.IsPurchased) {
			return false;
		}

		bool isLocked = true;

		if (dataModel.UnlockType == PropUnlockType.Level) {
			if (player.GetLevel () >= dataModel.UnlockValue) {
				isLocked = false;
			}
		}
		else if(player.GetMaxUnlockedRoom() != null && player.GetMaxUnlockedRoom().ID >= dataModel.UnlockValue)
        {
			isLocked = false;
		}
		return isLocked;
	}
		
	/// <summary>
	/// Returns null when the index is beyond that type's image list.
	/// </summary>
	private Sprite GetSpriteForType(PropType type, int index) {
		Sprite sprite = null;
		if (type == PropType.Headgear && index < marketItemRefs.headwearImages.Count) {
			sprite = marketItemRefs.headwearImages [index];
		} else if (type == PropType.Eyewear && index < marketItemRefs.eyewearImages.Count) {
			sprite = marketItemRefs.eyewearImages [index];
		} else if (type == PropType.Neckgear && index < marketItemRefs.neckwearImages.Count) {
			sprite = marketItemRefs.neckwearImages [index];
		} else if (type == PropType.Character && index < marketItemRefs.fiendsImages.Count) {
			sprite = marketItemRefs.fiendsImages [index];
		}
		return sprite;
	}

	/// <summary>
	/// Hides every item in the current tab's row; the items stay in the row for reuse.
	/// </summary>
	private void ClearPreviousItems() {
		
		List<rFiendsPropItem> scrollItems = GetActivePropList (currentSelectedType);
		for (int i = 0; i < scrollItems.Count; i++) {
			rFiendsPropItem item = scrollItems [i];
			item.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Only the owned look is saved; an unpurchased preview is dropped.
	/// </summary>
	private void SaveProps() {
		masterPrefRefs.FiendIndex = lastOwnedFiend;
		masterPrefRefs.EyewearIndex = lastOwnedEyewear;
		masterPrefRefs.HeadwearIndex = lastOwnedHeadwear;
		masterPrefRefs.NeckwearIndex = lastOwnedNeckwear;
	}

	public void Close() {
		SaveProps ();
		Destroy ();
	}

	/// <summary>
	/// Removes the view without saving; Close saves first.
	/// </summary>
	public void Destroy() {
		if (fiendsMarketView != null) {
			GameObject.Destroy (fiendsMarketView.gameObject);
		}
	}

	/// <summary>
	/// Puts all four tab buttons back in the header with the normal tile and icon, so SetSelected
	/// can then mark one tab.
	/// </summary>
	private void ResetStates() {
		fiendsMarketRefs.hatsBtn.transform.SetParent (fiendsMarketRefs.headerBar.transform);
		fiendsMarketRefs.gogglesBtn.transform.SetParent (fiendsMarketRefs.headerBar.transform);
		fiendsMarketRefs.jewelsBtn.transform.SetParent (fiendsMarketRefs.headerBar.transform);
		fiendsMarketRefs.fiendsBtn.transform.SetParent (fiendsMarketRefs.headerBar.transform);

		fiendsMarketRefs.headwearIcon.gameObject.SetActive (true);
		fiendsMarketRefs.neckwearIcon.gameObject.SetActive (true);
		fiendsMarketRefs.fiendIcon.gameObject.SetActive (true);
		fiendsMarketRefs.eyewearIcon.gameObject.SetActive (true);

		fiendsMarketRefs.eyewearIconSelected.gameObject.SetActive (false);
		fiendsMarketRefs.headwearIconSelected.gameObject.SetActive (false);
		fiendsMarketRefs.fiendIconSelected.gameObject.SetActive (false);
		fiendsMarketRefs.neckwearIconSelected.gameObject.SetActive (false);

		fiendsMarketRefs.hatsBtn.sprite = fiendsMarketRefs.normalTile;
		fiendsMarketRefs.gogglesBtn.sprite = fiendsMarketRefs.normalTile;
		fiendsMarketRefs.jewelsBtn.sprite = fiendsMarketRefs.normalTile;
		fiendsMarketRefs.fiendsBtn.sprite = fiendsMarketRefs.normalTile;
	}

	/// <summary>
	/// Moves the chosen tab's button to the icons bar and gives it the selected tile and icon.
	/// </summary>
	private void SetSelected(PropType type) {
		ResetStates ();

		if (type == PropType.Headgear) {
			fiendsMarketRefs.hatsBtn.transform.SetParent (fiendsMarketRefs.iconsBar.transform);
			fiendsMarketRefs.headwearIcon.gameObject.SetActive (false);
			fiendsMarketRefs.headwearIconSelected.gameObject.SetActive (true);
			fiendsMarketRefs.hatsBtn.sprite = fiendsMarketRefs.selectedTile;
		} else if (type== PropType.Eyewear) {
			fiendsMarketRefs.gogglesBtn.transform.SetParent (fiendsMarketRefs.iconsBar.transform);
			fiendsMarketRefs.eyewearIcon.gameObject.SetActive (false);
			fiendsMarketRefs.eyewearIconSelected.gameObject.SetActive (true);
			fiendsMarketRefs.gogglesBtn.sprite = fiendsMarketRefs.selectedTile;
		} else if (type == PropType.Neckgear) {
			fiendsMarketRefs.jewelsBtn.transform.SetParent (fiendsMarketRefs.iconsBar.transform);
			fiendsMarketRefs.neckwearIcon.gameObject.SetActive (false);
			fiendsMarketRefs.neckwearIconSelected.gameObject.SetActive (true);
			fiendsMarketRefs.jewelsBtn.sprite = fiendsMarketRefs.selectedTile;
		} else if (type == PropType.Character) {
			fiendsMarketRefs.fiendsBtn.transform.SetParent (fiendsMarketRefs.iconsBar.transform);
			fiendsMarketRefs.fiendIcon.gameObject.SetActive (false);
			fiendsMarketRefs.fiendIconSelected.gameObject.SetActive (true);
			fiendsMarketRefs.fiendsBtn.sprite = fiendsMarketRefs.selectedTile;
		}
	}
		
	/// <summary>
	/// Previews item index of the current tab on the fiend, moves the tick if the item is owned and
	/// records it as owned. The index must be non-negative; indexes past the end of the row are
	/// ignored.
	/// </summary>
	private void SelectItem(int index) {

		List<rFiendsPropItem> scrollpanel = GetActivePropList (currentSelectedType);
		if (index >= scrollpanel.Count) {
			return;
		}
		rFiendsPropItem item =scrollpanel [index];

		// The "none" slot removes the prop and also clears the owned index, so closing saves that
		// slot as empty.
		if (item.propItem.Price == -1) {
			UnselectProp (currentSelectedType);
			if (currentProp != null) {
				currentProp.selectTick.gameObject.SetActive (false);
			}
			return;
		}

		// Only owned items take the tick; an unowned item is still previewed below but the tick
		// stays where it was.
		if (item.propItem.IsPurchased) {
			if (currentProp != null) {
				currentProp.selectTick.gameObject.SetActive (false);
			}
			currentProp = item;
		}
	
		if (item.propItem.IsPurchased) {
			item.selectTick.gameObject.SetActive (true);
		}

		// Props are images on each fiend clone, so after switching fiend the selected props are
		// applied again to the new one.
		if (currentSelectedType == PropType.Character) {
			SetProp (PropType.Character, index);
			SetProp (PropType.Headgear, currentSelectedHeadwear);
			SetProp (PropType.Neckgear, currentSelectedNeckwear);
			SetProp (PropType.Eyewear, currentSelectedEyewear);
		} else {
			SetProp (currentSelectedType, index);
		}

		// Records the item as owned only if it is purchased; an unowned preview leaves lastOwned
		// unchanged, which CanShare later detects.
		UpdateLastOwnedItem (item.propItem, index);
        UpdateShareButton ();
	}

	private void UpdateLastOwnedItem(mFiendPropItem propItem, int index) {

		if (propItem.IsPurchased) {

			if (propItem.PropType == PropType.Character) {
				lastOwnedFiend = index;
			} else if (propItem.PropType == PropType.Headgear) {
				lastOwnedHeadwear = index;
			} else if (propItem.PropType == PropType.Eyewear) {
				lastOwnedEyewear = index;
			} else if (propItem.PropType == PropType.Neckgear) {
				lastOwnedNeckwear = index;
			}
		} 
	}
	
	/// <summary>
	/// Puts the fiend and props back to the owned look and makes the preview match it.
	/// </summary>
	public void SetLastOwnedState() {
		if(currentFiend != null)
        {
            if (currentSelectedFiend != lastOwnedFiend)
            {
                fiendsMarketRefs.fiendsList[currentSelectedFiend].gameObject.SetActive(false);
                currentFiend = fiendsMarketRefs.fiendsList[lastOwnedFiend];
                currentFiend.gameObject.SetActive(true);
                currentSelectedFiend = lastOwnedFiend;
            }
            if (lastOwnedEyewear != -1)
            {
                    currentFiend.props.eyewear.sprite = marketItemRefs.eyewearImages[lastOwnedEyewear];
            }
            else
            {
                currentFiend.props.eyewear.gameObject.SetActive(false);
            }
            if (lastOwnedNeckwear != -1)
            {
                currentFiend.props.neckwear.sprite = marketItemRefs.neckwearImages[lastOwnedNeckwear];
            }
            else
            {
                currentFiend.props.neckwear.gameObject.SetActive(false);
            }
            if (lastOwnedHeadwear != -1)
            {
                    currentFiend.props.headwear.sprite = marketItemRefs.headwearImages[lastOwnedHeadwear];
            }
            else
            {
                currentFiend.props.headwear.gameObject.SetActive(false);
            }
            // The selection names the owned look again, so the next pick builds on it.
            currentSelectedEyewear = lastOwnedEyewear;
            currentSelectedNeckwear = lastOwnedNeckwear;
            currentSelectedHeadwear = lastOwnedHeadwear;
        }
	}

    /// <summary>
    /// Always shows the share button, whatever is selected.
    /// </summary>
    private void UpdateShareButton()
    {
        fiendsMarketRefs.shareBtn.SetActive(true);

    }
	/// <summary>
	/// Shares right away when the preview matches the owned look; otherwise asks whether to revert
	/// first, and "no" does nothing.
	/// </summary>
	public void ShareClicked() {
        bool canShare = CanShare();
        if (!canShare)
        {
            Singleton<cCommonDialog>.Instance.ShowConfirmationDialog("CONFIRM", "You do not own some of these item(s). Should we revert the changes before sharing?", new cCommonDialog.CallBackDelegate(RevertPropsAndShare), new cCommonDialog.CallBackDelegate(NoClicked), 325, -45);
            return;
        }
        Singleton<cFiendsMarket>.Instance.ShareScreenshot();
    }

    public void RevertPropsAndShare()
    {
        SetLastOwnedState();
        Singleton<cFiendsMarket>.Instance.ShareScreenshot();
    }

    /// <summary>
    /// True only when all four previewed indexes equal the owned ones; for example previewing
    /// unowned eyewear 3 while eyewear 1 is owned gives false.
    /// </summary>
    private bool CanShare(){
        bool canShare = false;
        if (currentSelectedEyewear == lastOwnedEyewear && currentSelectedFiend == lastOwnedFiend && currentSelectedHeadwear == lastOwnedHeadwear && currentSelectedNeckwear == lastOwnedNeckwear)
        {
            canShare = true;
        }
        else
        {
            canShare = false;
        }
        return canShare;
    }

	/// <summary>
	/// Applies one choice to the visible fiend and records it as previewed; -1 leaves everything as
	/// it is.
	/// </summary>
	private void SetProp(PropType type, int index)
	{
		if (index == -1) {
			return;
		}
		
		if (type == PropType.Character) {
			// currentSelectedFiend must name a valid clone here, since that clone is hidden before
			// the new one is shown.
			fiendsMarketRefs.fiendsList[currentSelectedFiend].gameObject.SetActive(false);
			currentFiend = fiendsMarketRefs.fiendsList [index];
			currentFiend.gameObject.SetActive (true);
			currentSelectedFiend = index;
		} else if (type == PropType.Headgear) {
			// Prop images belong to currentFiend, so this changes only the fiend now shown.
			currentFiend.props.headwear.sprite = marketItemRefs.headwearImages [index];
			currentFiend.props.headwear.gameObject.SetActive (true);
			currentSelectedHeadwear = index;
		} else if (type == PropType.Eyewear) {
			currentFiend.props.eyewear.sprite = marketItemRefs.eyewearImages [index];
			currentFiend.props.eyewear.gameObject.SetActive (true);
			currentSelectedEyewear = index;
		} else if (type == PropType.Neckgear) {
			currentFiend.props.neckwear.sprite = marketItemRefs.neckwearImages [index];
			currentFiend.props.neckwear.gameObject.SetActive (true);
			currentSelectedNeckwear = index;
		}
  
	}

	/// <summary>
	/// Hides the slot's prop and sets both its preview and owned index to -1; character type has no
	/// case here.
	/// </summary>
	private void UnselectProp(PropType type)
	{
		if (type == PropType.Headgear) {
			currentFiend.props.headwear.gameObject.SetActive (false);
			currentSelectedHeadwear = -1;
      
			lastOwnedHeadwear = -1;
		} else if (type == PropType.Eyewear) {
			currentFiend.props.eyewear.gameObject.SetActive (false);
			currentSelectedEyewear = -1;
			lastOwnedEyewear = -1;
		} else if (type == PropType.Neckgear) {
			currentFiend.props.neckwear.gameObject.SetActive (false);
			currentSelectedNeckwear = -1;
			lastOwnedNeckwear = -1;
		}
	}

	public void SetBlockerActive(bool enabled) {
		
	}

	/// <summary>
	/// Does nothing when the tab is already open. PopulateItems has already set currentSelectedType
	/// to Headgear, so SetSelected marks this tab.
	/// </summary>
	public void HatsButtonClicked() {

		if (currentSelectedType == PropType.Headgear) {
			return;
		}
		PopulateItems (headwearItems, PropType.Headgear);
		SetSelected (currentSelectedType);
	}

	public void GogglesButtonClicked() {

		if (currentSelectedType == PropType.Eyewear) {
			return;
		}
		PopulateItems (eyewearItems, PropType.Eyewear);
		SetSelected (currentSelectedType);
	}

	public void JewelsButtonClicked() {

		if (currentSelectedType == PropType.Neckgear) {
			return;
		}
		PopulateItems (neckwearItems, PropType.Neckgear);
		SetSelected (currentSelectedType);
	}

	public void FiendsButtonClicked() {

		if (currentSelectedType == PropType.Character) {
			return;
		}
		PopulateItems (fiendItems, PropType.Character);
		SetSelected (currentSelectedType);
	}

	/// <summary>
	/// Keeps the item for the dialog callback, then offers to buy currency when the balance is too
	/// low or asks to confirm the purchase otherwise.
	/// </summary>
	public void PurchasePropClicked(rFiendsPropItem propItem) {
		mFiendPropItem item = propItem.propItem;
		selectedPropItem = propItem;
		if (item.PriceType == InappType.Gem) {
			if (item.Price > player.GetGems ()) {
				Singleton<cCommonDialog>.Instance.ShowMarketConfirmationDialog("Not Enough Diamonds", "Do you want to purchase Diamonds?", CurrencyType.Diamonds, new cCommonDialog.CallBackDelegate (OpenMarket), new cCommonDialog.CallBackDelegate (NoClicked), 300, -20);
			} else {
				Singleton<cCommonDialog>.Instance.ShowMarketConfirmationDialog( "CONFIRM", "Are you sure you want to purchase this item ?", CurrencyType.Diamonds, new cCommonDialog.CallBackDelegate (PurchaseConfirmed), new cCommonDialog.CallBackDelegate (NoClicked), 300, -20);
			}
		} else {
			if (item.Price > player.GetCoins ()) {
				Singleton<cCommonDialog>.Instance.ShowMarketConfirmationDialog("Not Enough Coins", "Do you want to purchase Coins?", CurrencyType.Coins, new cCommonDialog.CallBackDelegate (OpenMarket), new cCommonDialog.CallBackDelegate (NoClicked), 300, -20);
			} else {
				Singleton<cCommonDialog>.Instance.ShowMarketConfirmationDialog( "CONFIRM", "Are you sure you want to purchase this item ?", CurrencyType.Coins, new cCommonDialog.CallBackDelegate (PurchaseConfirmed), new cCommonDialog.CallBackDelegate (NoClicked), 300, -20);
			} 
		}
	}

	/// <summary>
	/// Checks the balance again when confirmed, then deducts the price, marks the record purchased
	/// and saves it through prefs.
	/// </summary>
	public void PurchaseConfirmed() {
		mFiendPropItem item = selectedPropItem.propItem;
		if (item.PriceType == InappType.Gem) {
			if (item.Price > player.GetGems ()) {
				Singleton<cCommonDialog>.Instance.ShowMarketConfirmationDialog("Not Enough Diamonds", "Do you want to purchase Diamonds?", CurrencyType.Diamonds, new cCommonDialog.CallBackDelegate (OpenMarket), new cCommonDialog.CallBackDelegate (NoClicked), 300, -20);
			} else {
				player.DeductGems (item.Price);
				Singleton<cMainHud>.Instance.DeductGemsAnimation (item.Price, 0.5f, 0);
				item.IsPurchased = true;
				masterPrefRefs.UpdatePropItem (item);
				// Keeps the sprite, hides the price and lock, then selects the item so it gets the
				// tick and becomes the owned choice.
				UpdatePropInfo (selectedPropItem, item, -1);
				SelectItem (selectedPropItem.index);
			}
		} else {
			if (item.Price > player.GetCoins ()) {
				Singleton<cCommonDialog>.Instance.ShowMarketConfirmationDialog("Not Enough Coins", "Do you want to purchase Coins?", CurrencyType.Diamonds, new cCommonDialog.CallBackDelegate (OpenMarket), new cCommonDialog.CallBackDelegate (NoClicked), 300, -20);
			} else {
				player.DeductCoins (item.Price);
				Singleton<cMainHud>.Instance.DeductCoinsAnimation (item.Price, 0.5f, 0);
				item.IsPurchased = true;
				masterPrefRefs.UpdatePropItem (item);
				UpdatePropInfo (selectedPropItem, item, -1);
				SelectItem (selectedPropItem.index);
			} 
		}

	}

	/// <summary>
	/// Opens the gem shop tab.
	/// </summary>
	public void OpenMarket() {
		Singleton<cMainHud> .Instance.SelectShopButton (MarketType.Gems);
	}

	public void NoClicked() {
		
	}

	public void StartDrag() {
		isDragging = true;
	}

	/// <summary>
	/// Makes the next SnapScrollItems call run UpdateButtonInteractable once.
	/// </summary>
	public void EndDrag() {
		isDragging = false;
		interactableUpdate = true;
	}

	/// <summary>
	/// Called repeatedly; Init must have run for the current tab so the distance arrays match its
	/// row. Scales items by closeness to the center, picks the index nearest a marker and, when not
	/// dragging, selects it and eases the panel toward it.
	/// </summary>
	public void SnapScrollItems() {
		List<rFiendsPropItem> scrollItems = GetActivePropList (currentSelectedType);
		for (int i = 0; i < scrollItems.Count; i++) {

			Transform item = scrollItems [i].transform;
			distance[i] = Mathf.Abs(fiendsMarketRefs.center.transform.position.x - item.position.x);
			distanceFromLeft[i] = Mathf.Abs(fiendsMarketRefs.left.transform.position.x - item.position.x);
			distanceFromRight[i] = Mathf.Abs(fiendsMarketRefs.right.transform.position.x - item.position.x);

			// For example with distanceFromCenter 500: distance 0 gives 1, scaled to 0.85;
			// distance 2 gives (500 - 300) / 500 = 0.4, so 0.34; distance 3 is negative, clamped
			// to 0.35, so 0.2975.
			float scale = (distanceFromCenter - distance [i] * 150) / distanceFromCenter;
			float computedScale = Mathf.Max (0.35f, scale) * 0.85f;
			item.localScale = new Vector3 (computedScale, computedScale, 1);
		}

		float minDistance = Mathf.Min(distance);
		float minDistanceRight = Mathf.Min(distanceFromRight);
		float minDistanceLeft = Mathf.Min(distanceFromLeft);

		// Moving right picks the item nearest the left marker, moving left the one nearest the
		// right marker, and at rest the one nearest the center. On ties the last index wins, since
		// the loops do not break.
		if (fiendsMarketRefs.itemsScroller.velocity.x >0) {
			for (int i = 0; i < roomItemLength; i++) {        
				if (minDistanceLeft == distanceFromLeft [i]) {
					selectedIndex = i;
				}
			}
		} else if (fiendsMarketRefs.itemsScroller.velocity.x < 0) {
			for (int i = 0; i < roomItemLength; i++) {        
				if (minDistanceRight == distanceFromRight [i]) {
					selectedIndex = i;
				}
			}
		} else {
			for (int i = 0; i < roomItemLength; i++) {        
				if (minDistance == distance [i]) {
					selectedIndex = i;
				}
			}
		}
		// While dragging only the scale changes; selection and panel easing wait for the drag to
		// end.
		if (!isDragging) {
			if (selectedIndex != previousIndex) {
				previousIndex = selectedIndex;
				gameAudioInstance.PlaySFX (kAudio.SFX.SideScroll);
				SelectItem (selectedIndex);
			}
			// Target panel x for the selected item, for example index 2 with spacing 270 gives
			// -540.
			LerpToNextItem (selectedIndex * -roomItemDistance, 6f);

			UpdateButtonInteractable ();
		}

		if (interactableUpdate) {
			interactableUpdate = false;
			UpdateButtonInteractable ();
		}
	}
		
	/// <summary>
	/// Moves the panel part of the way toward position on each call: at 60 fps, t = 6 / 60 = 0.1,
	/// so from 0 toward -540 the first call reaches -54.
	/// </summary>
	void LerpToNextItem (int position, float speedFactor) {

		float newX = Mathf.Lerp (fiendsMarketRefs.panel.anchoredPosition.x, position, Time.deltaTime * speedFactor);

		Vector3 newPosition = new Vector2 (newX, fiendsMarketRefs.panel.anchoredPosition.y);
		fiendsMarketRefs.panel.anchoredPosition = newPosition;
	}

	/// <summary>
	/// Places the panel on item index at once; -1 leaves it where it is.
	/// </summary>
	void SnapToIndex(int index) {
		if (index == -1) {
			return;
		}
		float position = index * -roomItemDistance;
		Vector3 newPosition = new Vector2 (position, fiendsMarketRefs.panel.anchoredPosition.y);
		fiendsMarketRefs.panel.anchoredPosition = newPosition;
	}
		
	/// <summary>
	/// Returns every item in the current row to the position stored by PopulateItems.
	/// </summary>
	private void ResetPositions() {
		List<rFiendsPropItem> scrollItems = GetActivePropList (currentSelectedType);
		for (int i = 0; i < scrollItems.Count; i++) {
			Vector3 pos = scrollItems [i].position;
			scrollItems [i].transform.localPosition = pos;
		}
	}

	/// <summary>
	/// Pushes the neighbours of item index slightly outward from their stored positions. Each call
	/// measures from the stored position, so the offset does not build up: at 60 fps t is about
	/// 0.0083, giving about 0.58 units of the 70.
	/// </summary>
	private void SnapItems(int index) {
		List<rFiendsPropItem> scrollItems = GetActivePropList (currentSelectedType);
		if (index + 1 < scrollItems.Count) {
			Vector3 refPos = scrollItems [index + 1].position;

			float refPosX = refPos.x + 70;
			float newX =  Mathf.Lerp (refPos.x, refPosX, Time.deltaTime * 0.5f);

			Vector3 newPosition = new Vector2 (newX, refPos.y);
			scrollItems [index + 1].transform.localPosition = newPosition; 
		}
		if (index - 1 >= 0) {
			Vector3 refPos = scrollItems [index - 1].position;
		
			float refPosX = refPos.x - 70;
			float newX =  Mathf.Lerp (refPos.x, refPosX, Time.deltaTime * 0.5f);

			Vector3 newPosition = new Vector2 (newX, refPos.y);
			scrollItems [index - 1].transform.localPosition = newPosition; 
		}
	}


	public void UpdateButtonInteractable() {
	}
}

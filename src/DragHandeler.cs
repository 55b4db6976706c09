/*
 * Lets the player drag a tower icon onto the map. Starting a drag spawns a copy of prefabItem as
 * the shared static itemBeingDragged. While dragging, the copy snaps over slots and is tinted
 * green or red. Ending the drag destroys the copy unless a Slot drop has reparented it. The gun
 * panel moves out of view during the drag, and the grid overlay shows while the stored Grid
 * setting is 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using DG.Tweening;

public class DragHandeler : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {
	public GameObject prefabItem;
	public static int valueTower;
	public static GameObject itemBeingDragged;
	Camera mainCamera;
	Transform startParent;
	GameObject SideGreen;
	GameObject SideRed;
	public GameObject panel_Gun;
	/// <summary>
	/// Off-screen anchor for the gun panel; posIn puts it back.
	/// </summary>
	Vector2 posOut = new Vector2 (0, -90);
	Vector2 posIn = Vector2.zero;
	public GameObject GridMap;

	void Start () {
		mainCamera = Camera.main;
	}

	#region IBeginDragHandler implementation

	public void OnBeginDrag (PointerEventData eventData)
	{	
		SoundManager.instance.PullGun_Sound ();
		panel_Gun.GetComponent<RectTransform> ().DOAnchorPos (posOut, 0f);

		// Recorded so OnEndDrag can tell whether a drop moved the copy elsewhere.
		startParent = transform.parent;
		InstancePrefab ();

		if (PlayerPrefs.GetInt ("Grid") == 1) {
		GridMap.SetActive(true);
		}
		Control.instance.RemovePre_Choose ();
		Control.instance.panel_control.GetComponent<RectTransform>().DOAnchorPos(posIn,0f);

	}

	#endregion

	#region IDragHandler implementation

	public void OnDrag (PointerEventData eventData)
	{
		itemBeingDragged.transform.position = Input.mousePosition;
		Ray ray = mainCamera.ScreenPointToRay (Input.mousePosition);
		RaycastHit2D[] hits = Physics2D.RaycastAll (ray.origin, ray.direction);
		// Snapping needs exactly one non-enemy collider under the pointer, and its PlaceTower
		// index picks the UI slot; zero hits, two or more hits, or an enemy all show red.
		if (hits.Length == 1 && hits[0].collider != null && !hits [0].collider.gameObject.tag.Equals ("Enemy")) {
			PlaceTower placeTower = hits [0].collider.gameObject.GetComponent<PlaceTower> ();
			if (Control.instance.towerUI [placeTower.index].transform.gameObject != null) {
				
				Vector3 posSlot = Control.instance.towerUI [placeTower.index].transform.position;
				itemBeingDragged.transform.position = posSlot;
			}
			if (Control.instance.towerUI [placeTower.index].transform.childCount == 0) {
				SideGreen.SetActive (true);
				SideRed.SetActive (false);
			} else {
				SideGreen.SetActive (false);
				SideRed.SetActive (true);
			}


		} else {
			
				SideGreen.SetActive (false);
				SideRed.SetActive (true);
		
		}

	}

	#endregion

	#region IEndDragHandler implementation

	public void OnEndDrag (PointerEventData eventData)
	{       
		Control.instance.panel_control.GetComponent<RectTransform>().DOAnchorPos(posIn,0f);
		panel_Gun.GetComponent<RectTransform>().DOAnchorPos(posIn,0f).SetEase(Ease.OutBack);
	
		if (null != itemBeingDragged) {
			// Slot.OnDrop reparents an accepted item before this runs, so only a rejected or
			// missed drop is still under startParent and gets destroyed.
			if (itemBeingDragged.transform.parent == startParent) {
				Destroy (itemBeingDragged);
			}
		}
		if (PlayerPrefs.GetInt ("Grid") == 1) {
			GridMap.SetActive (false);
		}

	}
		
	#endregion

	public void InstancePrefab()
	{       
		itemBeingDragged = prefabItem.Spawn ();
		itemBeingDragged.transform.SetParent (gameObject.transform.parent.transform);
		itemBeingDragged.transform.localPosition = gameObject.transform.localPosition;
		itemBeingDragged.transform.localScale = gameObject.transform.localScale;
		// The green and red overlays belong to the new copy, so they are read here before OnDrag
		// uses them.
		SideGreen = itemBeingDragged.GetComponent<ValueTower>().sideBlue;
		SideRed = itemBeingDragged.GetComponent<ValueTower>().sideRed;
	}
	public void ShowFinish()
	{
		panel_Gun.GetComponent<RectTransform>().DOAnchorPos(posOut,0f);
	}
}

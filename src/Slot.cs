/*
 * Drop target for a dragged tower. It records its value and the tower's type in Control, and keeps
 * the tower only when the slot is empty and Control allows placement.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class Slot : MonoBehaviour, IDropHandler {

	public GameObject item {
		get {
			if (transform.childCount > 0) {
				return transform.GetChild (0).gameObject;
			}
			return null;
		}
	}
	public int value;
	GameManagerBehavior dropTower;
	void  start () {

	}
	#region IDropHandler implementation

	public void OnDrop (PointerEventData eventData)
	{
		Control.instance.index = value;
			Control.instance.countTower = DragHandeler.itemBeingDragged.GetComponent<ValueTower> ().valueTower;
			if (!item && Control.instance.canPlaceTower()) {
				// Reparenting first makes item non-null, which marks the slot as taken.
				DragHandeler.itemBeingDragged.transform.SetParent (this.transform);
				Control.instance.UpLevel();
				DragHandeler.itemBeingDragged.SetActive (false);

			}
		}
	#endregion
}

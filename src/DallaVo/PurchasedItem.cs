/*
 * Persists one shop item's quantity, purchased flag, selected flag and id in PlayerPrefs under
 * keys built from a shared prefix. The constructor loads all four values. The purchased, selected
 * and id setters write through at once. Quantity changes only set the dirty flag and are written
 * when SaveQuantity is called. None of these calls PlayerPrefs.Save.
 */
using UnityEngine;

namespace DallaVo
{
	public class PurchasedItem
	{
		//save the key/name of the item unlocked
		private string purchasedItemkey;

		private bool _dirty; 
		private float _quantity;
        private bool _purchased;
        private bool _selected;
		private int _id;
	 
		public PurchasedItem (string key)
		{
			// For key "sword" the prefix is "ShopControllerItem_sword", and each value key adds a
			// suffix such as "_Quantity".
			this.purchasedItemkey = string.Format("ShopControllerItem_{0}", key);
			_quantity = PlayerPrefs.GetFloat(string.Format("{0}_Quantity", purchasedItemkey));
			// Booleans are stored as ints, and any positive value reads as true; a missing key
			// reads as 0, so false.
			_purchased = (PlayerPrefs.GetInt(string.Format("{0}_Purchased", purchasedItemkey)) > 0) ? true : false;
			_selected = (PlayerPrefs.GetInt(string.Format("{0}_Selected", purchasedItemkey)) > 0) ? true : false;
			_id = PlayerPrefs.GetInt(string.Format("{0}_Id", purchasedItemkey));
		} 

		public bool dirty {
			get {
				return this._dirty;
			}
			set {
			}
		}

		public float quantity {
			get {
				return this._quantity;
			}
			set {
				this._quantity = value;
				// Only the field changes here; nothing is stored until SaveQuantity runs.
				this._dirty = true;
			}
		}

		public bool purchased {
			get {
				return this._purchased;
			}
			set {
				this._purchased = value;
				int purchased = (this._purchased) ? 1 : 0;

				PlayerPrefs.SetInt(string.Format("{0}_Purchased", purchasedItemkey), purchased);
			}
		}

		public bool selected {
			get {
				return this._selected;
			}
			set {
				this._selected = value;
				
				int selected = (this._selected) ? 1 : 0;
				PlayerPrefs.SetInt(string.Format("{0}_Selected", purchasedItemkey), selected);
			}
		}

		public int id {
			get {
				return this._id;
			}
			set {
				this._id = value;
				PlayerPrefs.SetInt(string.Format("{0}_Id", purchasedItemkey), this._id);
			}
		}
			
		public void SaveQuantity ()
		{
			PlayerPrefs.SetFloat(string.Format("{0}_Quantity", purchasedItemkey), _quantity);
			// Clearing the flag after the write keeps dirty true only while the stored quantity
			// lags behind the field.
			this._dirty = false;
		}
	}
}

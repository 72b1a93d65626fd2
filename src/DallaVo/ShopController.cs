using System.Collections;

using UnityEngine;

namespace DallaVo
{
/// <summary>
/// Built by SingletonBase through its private constructor. Items are cached by key, so every caller
/// shares one PurchasedItem per key.
/// </summary>
public sealed class ShopController : SingletonBase<ShopController>
{
	private bool populated;
	private Hashtable items;
	
	public bool loadItemsOnStartUp = true;
	public int numberOfItems = 10;
    
	private ShopController ()
	{
		// Field initializers run before this body, so loadItemsOnStartUp is still true here and
		// populate always runs during construction.
		if (loadItemsOnStartUp)
		{
			populate ();
		}
	}

	private void populate ()
	{
		if (populated)
		{
			return;
		}
		
		// Set before the work so that any repeat call returns at once.
		populated = true;
		Debug.Log("Calling keychain to get a new hash table");
		items = null;
		
		// if the hashtable is null, then create a new one, null
		// hashtables cause all sort of shell shock
		if (items == null)
		{
			Debug.Log("Creating new hash table");
			items = new Hashtable(numberOfItems);
		}
		else
		{
			Debug.Log("We have found a hash table from data access");
		}
	}
	
	//this is for purchasedItem key - so we can set the key to the sku
	public PurchasedItem purchasedItem (string value)
	{
		if (!loadItemsOnStartUp)
		{
			populate ();
		}
		
		PurchasedItem _return = null;
		// The raw key is cached here, and PurchasedItem adds its own prefix. Item state is read
		// from PlayerPrefs only on the first request for that key.
		if (!items.ContainsKey (value))
		{
			_return = new PurchasedItem(value);
			items.Add (value, _return);
		}
		else {
			_return = (PurchasedItem)items[value];
		}
		
		return _return;
	}
}
}

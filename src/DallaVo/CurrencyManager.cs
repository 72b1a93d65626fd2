/*
 * Keeps one player currency balance, stored in PlayerPrefs under a single key. Each public method
 * first calls GetCurrencyFromDataSource, which loads the stored value into the static cache only
 * on the first call; later calls use the cache. Add and Remove update the cache, then write it
 * back and call PlayerPrefs.Save.
 */
using UnityEngine;

namespace DallaVo
{
	public static class CurrencyManager
	{
		private static bool retrievedCurrency = false;
		
		private static int currencyAmount = 0;
		
		private static void GetCurrencyFromDataSource()
		{
			// A missing key reads as 0, so a new player starts with an empty balance.
			if (retrievedCurrency == false)
			{
				//Get the currency amount form the datasource that you using
				currencyAmount = PlayerPrefs.GetInt("CurrencyManager_Currency");
				retrievedCurrency = true;
			}
		}
		
		public static void AddCurrency (int currency)
		{
			GetCurrencyFromDataSource();
			
	    	currencyAmount += currency;
			
			PlayerPrefs.SetInt("CurrencyManager_Currency", currencyAmount);
			PlayerPrefs.Save();
		}
		
		public static void RemoveCurrency(int currency)
		{
			GetCurrencyFromDataSource();
			
			// Removal is all-or-nothing: with a balance of 50, removing 80 gives -30, so nothing
			// changes and nothing is saved.
			if(currencyAmount - currency >= 0)
			{
				currencyAmount -= currency;
				
				//Save the updated currency in your datasource
				PlayerPrefs.SetInt("CurrencyManager_Currency", currencyAmount);
				PlayerPrefs.Save();
			}
		}

		public static int GetCurrency()
		{
			GetCurrencyFromDataSource();
			return currencyAmount;
		}
		
		public static bool CanSpendCurrency(int currency)
		{
			GetCurrencyFromDataSource();
			
			// Uses the same test as RemoveCurrency, so a true result means that removal would
			// succeed.
			if (currencyAmount - currency >= 0)
			{
				return true;
			}

			return false;
		}
	}
}

/*
 * Static helpers that flatten a Hashtable into a list of its values and convert angles between
 * degrees and radians.
 */
using System.Collections;

using UnityEngine;

namespace DallaVo
{
	public class NPConverter
	{	
		public static ArrayList HashTableToArrayList(Hashtable hTable)
		{
			ArrayList returnValue = new ArrayList();
			
			// Each key is cast to int, so a key of any other type throws; values come out in the
			// table's enumeration order, not key order.
			foreach (int key in hTable.Keys)
			{
				returnValue.Add(hTable[key]);
			}
			
			return returnValue;
		}
		
		public static float ConvertToRadians(float angleInDegrees)
	    {
	        // Takes the fraction of a full turn times 2π: 90 gives 0.25 × 2π = π/2.
	        return (angleInDegrees / 360) * (2 * Mathf.PI);
	    }

	    public static float ConvertToDegrees(float angleInRadians)
	    {
	        return angleInRadians * Mathf.Rad2Deg;
	    }
	}
}

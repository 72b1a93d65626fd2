using System.Collections;

namespace DallaVo
{
	public class NPConverter
	{	
		public static ArrayList HashTableToArrayList(Hashtable hTable)
		{
			ArrayList returnValue = new ArrayList();
			
			foreach (int key in hTable.Keys)
			{
				returnValue.Add(hTable[key]);
			}
			
			return returnValue;
		}
		
		public static float ConvertToRadians(float angleInDegrees)
	    {
	        // 6.28318548f = (2 * Pi * radians) / 360 degrees
	        return (angleInDegrees / 360) * 6.28318548f;
	    }

	    public static float ConvertToDegrees(float angleInRadians)
	    {
	        // 57.295776f ~ 360 degrees / (2 * Pi * radians)
	        return angleInRadians * 57.295776f;
	    }
	}
}

/*
 * Counts UpdateFPS calls and, each time more than one second of frame time has built up, publishes
 * that count as FPS, so it gives a frame rate only if it is called once per frame.
 */
using UnityEngine;

namespace DallaVo
{
    public sealed class FPSCounter : SingletonBase< FPSCounter > {
	// Private references.
	private float elapsedTime;
	private int fpsCounter;
	private int actualFPS;
		
	private FPSCounter() {}
	
	public int FPS {
		get { return actualFPS; }
	}
	
	public void UpdateFPS()
	{
		elapsedTime += Time.deltaTime;
		fpsCounter++;
		if(elapsedTime > 1f) {
			// Taking off one second instead of zeroing carries the leftover time into the next
			// window.
			elapsedTime -= 1f;
			actualFPS = fpsCounter;
			fpsCounter = 0;
		}		
	}
}
}

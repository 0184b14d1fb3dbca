/*
 * Plain data holder that pairs a scene name with banner size, position and x, y values, all set by
 * its constructor.
 */
using UnityEngine;

public class SceneForBanner 
{
	public string name;
	public int size;
	public int pos;
	public int xPos, yPos;

	public SceneForBanner(string nameScene, int sizeBan, int posBan, int xBan, int yBan)
	{
		name = nameScene;
		size = sizeBan;
		pos = posBan;
		xPos = xBan;
		yPos = yBan;
	}
}

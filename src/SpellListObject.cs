/*
 * Holds an x and y pair. The second constructor copies both values from another instance.
 */
using UnityEngine;

public class SpellListObject {

	public float x;
	public float y;
	
	public SpellListObject(float xin,float yin)
	{
		this.x = xin;
		this.y = yin;
	}
	
	//Custom Copy Constructor
	public SpellListObject(SpellListObject other)
	{
		this.x = other.x;
		this.y = other.y;
	}
}

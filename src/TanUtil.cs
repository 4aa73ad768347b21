/*
 * Static helpers that replace one component of a Transform's world position, local position or
 * local scale and keep the others. Vector2 overloads return a new vector, and one helper removes
 * repeated characters from a string.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class TanUtil {

	public static void setVector2PositionX( Transform trans , float x )
	{
		// A Vector2 assigned to a Vector3 property gets z = 0, so these Vector2 helpers also reset
		// z; use the Vector3 helpers to keep z.
		trans.position = new Vector2( x, trans.position.y );
	}

	public static Vector2 setVector2PositionX( Vector2 pos, float x )
	{
		// Works on a copy, since Vector2 is a struct; the caller's vector is unchanged.
		return new Vector2( x, pos.y );
	}

	public static void setVector2PositionY( Transform trans , float y )
	{
		trans.position = new Vector2( trans.position.x, y );
	}

	public static Vector2 setVector2PositionY( Vector2 pos, float y )
	{
		return new Vector2( pos.x , y );
	}

	public static void setVector2LocalPositionX( Transform trans , float x )
	{
		// localPosition z also becomes 0 here.
		trans.localPosition = new Vector2( x, trans.localPosition.y );
	}

	public static void setVector2LocalPositionY( Transform trans , float y )
	{
		trans.localPosition = new Vector2( trans.localPosition.x, y );
	}

	public static void setVector3PositionX( Transform trans , float x )
	{
		// Only x changes; y and z are kept.
		trans.position = new Vector3( x, trans.position.y, trans.position.z );
	}

	public static void setVector3PositionY( Transform trans , float y )
	{
		trans.position = new Vector3( trans.position.x, y, trans.position.z );
	}

	public static void setVector3PositionZ( Transform trans , float z )
	{
		trans.position = new Vector3( trans.position.x, trans.position.y, z );
	}

	public static void setVector3LocalPositionX( Transform trans , float x )
	{
		trans.localPosition = new Vector3( x, trans.localPosition.y, trans.localPosition.z );
	}

	
	public static void setVector3LocalPositionY( Transform trans , float y )
	{
		trans.localPosition = new Vector3( trans.localPosition.x, y, trans.localPosition.z );
	}
	public static void setVector3LocalPositionZ( Transform trans , float z )
	{
		trans.localPosition = new Vector3( trans.localPosition.x, trans.localPosition.y, z );
	}

	public static void setVector2LocalScaleX( Transform trans , float x ){
		// Scale z becomes 0 too, so scale (1,1,1) with x 2 becomes (2,1,0).
		trans.localScale = new Vector2( x, trans.localScale.y );
	}

	public static void setVector2LocalScaleY( Transform trans , float y ){
		trans.localScale = new Vector2( trans.localScale.x, y );
	}

	/// <summary>
	/// Keeps y and z of localScale.
	/// </summary>
	public static void setVector3LocalScaleX( Transform trans, float x ){
		trans.localScale = new Vector3( x, trans.localScale.y, trans.localScale.z );
	}
	
	public static void setVector3LocalScaleY( Transform trans, float y ){
		trans.localScale = new Vector3( trans.localScale.x, y, trans.localScale.z );
	}
	
	public static void setVector3LocalScaleZ( Transform trans, float z ){
		trans.localScale = new Vector3( trans.localScale.x, trans.localScale.y, z );
	}


	/// <summary>
	/// Keeps the first occurrence of each character in order, so "banana" gives "ban"; an empty
	/// string gives an empty string and null throws.
	/// </summary>
	public static string RemoveDuplicates(string str) {
		string output = string.Empty;
		List<char> chars = new List<char>();   
		
		foreach (char c in str)  {       
			if (!chars.Contains(c)){           
				output += c;            
				chars.Add(c);        
			}    
		}
		return output;
	}
}

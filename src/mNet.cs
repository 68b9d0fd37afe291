/*
 * Exposes the world positions of nine target points on a goal net, laid out as a grid of top,
 * middle and bottom rows by left, center and right columns. Each getter reads its assigned
 * Transform's current position, so the returned points follow the net wherever it moves.
 */
using UnityEngine;

public class mNet : MonoBehaviour {

	public enum NET_TARGET
	{
		LEFT,
		RIGHT,
		CENTER,
		TOP,
		BOTTOM,
		TOP_LEFT,
		TOP_RIGHT,
		BOTTOM_LEFT,
		BOTTOM_RIGHT
	}

	public Transform Bottom_Left;
	public Transform Bottom_Center;
	public Transform Bottom_Right;

	public Transform Left;
	public Transform Center;
	public Transform Right;

	public Transform Top_Left;
	public Transform Top_Center;
	public Transform Top_Right;

	public Vector3 GetTopLeft()
	{ return Top_Left.position; }

	public Vector3 GetTopCenter()
	{ return Top_Center.position; }

	public Vector3 GetTopRight()
	{ return Top_Right.position; }


	public Vector3 GetLeft()
	{ return Left.position; }

	public Vector3 GetCenter()
	{ return Center.position; }

	public Vector3 GetRight()
	{ return Right.position; }


	public Vector3 GetBottomLeft()
	{ return Bottom_Left.position; }

	public Vector3 GetBottomCenter()
	{ return Bottom_Center.position; }

	public Vector3 GetBottomRight()
	{ return Bottom_Right.position; }

}

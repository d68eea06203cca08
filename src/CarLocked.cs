/*
 * Holds one car's index, price and locked flag, which Scenes sets on each car it builds.
 */
using UnityEngine;

public class CarLocked : MonoBehaviour {
	public int carIndex;
	public int carPrice;
	public bool carLocked;
}

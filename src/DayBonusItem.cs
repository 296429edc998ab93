/*
 * A serializable bonus record with two scene objects, a money amount and a gained flag;
 * setMoneyRandom replaces the amount with a random one.
 */
using UnityEngine;

[System.Serializable]
public class DayBonusItem
{
	public GameObject floor;
	public GameObject mark;
    public int money = 500;
    public bool isGained = false;
	public int minRan = 1000;
	public int maxRan = 10000;
	public void setMoneyRandom()
	{
		// The integer overload of Random.Range excludes the upper bound, so the defaults give 1000
		// to 9999.
		money = UnityEngine.Random.Range(minRan, maxRan);
	}

}

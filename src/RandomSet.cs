/*
 * Reads a saved aspect flag, then picks a random entry from sets and instantiates it at the
 * origin. When the small-aspect flag is set, index 6 is rerolled until another index comes up.
 * sets needs at least one entry.
 */
using UnityEngine;

//selects a random set of level from the sets array
public class RandomSet : MonoBehaviour 
{
    public GameObject[] sets;

    private GameObject currentSet;
    private bool isSmallAspect;
    private string smallAspectRatioKey = "SmallAspectRatio";
	
    void Start()
    {
        if (PlayerPrefs.GetInt(smallAspectRatioKey) > 0)
    {
        isSmallAspect = true;
    }
	CreateLevel();
	}

    void CreateLevel()
    {
        int x = 50;
        bool foundMap = false;
        while (!foundMap)
        {
            x = RandomLevel();
            if (!isSmallAspect)
            {
                foundMap = true;
            }
            else if (x != 6)
            {
                foundMap = true;
            }
        }
        currentSet = Instantiate(sets[x], Vector3.zero, Quaternion.identity) as GameObject;
    }

    int RandomLevel()
    {
        // The integer overload of Random.Range excludes the upper bound, so results run from 0 to
        // sets.Length - 1.
        return Random.Range(0, sets.Length);
    }
}

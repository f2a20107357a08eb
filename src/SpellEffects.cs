/*
 * Holds five GameObject references for a spell's effects and has no behaviour of its own.
 */
using UnityEngine;

public class SpellEffects : MonoBehaviour 
{
    public GameObject projectile;
    public GameObject selfCastEffect;
    public GameObject castEffect;
    public GameObject shockWave;
    public GameObject smoke;
}

/*
 * Empty MonoBehaviour base class shared by the buff and projectile collision managers.
 */
using UnityEngine;

	public class IManager : MonoBehaviour {
	}

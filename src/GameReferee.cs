using UnityEngine;
using System;
using System.Collections.Generic;





/// <summary>
/// A "service locator" that maintains references to any manager classes.
/// If in the future, we need a different method of storage, this is 
/// what will change.
/// </summary>
public class GameReferee : MonoBehaviour {

    /// <summary>
    /// A global instance reference for all managers to common get their
    /// start to FSM logic. Note that if you want to attach something to 
    /// this game object, make sure you do it in this component.
    /// </summary>
    public static GameReferee Instance { get; protected set; }

    /// <summary>
    /// Provides easy access for retrieving a manager instance.
    /// </summary>
    /// <typeparam name="T">The type of the manager to return.</typeparam>
    /// <returns>The manager to return.</returns>
    public static T GetManager<T>() where T : IManager, new()
    {
        // Throws if the type was not registered in Awake; the type must match the component's
        // exact type.
        return (T)GameReferee.Instance.managers[typeof(T)];
    }

     /// <summary>
    /// UnityEngine intialization function. This will be called when the 
    /// class instance is first loaded.
    /// </summary>
    void Awake() {
        // Static instance already exists, something terrible has gone wrong!
        if (GameReferee.Instance != null) {
            // Only one referee may exist; a second in the scene throws here.
            throw new Exception("Cannot have more than one referee at any one time.");
        }

        // Initialize the static instance.
        GameReferee.Instance = this;

        // Retrieve the IManager attached components.
        this.managers = new Dictionary<System.Type, IManager>();
        foreach (IManager iManager in this.GetComponents<IManager>()) {
            // Keys are exact types, so a manager cannot be looked up by a base type or interface.
            this.managers[iManager.GetType()] = iManager;
        }
    }

    private Dictionary<System.Type, IManager> managers;

    /// <summary>
    /// UnityEngine tear down function. This will be called when the game
    /// object is being destroyed.
    /// </summary>
    void OnDestroy() {
        // Something is terrible wrong if another referee has replace this instance.
        if (GameReferee.Instance != this) {
            // Throws if another referee has replaced this one before it was destroyed.
            throw new Exception("Shutting down a game referee after a new one has already been created?!?!");
        }

        // Remove the static instance reference.
        GameReferee.Instance = null;
    }
}

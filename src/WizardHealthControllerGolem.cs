/*
 * Golem health skips the base start-up and registers with the story game handler; its death and
 * stun handling do nothing.
 */
using UnityEngine;

public class WizardHealthControllerGolem : WizardHealthController {

	public override void Start ()
	{
		health = StartHealth; 
		GameObject.FindGameObjectWithTag("GameHandler").GetComponent<GameHandlerStory>().AssignGolemHealth(this);
	}
		
  	public override void die ()
	{
	}

	public override void AddStunToken (){}
	
	public override void RemoveStunToken (){}
}

/*
 * When clicked while clickable, moves the menu camera toward the waypoint object's position and
 * plays the button sound.
 */
using UnityEngine;

[AddComponentMenu("Menu/Achievements Button")]
public class AchievementsButton : MenuButton {
	
    public GameObject waypoint;

    public override void OnClick()
    {
        if (canClickMe) 
        {
			mainCam.GetComponent<CameraMenuMover>().SetCameraWayPoint(waypoint.transform.position);
        	PlayButtonSound();
        }
    }
}

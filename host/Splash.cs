using UnityEngine;
using static Build;

// Scene 0: the splash images, then the instructions on a first run or the menu.
public static partial class Scenes
{
	static bool splash = Register(0, 0, Splash);

	static void Splash(int n)
	{
		GameObject cam = MainCamera(new Vector3(0, 0, -10));
		Fade(cam);
		GameObject screen = Obj("SplashScreen");
		Add<Renderer>(screen);
		SplashMenu menu = Add<SplashMenu>(Obj("SplashMenu"));
		menu.screenObject = screen;
		menu.splashImages = new[] { Mat("splashImages0"), Mat("splashImages1") };
		menu.menuSceneIndex = 29;
		menu.instructionSceneIndex = 30;
	}
}

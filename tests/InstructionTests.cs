/*
 * Plays the tutorial, scene 30, through the host. At loads the scene and swipes on to a page, and
 * each test then drags, clicks and waits, checking what the show command prints. The camera slides
 * between pages, and the close button returns to the menu, scene 29. Some tests reach objects
 * through Game.Find to call their triggers directly and read their flags.
 */
using UnityEngine;
using Xunit;

public class InstructionTests
{
	/// <summary>
	/// An 800-pixel drag from right to left turns one page forward; Back is the same drag reversed.
	/// The threshold test shows that 99 pixels is too short and 101 is enough.
	/// </summary>
	const string Next = "drag 900,100 100,100";
	const string Back = "drag 100,100 900,100";
	const string Close = "click 900,700";

	/// <summary>
	/// The show line expected for a page once it sits at the screen centre, 512,384.
	/// </summary>
	static string OnScreen(int page) { return "Page" + page + " page" + page + " at 512,384 visible"; }

	// Loads scene 30 and swipes on to the given page, waiting out each slide.
	static Game At(int page, string prefs = "")
	{
		Game game = new Game(prefs);
		game.Run("load 30", "wait 1");
		// Each swipe waits 2 s, so the slide ends before the next drag; At(4) makes four swipes
		// starting from page 0.
		for (int i = 0; i < page; i++) game.Run(Next, "wait 2");
		return game;
	}

	[Fact]
	public void SwipesShowEachPageTheTraceLightsTheNodesTheSpawnersClashAndCloseLoadsTheMenu()
	{
		Game game = At(4);
		string shown = game.Run("show");
		Assert.Contains(OnScreen(4), shown);
		Assert.Contains("Node0 node at 312,517 visible", shown);
		Assert.DoesNotContain("gui Button", shown);
		// Tracing the four nodes in order lights the completion effect on every node, and the page
		// does not turn.
		shown = game.Run("drag Node0 Node1 Node2 Node3", "wait 2", "show");
		Assert.Contains(OnScreen(4), shown);
		for (int i = 0; i < 4; i++) Assert.Contains("Node" + i + "/SingleCompletionEffect(Clone) playing", shown);
		// Equal bolts cancel in the upper lane; the stronger element flies on in the lower one.
		Assert.Contains("Element1Bolt at 126,517 visible", game.Run(Next, "wait 2.1", "show"));
		shown = game.Run("wait 3.5", "show");
		Assert.DoesNotContain("Element1Bolt", shown);
		Assert.DoesNotContain("Element3Bolt", shown);
		Assert.Contains("Element2Bolt", shown);
		// The beam drains the bolt flying into it; the heavy bolt ploughs through the volley.
		shown = game.Run(Next, "wait 2.6", "show");
		Assert.Contains("BeamEdge beamEdgeObject", shown);
		Assert.Contains("Element4Bolt", shown);
		shown = game.Run("wait 4", "show");
		Assert.Contains("HeavyBolt", shown);
		Assert.DoesNotContain("Element4Bolt", shown);
		shown = game.Run(Next, "wait 2", "show");
		Assert.Contains(OnScreen(7), shown);
		Assert.Contains("gui Button (717,0 307x138) mainMenuTexture", shown);
		// After 1.2 s the fade is fully opaque; one more second loads the menu.
		Assert.Contains("fadeOutTexture alpha 1.00", game.Run(Close, "wait 1.2", "show"));
		Assert.Contains("scene 29", game.Run("wait 1"));
		Assert.DoesNotContain("Exception", game.Printed);
	}

	[Fact]
	public void OnlyADragLongerThanTheThresholdTurnsAPageAndNeverPastTheEnds()
	{
		Game game = At(0);
		// Traced: 600 to 501 is 99 pixels, so the page stays; 600 to 499 is 101 pixels, so it
		// turns.
		Assert.Contains(OnScreen(0), game.Run("drag 600,100 501,100", "wait 2", "show"));
		// Back on page 0 stays on page 0, since there is no page before the first.
		Assert.Contains(OnScreen(0), game.Run(Back, "wait 2", "show"));
		Assert.Contains(OnScreen(1), game.Run("drag 600,100 499,100", "wait 2", "show"));
		Assert.Contains(OnScreen(0), game.Run(Back, "wait 2", "show"));
		// The camera slides up to the next page, never past it.
		CameraMenuMoverInstructions mover = Camera.main.GetComponent<CameraMenuMoverInstructions>();
		game.Run(Next);
		// Polls every 0.02 s for as long as the mover reports movement, so an overshoot at any
		// frame of the slide fails the test.
		while (mover.isMoving)
		{
			Assert.True(Camera.main.transform.position.x <= 25f);
			game.Run("wait 0.02");
		}
		// Page 7 is the last: Next keeps it there, and Back still works.
		game = At(7);
		Assert.Contains(OnScreen(7), game.Run(Next, "wait 2", "show"));
		Assert.Contains(OnScreen(6), game.Run(Back, "wait 2", "show"));
	}

	[Fact]
	public void OnAFirstRunTheCloseButtonWaitsForTheLastPageLaterItIsAlwaysThere()
	{
		// Empty prefs and FirstEverRun 0 both count as a first run, so no button shows before page
		// 7.
		Assert.DoesNotContain("gui Button", At(6).Run("show"));
		Assert.DoesNotContain("gui Button", At(0, "FirstEverRun int 0\n").Run("show"));
		Game later = At(0, "FirstEverRun int 1\n");
		Assert.Contains("gui Button (717,0 307x138) mainMenuTexture", later.Run("show"));
		// Not while the camera slides.
		Assert.DoesNotContain("gui Button", later.Run(Next, "show"));
		Assert.Contains("scene 29", later.Run("wait 2", Close, "wait 2"));
	}

	[Fact]
	public void LeavingTheTracingPageResetsTheTraceAndAPatternStartsOnlyAtItsStartPoint()
	{
		Game game = At(4);
		// A trace that begins at Node1 lights nothing.
		Assert.DoesNotContain("SingleCompletionEffect(Clone) playing", game.Run("drag Node1 Node3 Node2", "show"));
		NodeControllerInstruction node = Game.Find("Node0").GetComponent<NodeControllerInstruction>();
		TargetHandlerInstruction pattern = Game.Find("Pattern").GetComponent<TargetHandlerInstruction>();
		// Activates the start node directly, so the reset can be checked on the flag itself.
		node.CalledTrigger();
		Assert.True(node.hasActivated);
		game.Run(Next, "wait 2");
		Assert.False(node.hasActivated);
		Assert.False(pattern.reportnode(false, false));
		// Back on the page the faux controller traces again.
		Assert.Contains("Node1/SingleCompletionEffect(Clone) playing", game.Run(Back, "wait 2", "drag Node0 Node1", "show"));
	}
}

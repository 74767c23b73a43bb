/*
 * Checks the scene GameFunc helper. It measures distances in 3D and 2D and sorts raycast hits by
 * ascending distance in place. ObjSetActive toggles an object, and its last call only checks that
 * a null object is accepted without an exception.
 */
using UnityEngine;
using Xunit;

public class GameFuncTests : EngineTest
{
	[Fact]
	public void SceneGameFuncMeasuresSortsHitsAndTogglesObjects()
	{
		Make<GameFunc>();
		GameFunc f = GameFunc.getInstance;
		Assert.NotNull(f);
		// Both cases are 3-4-5 triangles: offsets (3,4,0) and (3,4) give 5.
		Assert.Equal(5f, f.GameDistance(new Vector3(1, 1, 1), new Vector3(4, 5, 1)), 4);
		Assert.Equal(5f, f.GameDistance(new Vector2(-3, 0), new Vector2(0, 4)), 4);
		RaycastHit[] hits = { new RaycastHit { distance = 9 }, new RaycastHit { distance = 2 }, new RaycastHit { distance = 5 } };
		f.RaySort(ref hits);
		Assert.Equal(new[] { 2f, 5f, 9f }, System.Array.ConvertAll(hits, h => h.distance));
		GameObject panel = new GameObject("panel");
		f.ObjSetActive(panel, false);
		Assert.False(panel.activeSelf);
		f.ObjSetActive(null, true);
	}
}

/*
 * Tests the colour and shoot-mode example scenes through Play and Host. Each test starts a scene
 * with a fresh PlayerPrefs file, plays timed commands, finds objects by name and checks what it
 * reads. The colour tests compare objects against the palette or node colours the scene itself
 * holds, not against fixed values. The shoot tests call GameManagerShootMode directly and read its
 * private spawn counters by reflection. The fade tests add FadeMe or FadeUI to new objects and
 * sample them at set times.
 */
using System.Linq;
using Gamelogic.Colors;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ExampleTests
{
	static GameObject find(string name) => Host.find(name);

	/// <summary>
	/// Uses the Image colour when the object has an Image, and the MeshRenderer material colour
	/// otherwise; an object with neither throws.
	/// </summary>
	static Color colorOf(GameObject g) => g.GetComponent<Image>() != null ? g.GetComponent<Image>().color : g.GetComponent<MeshRenderer>().material.color;

	[Fact]
	public void colorGroupsGiveEachGroupTheNextPaletteColourAndTheUniqueObjectsContinue()
	{
		Play.start("colors");
		Play.run("wait 0.05");
		var colors = find("Palette").GetComponent<PaletteGenerator>().palette.colors;
		Assert.Equal(5, colors.Distinct().Count());
		// expected[n] is the palette index for object n, which is a Mesh when n is even and an
		// Image when n is odd. So Image5 must show colors[2], Mesh6 colors[3], and Mesh8 wraps
		// back to colors[0] after the fifth colour.
		var expected = new[] { 0, 0, 1, 1, 2, 2, 3, 4, 0 };
		for (int n = 0; n < expected.Length; n++)
			Assert.Equal(colors[expected[n]], colorOf(find((n % 2 == 0 ? "Mesh" : "Image") + n)));
	}

	[Fact]
	public void theGuiExampleRecolorsTheButtonsFromTheNodeOnSpace()
	{
		Play.start("colors");
		Play.run("wait 0.05");
		var node = find("GUIExample").GetComponent<Gamelogic.Colors.Examples.GUIExample>().buttonNodeColor;
		var buttons = Enumerable.Range(1, 3).Select(n => find("Button" + n).GetComponent<Image>()).ToList();
		Assert.Equal(node.Colors.Take(3), buttons.Select(b => b.color));
		var before = buttons[0].color;
		// After Space the buttons must still match the node's first three colours, yet Button1
		// must differ from before, so the node's colours themselves changed.
		Play.run("key Space");
		Assert.Equal(node.Colors.Take(3), buttons.Select(b => b.color));
		Assert.NotEqual(before, buttons[0].color);
	}

	[Fact]
	public void shootModeSpawnsEnemiesAndFillsTheLeftBeforeTheRight()
	{
		Play.start("shoot");
		Play.run("wait 0.05");
		GameManagerShootMode.instance.spawnEnemy(new Vector3(3, 0, 1), EnemyShootMode.PlayerSide.R);
		var enemy = find("Enemy");
		Assert.Equal(new Vector3(3, 0, 1), enemy.transform.position);
		Assert.Equal(EnemyShootMode.PlayerSide.R, enemy.GetComponent<EnemyShootMode>().side);
		// Reads a private int field by name; if the field is renamed, GetField returns null and
		// the call throws.
		int count(string field) => (int)typeof(GameManagerShootMode).GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(GameManagerShootMode.instance);
		// Each cycle while the left count is five or less must add one to three enemies on the
		// left and none on the right; the first cycle after that must begin the right side.
		while (count("leftSpawned") <= 5)
		{
			int left = count("leftSpawned");
			GameManagerShootMode.instance.cycle();
			Assert.InRange(count("leftSpawned") - left, 1, 3);
			Assert.Equal(0, count("rightSpawned"));
		}
		GameManagerShootMode.instance.cycle();
		Assert.InRange(count("rightSpawned"), 1, 3);
	}

	[Fact]
	public void fadeMeFadesToClearWhiteWhileRisingThenDestroysItself()
	{
		Play.start("shoot");
		var g = new GameObject("Fx");
		g.AddComponent<MeshRenderer>().material.color = new Color(1, 0, 0);
		g.AddComponent<FadeMe>();
		Play.run("wait 0.5");
		var color = g.GetComponent<MeshRenderer>().material.color;
		// At 0.5 s red and green are 1, alpha is near half and the object has risen above y = 1;
		// by 1.1 s Unity's overloaded == reports the destroyed object as null.
		Assert.Equal((1f, 1f), (color.r, color.g));
		Assert.InRange(color.a, .4f, .6f);
		Assert.True(g.transform.position.y > 1);
		Play.run("wait 0.6");
		Assert.True(g == null);
	}

	[Fact]
	public void fadeUiFadesFromOpaqueWhiteToClearAndBack()
	{
		Play.start("shoot");
		var image = new GameObject("Overlay").AddComponent<Image>();
		// Starting from clear black makes it visible that fade() jumps straight to opaque white.
		image.color = new Color(0, 0, 0, 0);
		var fade = image.gameObject.AddComponent<FadeUI>();
		Play.run("wait 0.02");
		fade.fade();
		Assert.Equal(Color.white, image.color);
		Play.run("wait 1.05");
		Assert.True(image.color.a < .05f);
		fade.unFade();
		Play.run("wait 0.55");
		Assert.True(image.color.a > .95f);
	}
}

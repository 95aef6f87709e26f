/*
 * Checks Fader against the engine's frame clock. The assembly attribute below runs test classes
 * one at a time, since they all drive the static Engine and Host.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class FaderTests
{
	[Fact]
	public void fadeOutClearsTheOverlayOverEngineFramesThenFadeInMakesItOpaque()
	{
		Engine.scenes["fader"] = () => new GameObject("Fader").AddComponent<Image>().gameObject.AddComponent<Fader>();
		Engine.start("fader");
		// A one-second fade near half alpha after 30 frames, and nearly clear after 61, fits sixty
		// frames per engine second.
		Fader.Instance.FadeOut(1);
		for (int i = 0; i < 30; i++) Engine.frame();
		float half = Fader.Instance.GetComponent<Image>().color.a;
		Assert.InRange(half, .4f, .6f);
		for (int i = 0; i < 31; i++) Engine.frame();
		Assert.True(Fader.Instance.GetComponent<Image>().color.a < .05f);
		Fader.Instance.FadeIn(.5f);
		for (int i = 0; i < 31; i++) Engine.frame();
		Assert.True(Fader.Instance.GetComponent<Image>().color.a > .95f);
	}
}

/*
 * Colours scene objects at start by finding the scene's PaletteGenerator and regenerating it. Each
 * colour group then gets one palette colour for every renderer and UI image under its objects, and
 * each unique object gets the next colour of its own.
 */
namespace Gamelogic.Colors.Examples
{
	using System.Collections.Generic;
	using Gamelogic.Extensions;
	using Gamelogic.Extensions.Algorithms;
	using UnityEngine;

	public class ColorGroups : Singleton<ColorGroups>
	{
		public List<ColorGroup> colorGroups;

		public List<GameObject> uniqueObjects;

		public void Start()
		{
			SampleColors();
		}

		public void SampleColors()
		{
			var palette = FindObjectOfType<PaletteGenerator>();
			palette.Generate();

			int paletteIndex = 0;

			foreach (var colorGroup in colorGroups)
			{
				// The index wraps with modulo, so with 3 colours and 4 groups the fourth group
				// reuses colour 0, and unique objects continue from where the groups stopped.
				var color = palette.palette.colors[paletteIndex];

				foreach (GameObject obj in colorGroup.objects)
				{
					foreach (Renderer renderer in obj.GetComponentsInChildren<Renderer>())
					{
						renderer.material.color = color;
					}

					foreach (UnityEngine.UI.Image image in obj.GetComponentsInChildren<UnityEngine.UI.Image>())
					{
						image.color = color;
					}
				}

				paletteIndex++;
				paletteIndex %= palette.palette.colors.Length;
			}

			foreach (var obj in uniqueObjects)
			{
				var color = palette.palette.colors[paletteIndex];

				foreach (Renderer renderer in obj.GetComponentsInChildren<Renderer>())
				{
					renderer.material.color = color;
				}

				foreach (UnityEngine.UI.Image image in obj.GetComponentsInChildren<UnityEngine.UI.Image>())
				{
					image.color = color;
				}

				paletteIndex++;
				paletteIndex %= palette.palette.colors.Length;
			}
		}
	}
}

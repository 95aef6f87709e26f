namespace Gamelogic.Colors.Examples
{
	using System.Collections.Generic;
	using System.Linq;
	using Gamelogic.Extensions.Algorithms;
	using UnityEngine;
	using UnityEngine.UI;
	using Gamelogic.Extensions;

	/// <summary>
	/// This is an example that shows off how to get and use colors from the palette.
	/// </summary>
	public class GUIExample : GLMonoBehaviour
	{
		public Graph graph;

		public List<Button> buttons;

		public InspectableColorNode buttonNodeColor;

		public void Start()
		{
			Reset();
		}

		public void Update()
		{
			// Space recomputes the graph and recolors the buttons.
			if (Input.GetKeyDown(KeyCode.Space))
			{
				Reset();
			}
		}

		/// <summary>
		/// Unity also calls a method named Reset in the editor when the component is added or
		/// reset, so this runs there too.
		/// </summary>
		public void Reset()
		{
			graph.Recompute();

			//since we don't care about the indices of the button colors, we can shuffle it properly
			var newColors = buttonNodeColor.Colors.ToList();

			// The colors are copied into a list first, and each button then takes the next value
			// from the generator.
			var buttonGenerator = Generator.Choose(newColors, Generator.Count(newColors.Count));

			foreach (var button in buttons)
			{
				button.image.color = buttonGenerator.Next();
			}
		}
	}
}

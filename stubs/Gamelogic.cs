// Stand-in for the Gamelogic Extensions and Colors libraries: only the members the colour examples and
// ColorMeNext call, doing the real work (generators, distinct palette colours, a graph of colour nodes).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Gamelogic.Extensions
{
	public class GLMonoBehaviour : MonoBehaviour { }
	public class Singleton<T> : GLMonoBehaviour where T : MonoBehaviour { }
}

namespace Gamelogic.Extensions.Algorithms
{
	public interface IGenerator<T> { T Next(); }

	public static class Generator
	{
		class Of<T> : IGenerator<T>
		{
			public Func<T> next;
			public T Next() => next();
		}

		/// <summary>
		/// 0 to n - 1, over and over.
		/// </summary>
		public static IGenerator<int> Count(int n)
		{
			int i = -1;
			return new Of<int> { next = () => i = (i + 1) % n };
		}

		public static IGenerator<T> Choose<T>(IList<T> list, IGenerator<int> indices) => new Of<T> { next = () => list[indices.Next()] };
	}
}

namespace Gamelogic.Colors
{
	[Serializable]
	public class ColorGroup { public List<GameObject> objects = new List<GameObject>(); }

	public class Palette { public Color[] colors; }

	public class PaletteGenerator : Gamelogic.Extensions.GLMonoBehaviour
	{
		public int count = 5;
		public Palette palette = new Palette { colors = distinct(5) };

		public void Generate() => palette.colors = distinct(count);

		/// <summary>
		/// n hues spaced evenly around the wheel from a random start.
		/// </summary>
		internal static Color[] distinct(int n)
		{
			float start = UnityEngine.Random.Range(0f, 1f);
			return Enumerable.Range(0, n).Select(i => hsv((start + (float)i / n) % 1)).ToArray();
		}

		static Color hsv(float hue)
		{
			float channel(float n)
			{
				float k = (n + hue * 6) % 6;
				return .9f - .9f * .7f * Math.Max(0, Math.Min(k, Math.Min(4 - k, 1)));
			}
			return new Color(channel(5), channel(3), channel(1));
		}
	}

	[Serializable]
	public class InspectableColorNode
	{
		public int count = 4;
		internal Color[] colors = new Color[0];
		public IEnumerable<Color> Colors => colors;
	}

	public class Graph : Gamelogic.Extensions.GLMonoBehaviour
	{
		public List<InspectableColorNode> nodes = new List<InspectableColorNode>();

		public void Recompute()
		{
			foreach (var node in nodes) node.colors = PaletteGenerator.distinct(node.count);
		}
	}
}

using System.Collections.Generic;
using QUALARA;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The first commit's own XML reader and quad math, on the engine stand-in.
	public class BaseTests
	{
		const string Config =
			"<?xml version=\"1.0\"?>\n" +
			"<game ver=\"3\">\n" +
			"  <!-- comment -->\n" +
			"  <ui><button><scale>0.9</scale><speed>10</speed></button></ui>\n" +
			"  <gift id=\"a\">gold &amp; gems</gift>\n" +
			"  <gift id=\"b\">dia</gift>\n" +
			"</game>";

		[Fact]
		public void ConfigTextIsReadThroughXmlReaderAndNode()
		{
			iXmlNode_QUALARA root = new XmlReader_QUALARA().Parse(Config);
			Assert.Equal("game", root.name());
			Assert.Equal("0.9", root.children("ui").children("button").children("scale").text());
			iXmlNode_QUALARA gifts = root.children("gift");
			Assert.Equal(2, gifts.length());
			// text() of a set gives its first element's text, with the &amp; read back as &.
			Assert.Equal("gold & gems", gifts.text());
			Assert.Equal("b", gifts.eq(1).attr("id"));
			Assert.Equal(3, root.attr_Int("ver"));
			// an absent element reads as empty text, an index out of range as an empty set
			Assert.Equal("", root.children("none").children("x").text());
			Assert.Equal(0, gifts.eq(5).length());
		}

		[Fact]
		public void RectContainsExcludesTheFarEdgeUnlessAskedAndMoveKeepsTheSize()
		{
			Rect_QUALARA r = new Rect_QUALARA(100f, 200f, 50f, 20f);
			Assert.True(r.Contains(100f, 200f));
			// (150, 210) lies on the far x edge, 100 + 50, which Contains leaves out;
			// Contains_IncludeBound takes both far edges, 150 and 220.
			Assert.False(r.Contains(150f, 210f));
			Assert.True(r.Contains_IncludeBound(150f, 220f));
			Assert.False(r.Contains(99f, 210f));
			r.moveTo(10f, 20f);
			Assert.Equal(new Rect(10f, 20f, 50f, 20f), r.Raw);
			Assert.Equal(Rect_QUALARA.Location.Left | Rect_QUALARA.Location.Top, r.Locate(new Rect(100f, 100f, 5f, 5f)));
		}

		[Fact]
		public void ThreeSliceQuadStretchesTheMiddleAndFlipsY()
		{
			// pieces of 10, 4 and 6 pixels wide in a 64x32 sheet placed at (32,0) of the texture
			Rect_QUALARA[][] pieces = new Rect_QUALARA[][]
			{
				new Rect_QUALARA[] { new Rect_QUALARA(0f, 0f, 10f, 8f), new Rect_QUALARA(10f, 0f, 4f, 8f), new Rect_QUALARA(14f, 0f, 6f, 8f) },
			};
			Geometry_QUALARA geo = Geometry_QUALARA.creatQuad_31(new Rect_QUALARA(0f, 0f, 100f, 8f), 5, 7, 32, 0, 64, 32, pieces);
			// Three pieces of four vertices and two triangles each give 12 vertices and 18
			// indices.
			Assert.Equal(12, geo.Vertices.Length);
			Assert.Equal(18, geo.Indices.Length);
			// the middle piece spans 100 - 10 - 6 = 84 pixels, starting after the left piece
			Assert.Equal(new Vector3(15f, -7f, 0f), geo.Vertices[4]);
			Assert.Equal(new Vector3(99f, -15f, 0f), geo.Vertices[6]);
			// its UVs come from the sheet rect offset into the texture, v counted from the bottom
			Assert.Equal(42f / 64f, geo.UVs[4].x, 5);
			// v is 1 - 0 / 32 at the piece's top and 1 - 8 / 32 at its bottom.
			Assert.Equal(1f, geo.UVs[4].y, 5);
			Assert.Equal(1f - 8f / 32f, geo.UVs[6].y, 5);
			// second piece's indices are shifted by the first piece's four vertices
			Assert.Equal(new int[] { 4, 7, 5, 7, 6, 5 }, new List<int>(geo.Indices).GetRange(6, 6).ToArray());
		}
	}
}

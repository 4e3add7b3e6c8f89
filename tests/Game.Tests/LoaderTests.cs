/*
 * Tests the loaders against the real data files. Each test builds a component on a new GameObject
 * or calls Assistant.CreateColourfulTexture2D directly, then asserts on what the loader produced.
 * For the dye textures, the check finds the PLTE chunk in the resulting PNG bytes and compares it
 * with the decoded palette file.
 */
using System;
using UnityEngine;
using Xunit;

// The data files in src/Resources, read by the loaders' own code.
public class LoaderTests : Engine
{
	[Fact]
	public void AnimationScriptLoadsItsActorsAndAMissingOneLeavesNoAnimation()
	{
		Animationscripts.GameAniRate = 0;
		Animationscripts ani = new GameObject("ani").AddComponent<Animationscripts>();
		// There is no script named "missing", so isAni stays false; the script "0" does exist and
		// turns the animation on.
		ani.intAni("missing");
		Assert.False(ani.isAni());
		ani.intAni("0");
		Assert.True(ani.isAni());
	}

	[Fact]
	public void SensitiveWordsAreStarred()
	{
		user_name u = new GameObject("name").AddComponent<user_name>();
		Assert.Equal("我是***和***", u.sensitive_words2stars("我是笨蛋和傻瓜"));
	}

	[Fact]
	public void DyeTexturesTakeEachPaletteIntoThePng()
	{
		string png = Resources.Load<TextAsset>("PngChange/png/sourcejelly.txt").text;
		foreach (string colour in new[] { "red", "blue", "brown", "green", "purple", "white" })
		{
			string plt = Resources.Load<TextAsset>("PngChange/Pngplt/" + colour + ".txt").text;
			Texture2D t = Assistant.CreateColourfulTexture2D(png, plt);
			Assert.Equal(16, t.width);
			byte[] palette = Convert.FromBase64String(plt);
			// Adding 4 skips the four-byte chunk type, so `at` points to the chunk's first palette
			// entry; the 12 bytes compared are four RGB triples.
			int at = IndexOf(t.data, "PLTE") + 4;
			Assert.Equal(palette[7..19], t.data[at..(at + 12)]);
		}
	}

	[Fact]
	public void APngWithoutAPaletteIsRefused()
	{
		string png = Resources.Load<TextAsset>("PngChange/png/sourcejelly.txt").text;
		string plt = Resources.Load<TextAsset>("PngChange/Pngplt/red.txt").text;
		byte[] data = Convert.FromBase64String(png);
		// Byte 25 is the IHDR colour type. Setting it to 2 declares a truecolour image, which has
		// no palette to dye.
		data[25] = 2;
		Assert.Throws<Exception>(() => Assistant.CreateColourfulTexture2D(Convert.ToBase64String(data), plt));
		Assert.Throws<Exception>(() => Assistant.CreateColourfulTexture2D(png, Convert.ToBase64String(new byte[20])));
	}

	static int IndexOf(byte[] data, string tag)
	{
		// The bound `i + 4 <= data.Length` keeps the four-byte read in range. The first match
		// wins, and -1 comes back when the tag is absent.
		for (int i = 0; i + 4 <= data.Length; i++)
			if (data[i] == tag[0] && data[i + 1] == tag[1] && data[i + 2] == tag[2] && data[i + 3] == tag[3]) return i;
		return -1;
	}
}

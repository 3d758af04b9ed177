// J07: a cpu turn, through the main scene: red is set to cpu; the grid picks a cell, the stone steps there and leaves when the gauge fits.
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class J07CpuTurnTest
{
	[Fact]
	public void J07_CpuTurn()
	{
		var console = Table.Start(2, 2, 0, 2);
		Match aim = Regex.Match(console.ToString(), @"cpu 2 aims at lane (\d) column (\d) \(0 stones in front\)");
		Assert.True(aim.Success, console.ToString());
		int lane = int.Parse(aim.Groups[1].Value), column = int.Parse(aim.Groups[2].Value);
		Assert.Equal(1, column);

		// The stone steps one lane at a time from lane 4 to the chosen one, and leaves only there.
		Transform stone = Table.Stone("Red");
		var xs = new List<float> { stone.position.x };
		while (stone.position.z == -1.5f && Time.time < 30)
		{
			Host.Frame(Player.FrameLength);
			if (stone.position.z == -1.5f && stone.position.x != xs[xs.Count - 1]) xs.Add(stone.position.x);
		}
		Assert.Equal(System.Math.Abs(lane - 4) + 1, xs.Count);
		for (int i = 0; i < xs.Count; i++) Assert.Equal(Table.X(4) + 0.35f * i * System.Math.Sign(lane - 4), xs[i], 3);

		// It left when the gauge was 0.1 to 0.15 short of the length's share of the full gauge, and stops near the cell.
		Play.Do("wait 0.9");
		float gauge = Table.Pad.GetComponent<Renderer>().sharedMaterial.GetFloat("_Gauge") - 0.2f;
		float length = stone.position.z + 1.5f;
		Assert.InRange(gauge, length / 9 - 0.16f, length / 9 - 0.09f);
		Assert.Equal(Table.X(lane), stone.position.x, 3);
		Assert.InRange(stone.position.z, 0.35f * column + 0.175f - 0.36f, 0.35f * column + 0.175f + 0.36f);
		Assert.DoesNotContain("Error", console.ToString());
	}
}

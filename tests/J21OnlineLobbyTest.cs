// J21: the online lobby through the main scene; the NetworkMGMT stand-in plays the online service.
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J21OnlineLobbyTest
{
	static string Said(string name) { return Host.Find(name).GetComponent<Text>().text; }
	static bool Active(string name) { return Host.Find(name).activeInHierarchy; }

	[Fact]
	public void J21_BrowseJoinCreateAndLeave()
	{
		var console = new StringWriter();
		Player.Start(console);
		Play.Do("wait 16");
		int from = console.ToString().Length;
		Play.Do("click OnlineButton", "wait 2");
		Assert.True(Play.CamAt("OnlineCamPos"));

		// Browse and page: six listed matches, four a page.
		Play.Do("click JoinBoard", "wait 2");
		Assert.True(Play.CamAt("OnlineJoinCamPos"));
		Assert.Equal(new[] { "Banquise", "Glacier ", "Iceberg ", "Pingouin" }, new[] { Said("Match0Text"), Said("Match1Text"), Said("Match2Text"), Said("Match3Text") });
		Assert.True(Host.Find("NextPage").GetComponent<Button>().interactable);
		Play.Do("click NextPage", "wait 1");
		Assert.Equal(new[] { "Polaire ", "........", "2/2" }, new[] { Said("Match0Text"), Said("Match2Text"), Said("PageNumber") });
		Assert.False(Host.Find("NextPage").GetComponent<Button>().interactable);
		Play.Do("click PrevPage", "wait 1");
		Assert.Equal("Banquise", Said("Match0Text"));

		// An open match is joined at once; leaving lets go of it and resets the canvas.
		Play.Do("click Match0", "wait 1");
		Assert.True(Active("JoiningPanel"));
		Assert.Contains("joined match Banquise", console.ToString());
		Play.Do("click LeaveButton", "wait 2");
		Assert.Contains("left match Banquise", console.ToString());
		Assert.True(Active("JoinStartPanel") && !Active("JoiningPanel") && Play.CamAt("OnlineCamPos"));
		Assert.Equal("1/1", Said("PageNumber"));
		Assert.False(Host.Find("NextPage").GetComponent<Button>().interactable);

		// A private match (passcode 357): a wrong code shows the bad-passcode panel for 2 s, the right one joins.
		Play.Do("click JoinBoard", "wait 2", "click Match1", "wait 0.5");
		Assert.True(Active("PasscodePanel"));
		Play.Do("click OkButton", "wait 1");
		Assert.True(Active("BadPassPanel") && !Active("JoiningPanel"));
		Play.Do("wait 1.5");
		Assert.False(Active("BadPassPanel"));
		Play.Do("click Digit1Up", "click Digit1Up", "click Digit2Up", "click Digit2Up", "click Digit2Up", "click Digit2Up", "click Digit3Down", "click Digit3Down", "click Digit3Down");
		Play.Do("click OkButton", "wait 1");
		Assert.True(Active("JoiningPanel"));
		Assert.Contains("joined match Glacier", console.ToString());
		Assert.True(Host.Find("NetworkMGMT").GetComponent<NetworkMGMT>().passworded);

		// Create with passcode 112: joined at once, then listed with the others.
		Play.Do("click LeaveButton", "wait 2", "click CreateBoard", "wait 2");
		Assert.True(Play.CamAt("OnlineCreateCamPos"));
		Play.Do("click CreateDigit3Up", "click CreateButton", "wait 1");
		Assert.Contains("joined match Match7", console.ToString());
		Assert.Equal(3, Regex.Matches(console.ToString(), "asked to enter Online Mode but it is unavailable").Count);
		Play.Do("click CreateBoard", "wait 2", "click JoinBoard", "wait 2", "click NextPage", "wait 1");
		Assert.Equal("Match7  ", Said("Match2Text"));
		Assert.DoesNotContain("Error:", console.ToString().Substring(from));
	}
}
